/*
 * IDataBrowseWorkitem of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog
{
    /// <summary>
    /// A browse dialog work item. The caller sets a filter and texts, reads a list of rows it
    /// cannot replace, refreshes by filter and selects one row.
    /// </summary>
    public interface IDataBrowseWorkitem
    {
        /// <summary>
        /// contextInfo is passed by ref, so the implementation may replace the caller's variable.
        /// </summary>
        void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo);
        string Filter { get; set; }
        string TitleBar { get; set; }
        string TooManyRecordsFoundText { get; set; }
        IList<object> BrowseList { get; }
        void RefreshData(string filter);
        void SetSelectedDataRow(object selectedData);
    }
}
