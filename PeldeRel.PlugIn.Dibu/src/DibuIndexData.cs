/*
 * Mutable index record for one receipt. GetIndexData returns it, each DibuImportData owns one, and
 * DibuSelectionChangedEventArgs carries the selected one.
 */
using System;

namespace PeldeRel.PlugIn.Dibu
{
	public class DibuIndexData
	{
		#region Attributes

		public string Id { get; set; }
		public string Beschreibung { get; set; }
		public string Belegnummer { get; set; }
		/// <summary>
		/// All value-type fields are nullable, so an unset date, amount, account, quantity, year or
		/// period stays null instead of defaulting to zero.
		/// </summary>
		public DateTime? Belegdatum { get; set; }
		public decimal? Betrag { get; set; }
		public string Waehrung { get; set; }
		public int? GeschaeftspartnerKonto { get; set; }
		public string Kost1 { get; set; }
		public string Kost2 { get; set; }
		public decimal? KostMenge { get; set; }
		public string Stichworte { get; set; }
		public string TorderelInfo { get; set; }
		public string Notiz { get; set; }
		public short? Jahr { get; set; }
		public short? Periode { get; set; }
		public string BelegArt { get; set; }
		#endregion
	}
}
