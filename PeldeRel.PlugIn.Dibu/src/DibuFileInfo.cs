/*
 * Describes one file of an import item; DibuImportData collects these through AddFile, and
 * Erstelldatum stays null when unset.
 */
using System;

namespace PeldeRel.PlugIn.Dibu
{
	public sealed class DibuFileInfo
	{
		#region Attributes

		public string Id { get; set; }

		public DateTime? Erstelldatum { get; set; }

		public string Path { get; set; }

		public string Ursprung { get; set; }

		public string Typ { get; set; }

		public string Verarbeitungsinfo { get; set; }
		#endregion
	}
}
