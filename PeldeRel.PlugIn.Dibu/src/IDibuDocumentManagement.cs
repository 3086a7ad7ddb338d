/*
 * Contract between a host and the receipt list of one client shown inside a host workspace.
 * Receipts are addressed by string ids throughout, and the same id links index data, dialogs, the
 * existence check, file lookup and export marking. The settings string from GetImportSettingsData
 * has the same type that ImportDocuments expects for its settings, and the import itself takes
 * DibuImportData items that each bundle one index record with its files. ExistsDocument returns a
 * nullable bool, so callers must handle null as well as true and false. Terminate ends the
 * contract's use, after which the implementation cleans up.
 */
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.Workspaces;
using System;
using System.Collections.Generic;

namespace PeldeRel.PlugIn.Dibu
{
	public interface IDibuDocumentManagement
	{
		/// <summary>
		/// Handlers receive the newly selected record's index data and must allow Data to be null.
		/// </summary>
		event EventHandler<DibuSelectionChangedEventArgs> SelectionChanged;
		/// <summary>
		/// Uses plain EventArgs, so handlers get no record and have to rely on the selection last
		/// reported through SelectionChanged.
		/// </summary>
		event EventHandler DoubleClicked;

		/// <summary>
		/// Takes no arguments and returns nothing, so any failure can only surface as an exception.
		/// </summary>
		void Run();

		/// <summary>
		/// Teilt den Plugin mit das es nicht mehr benötigt wird und es sich aufräumen soll.
		/// </summary>
		void Terminate();

		/// <summary>
		/// Zeigt das Grid in einen übergebenen Container an
		/// </summary>
		/// <param name="workspace">Plugin-Container / Workspace</param>
		///<param name="clientNumber">Mandant-Nr</param>
		void ShowList(IWorkspace workspace, int clientNumber);

		/// <summary>
		///  Schaltet im Plugin um auf den nächsten Datensatz in der Liste.
		/// </summary>
		void SelectNext();

		/// <summary>
		/// Schaltet im Plugin um auf den vorherigen Datensatz in der Liste.
		/// </summary>
		void SelectPrevious();

		/// <summary>
		/// Liefert die Steuerungsdaten eines Datensatzes.
		/// </summary>
		/// <param name="id">Eindeutige Id des Datensatzes.</param>
		/// <returns>Steuerungsdaten</returns>
		DibuIndexData GetIndexData(string id);

		/// <summary>
		/// Anzeige des Dialogs zur Anlage/Änderung der Steuerungsdaten.
		/// </summary>
		/// <param name="id">Eindeutige Id des Datensatzes.</param>
		/// <returns>Ergebnis des Dialog (Ok = Übernahme geänderter Daten)</returns>
		DibuDialogResult ShowIndexDialog(string id);

		/// <summary>
		/// Anzeige des Einstellungsdialogs des Plugins.
		/// </summary>
		/// <param name="type">Art der Einstellungen</param>
		/// <returns>Ergebnis des Dialogs (Ok = Übernahme geänderter Daten)</returns>
		DibuDialogResult ShowSettingsDialog(DibuSettingsType type);

		/// <summary>
		/// Liefert die notwenigen Einstellungen für den Dialog zur Anlage/Änderung der Steuerungsdaten.
		/// </summary>
		/// <param name="clientNumber">Mandantennummer.</param>
		string GetImportSettingsData(int clientNumber);

		/// <summary>
		/// Prüft ob ein Dokument bereits im DMS existiert.
		/// </summary>
		/// <param name="id">Eindeutige Id der Steuerungsdaten.</param>
		/// <returns>true wenn das Dokument existiert, false sonst.</returns>
		bool? ExistsDocument(string id);

		/// <summary>
		/// Importiert Steuerungsdaten und alle zugehörigen Dateien ins DMS.
		/// </summary>
		/// <param name="settings">Einstellungen für den Import</param>
		/// <param name="importData">Steuerungsdaten und importierte Dateien</param>
		void ImportDocuments(string settings, IEnumerable<DibuImportData> importData);

		/// <summary>
		/// Liefert alle Dateien eines Steuerungsdatensatzes.
		/// </summary>
		/// <param name="id">Eindeutige Id der Steuerungsdaten</param>
		/// <returns>Dateizugriffspfade</returns>
		IEnumerable<string> ProvideFiles(string id);

		/// <summary>
		/// Merkt die ids als geexportiert.
		/// </summary>
		/// <param name="ids">Liste von Ids.</param>
		void MarkDocuments(IEnumerable<string> ids);
	}
}
