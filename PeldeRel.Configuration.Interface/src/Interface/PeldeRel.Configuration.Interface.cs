/*
 * Defines the contracts for a three-level filing tree, in which areas (IARPBereich) list their
 * folders and folders list their tabs (IARPRegister), while each child also points back to its
 * parent. The ListInfo and ListDropDownInfo attributes on the properties say which values show in
 * grid and drop-down lists, how wide the grid columns are and how drop-down search matches.
 * IARPManager is the one place that reads and writes these objects: it loads, checks, adds,
 * changes and deletes entries, and moves documents between entries. The codes from
 * CheckDocsBeforeDelete tell a caller whether a delete would leave documents pointing at a removed
 * entry.
 */
namespace PeldeRel.Configuration.Interface
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime;
	using System.Windows.Forms;

	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.Framework;
	using Torderel.Framework.Diagnostics.RealTimeTracing;
	using Torderel.Framework.Interface;
	using Torderel.MicroKernel;

	/// <summary>
	/// Values are bit flags, so Germany | Austria gives 3 and marks both bases as installed.
	/// </summary>
	[Flags]
	public enum InstalledEOBasis : int
	{
		/// <summary>
		/// Zero sets no bit, and Enum.HasFlag(NotSpecified) is true for every value, so test this
		/// case with equality instead.
		/// </summary>
		NotSpecified = 0,
		Germany = 1,
		Austria = 2,
	}

	namespace Business.ARP
	{
		///<summary>
		///Repräsentiert eine ARP-Box Bereiche
		///</summary>
		public interface IARPBereich : ICloneable
		{
			/// <summary>
			/// The visible grid widths here add up to 100 percent (10 + 60 + 30).
			/// </summary>
			[ListInfo(Visible = true, WidthPercent = 10)]
			[ListDropDownInfo(Visible = false)]
			int ID { get; set; }

			/// <summary>
			/// FubID is hidden in both the grid and the drop-down list.
			/// </summary>
			[ListDropDownInfo(Visible = false)]
			[ListInfo(Visible = false)]
			int FubID { get; set; }

			/// <summary>
			/// Drop-down search matches typed text against the start of the name, and the display
			/// text comes from the entry Arp_NameDms in the Default resource set.
			/// </summary>
			[ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
			[ListInfo(Visible = true, WidthPercent = 60)]
			[Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Arp_NameDms")]
			string NameDms { get; set; }

			[ListInfo(Visible = true, WidthPercent = 30)]
			[ListDropDownInfo(Visible = false)]
			string Zugriffsliste { get; set; }

			/// <summary>
			/// Together with IARPOrdner.Bereich this gives a two-way link, so code that moves a
			/// folder has both sides to set.
			/// </summary>
			[ListInfo(Visible = false)]
			IList<IARPOrdner> Ordner { get; set; }

			string SysrowId { get; set; }
		}
		///<summary>
		///Repräsentiert eine ARP-Box Ordner
		///</summary>
		public interface IARPOrdner : ICloneable
		{
			[ListDropDownInfo(Visible = false)]
			[ListInfo(Visible = true, WidthPercent = 10)]
			int ID { get; set; }

			[ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
			[ListInfo(Visible = true, WidthPercent = 40)]
			string Name { get; set; }

			[ListInfo(Visible = true, WidthPercent = 35)]
			[ListDropDownInfo(Visible = false)]
			string Zugriffsliste { get; set; }

			/// <summary>
			/// This is the back-reference to the owning area and mirrors that area's Ordner list.
			/// </summary>
			[ListDropDownInfo(Visible = false)]
			[ListInfo(Visible = false)]
			IARPBereich Bereich { get; set; }

			[ListDropDownInfo(Visible = false)]
			[ListInfo(Visible = false)]
			IList<IARPRegister> Register { get; set; }

			string SysrowId { get; set; }
		}
		///<summary>
		///Repräsentiert eine ARP-Box Register
		///</summary>
		public interface IARPRegister : ICloneable
		{
			[ListInfo(Visible = true, WidthPercent = 10)]
			[ListDropDownInfo(Visible = false)]
			int ID { get; set; }

			[ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
			[ListInfo(Visible = true, WidthPercent = 40)]
			string Name { get; set; }

			/// <summary>
			/// Unlike the folder's access list, this one stays hidden in the grid even though it
			/// has a width. The visible tab columns take 50 percent (10 + 40).
			/// </summary>
			[ListInfo(Visible = false, WidthPercent = 35)]
			[ListDropDownInfo(Visible = false)]
			string Zugriffsliste { get; set; }

			[ListDropDownInfo(Visible = false)]
			[ListInfo(Visible = false)]
			IARPOrdner Ordner { get; set; }

			[ListInfo(Visible = false)]
			[ListDropDownInfo(Visible = false)]
			string SysrowId { get; set; }
		}

		///<summary>
		///Macht die Arbeit mit der Datenbank
		///</summary>
		public interface IARPManager
		{
			#region crud

			/// <summary>
			/// Returns only the top level; folders and tabs are reached through each area's Ordner
			/// and each folder's Register lists.
			/// </summary>
			IList<Business.ARP.IARPBereich> GetBereichCollection();

			Business.ARP.IARPBereich GetBereich(string id);

			Business.ARP.IARPOrdner GetOrdner(string id);

			Business.ARP.IARPRegister GetRegister(string id);

			/// <summary>
			/// Takes the folder the new tab belongs to, so the result can be filled in and passed
			/// on to AddRegister.
			/// </summary>
			Business.ARP.IARPRegister GetEmptyRegister(Business.ARP.IARPOrdner ordner);

			List<string> GetZugriffsliste();

			///<summary>
			///Fügt einen Bereich ein
			///</summary>
			///<param name="bereich">Danach ist bereich.ID auch gesetzt</param>
			bool AddBereich(Business.ARP.IARPBereich bereich);

			///<summary>
			///Fügt einen Ordner ein
			///</summary>
			///<param name="ordner">Danach ist ordner.ID auch gesetzt</param>
			bool AddOrdner(Business.ARP.IARPOrdner ordner);

			///<summary>
			///Fügt einen Registerkarte ein
			///</summary>
			///<param name="register">Danach ist register.ID auch gesetzt</param>
			bool AddRegister(Business.ARP.IARPRegister register);

			///<summary>
			///Löscht einen ARP-Bereich
			///</summary>
			///<param name="bereich">zu löschender ARP-Bereich</param>
			bool DeleteBereich(Business.ARP.IARPBereich bereich);

			///<summary>
			///Löscht einen ARP-Ordner
			///</summary>
			///<param name="ordner">zu löschender ARP-Ordner</param>
			bool DeleteOrdner(Business.ARP.IARPOrdner ordner);

			///<summary>
			///Löscht einen ARP-Register
			///</summary>
			///<param name="register">zu löschender ARP-Register</param>
			bool DeleteRegister(Business.ARP.IARPRegister register);

			///<remarks>
			///Falls 0 zurückgeliefert wird, so existieren weder direkt, noch indirekt Dokumente,
			///die auf den angegebenen Bereich, Ordner und Register zeigen.
			///Falls 1 zurückgeliefert wird, so existieren Dokumente, die auf das angegebene
			///Register zeigen (Bereich und Ordner können dabei auch angezeigt sein).
			///Falls 2 zurückgeliefert wird, so existieren Dokumente, die auf den angegebenen
			///Ordner zeigen (Bereich und Register können dabei mit angezeigt sein).
			///Falls 3 zurückgeliefert wird, so existieren Dokumente, die auf den angegebenen
			///Bereich zeigen (Sämtliche Register und Bereiche, die in diesem Bereich enthalten
			///sind, können dabei mit angezeigt sein).
			///</remarks>
			int CheckDocsBeforeDelete(Business.ARP.IARPBereich bereich, Business.ARP.IARPOrdner ordner, Business.ARP.IARPRegister register);

			/// <summary>
			/// This overload receives the old area, folder and tab plus the target tab and folder.
			/// The IProgress argument lets a long document update report how far it has got.
			/// </summary>
			bool ChangeArpValuesForDocument(
				Business.ARP.IARPBereich oldBereich,
				Business.ARP.IARPOrdner oldOrdner,
				Business.ARP.IARPRegister oldRegister,
				Business.ARP.IARPRegister newRegister,
				Business.ARP.IARPOrdner newOrdner,
				PeldeRel.Configuration.Interface.Waiting.IProgress progress);

			bool ModifyBereich(Business.ARP.IARPBereich bereich);

			bool ModifyOrdner(Business.ARP.IARPOrdner ordner);

			///<summary>
			///Aktualisiert die Eigenschaften eines existierenden ARP-Registers in der Datenbank
			///</summary>
			///<param name="register">Das veränderte RegisterInfo-Objekt</param>
			///<returns>true bei Erfolg, false andernfalls</returns>
			bool ModifyRegister(Business.ARP.IARPRegister register);

			bool ExistBereich(Business.ARP.IARPBereich bereich);

			bool ExistOrdner(Business.ARP.IARPOrdner ordner);

			///<summary>
			///Prüft, ob ein Register bereits existiert.
			///Bei jedem Vergleich wird auf  Gleichheit vom Name,BereichId und OrdnerId geprüft
			///</summary>
			///<param name="register">Das zu prüfende Register</param>
			///<returns>true wenn das Register existiert, false andernfalls</returns>
			bool ExistRegister(Business.ARP.IARPRegister register);

			/// <summary>
			/// This second overload takes the old name as a string in place of old objects. The
			/// compiler tells the two overloads apart by their parameter types.
			/// </summary>
			bool ChangeArpValuesForDocument(
				string oldName,
				Business.ARP.IARPBereich bereich,
				Business.ARP.IARPOrdner ordner,
				Business.ARP.IARPRegister register,
				PeldeRel.Configuration.Interface.Waiting.IProgress progress);

			/// <summary>
			/// These three checks take a bare numeric ID and not an object, unlike the Exist
			/// methods above.
			/// </summary>
			bool ExistRegisterIdMultiple(int id);

			bool ExistOrdnerIdMultiple(int id);

			bool ExistBereichIdMultiple(int id);

			#endregion

			/// <summary>
			/// Declared outside the crud region and called with no arguments, so it acts on all
			/// counters at once.
			/// </summary>
			bool UpdateArpCounters();
		}
	}
}
