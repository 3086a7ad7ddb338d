/*
 * Contract for the document manager the plug-in works with. It loads the plug-in, shows an index
 * dialog and reads or writes a settings string in the program ini. It also looks up, adds and
 * re-statuses documents identified by guid strings.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.PlugIn.Dibu.Business;
using PeldeRel.PlugIn.Dibu;

namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public interface IDibuDocumentManager
    {
        string ActiveQuickInfo { get; set; }
        DibuDialogResult ShowIndexDialog(string id);
        void WriteSettingsToProgramIni(string value);
        string ReadSettingsFromProgramIni();
        bool IsPlugInLoaded { get; }
        void LoadPlugIn();
        DibuIndexData GetDibuAccountingDataFromDocument(string guid);
        /// <summary>
        /// The nullable result gives implementations a third answer besides true and false.
        /// </summary>
        bool? ExistsDocument(string guid);
        IList<string> GetDocumentFilePaths(string guid);
        void AddNewDocument(DibuImportData importData, string clientNumber, string status);
        void ChangeDocumentStatus(IEnumerable<string> guids);
        DmsSzenario DmsSzenario { get; }
        IList<string> GetDokuStatus(string tableKey);
    }
}
