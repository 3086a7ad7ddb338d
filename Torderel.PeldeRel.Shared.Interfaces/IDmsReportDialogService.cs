/*
 * IDmsReportDialogService of the app components.
 */

namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Every method but SetResolveHint returns a bool. SetResolveHint returns nothing.
    /// </summary>
    public interface IDmsReportDialogService
    {
        /// <summary>
        /// The column count here and the column numbers of AddReportItem and SetColHeaderText are
        /// all short values.
        /// </summary>
        bool Init(string strMakroName, short intCols);
        bool AddReportItem(short intColNr, string strItemText);
        bool ShowReport(bool show);
        bool CloseReport();
        bool SetColHeaderText(short intColNr, string strColHeaderText);
        bool SetRemarkText(string strRemark);
        bool SetTitle(string strTitle);
        void SetResolveHint(string resolveHint);
    }
}
