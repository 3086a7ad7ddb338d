/*
 * Drives a modal report dialog. On run start it creates a child report-list work item, and its
 * smart-part and workspace hooks add one dialog view and one SDI workspace. Callers call
 * Initialize with a column count and then fill headers and values; these calls are forwarded to
 * the child list. Remark and hint texts are stored in State for the view. ShowReport(true) shows
 * the view modally in the workspace, and SaveReport hands the export to a registered export
 * service. CloseReport terminates this work item, whose OnTerminating releases the view, the
 * workspace and the child list in that order. The public operations log failures and rethrow them
 * as DmsAppComponentsWorkflowException, except system exceptions.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.SmartParts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
	[WorkItem(typeof(IDmsReportDialogWorkItem))]
    public sealed class DmsReportDialogWorkItem : DmsBaseMicropartWorkItem, IDmsReportDialogWorkItem
    {
        /// <summary>
        /// Child list that holds the columns and values. It stays null until OnRunStarted and is
        /// set back to null on termination. While it is null, GuardReportListWorkItem makes
        /// Initialize, SetColumnHeaderText and AddColumnData throw.
        /// </summary>
        private IDmsReportListWorkItem ReportListWorkItem { get; set; }

        /// <summary>
        /// Dialog view created in InitializeSmartParts and set back to null on termination.
        /// GuardDialogView checks it before the remark and hint are written to State.
        /// </summary>
        private ISmartPart ReportDialogView { get; set; }

        /// <summary>
        /// SDI workspace the dialog is shown in. It is created in InitializeWorkspaces, and
        /// ShowReport refuses to run while it is null.
        /// </summary>
        private IWorkspace ReportDialogWorkspace { get; set; }

        #region IDmsReportDialogWorkflowHandler Members

        /// <summary>
        /// Must run before any header or value is set, because the child list builds its model here
        /// and its model guard throws until a model exists. The column count is recorded as
        /// culture-formatted text; for example, 4 is recorded as "4".
        /// </summary>
        public void Initialize(int numberOfColumns)
        {
            try
            {
                GuardReportListWorkItem();

                using (DmsRecorder.RecordScope(
                    Reasons.InternalActionOfSender,
                    ReportDialogModule.DialogInitialize,
                    numberOfColumns.ToString(CultureInfo.CurrentCulture),
                    TraceCategory.Microparts,
                    this))
                {

                    // dialogs ListView control now accepts n columns, not just 4 -> numberOfColumns - parameter
                    ReportListWorkItem.Initialize(numberOfColumns);
                }
            }
            catch (Exception e)
            {
                // System exceptions pass through unlogged and unwrapped, so only application-level
                // failures are recorded here.
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.DialogInitialize,
                    TraceCategory.Microparts,
                    e);

                // Workflow exceptions, such as the guard's own, are rethrown unchanged. This keeps
                // their message and avoids wrapping them a second time.
                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("Error in Initialize", e);
            }
        }

        /// <summary>
        /// ShowReport(false) only runs the workspace guard and otherwise does nothing; it does not
        /// hide a dialog that is already shown.
        /// </summary>
        public void ShowReport(bool show)
        {
            try
            {
                GuardDialogWorkspace();

                if (show)
                {
                    // Layout info is rebuilt on every call, so the modal flag and the resource
                    // caption are always applied.
                    ISmartPartInfo layoutInfo = GetReportDialogLayoutInfo();
                    ReportDialogWorkspace.Show(ToSmartPartControl(ReportDialogView), layoutInfo);
                }
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.DialogShowReport,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("Error in ShowReport", e);
            }
        }

        /// <summary>
        /// Safe to call more than once: after the first call the status is Terminated, so Terminate
        /// is skipped.
        /// </summary>
        public void CloseReport()
        {
            try
            {
                if (Status != WorkItemStatus.Terminated)
                {
                    Terminate();
                }
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.DialogCloseReport,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("Error in DialogCloseReport", e);
            }
        }

        /// <summary>
        /// Has no try/catch of its own. Guard failures propagate directly, and errors from the
        /// child list arrive already logged and wrapped by that list.
        /// </summary>
        public void SetColumnHeaderText(int columnIndex, string headerText)
        {
            GuardReportListWorkItem();
            ReportListWorkItem.SetColumnHeaderText(columnIndex, headerText);
        }

        /// <summary>
        /// TData is passed through unchanged to the child list and its model.
        /// </summary>
        public void AddColumnData<TData>(int columnIndex, TData data)
        {
            GuardReportListWorkItem();
            ReportListWorkItem.AddColumnData<TData>(columnIndex, data);
        }

        /// <summary>
        /// Only writes the text into this work item's State. The view must already exist, so call
        /// this after smart-part initialization and before termination. A null remark is stored as
        /// is.
        /// </summary>
        public void SetRemarkAndState(string remark)
        {
            GuardDialogView();

            // sets the remark text to be transferred to the dialog view's remark label:
            State["Microparts.State.RemarkText"] = remark;
        }

        /// <summary>
        /// Works like SetRemarkAndState but uses its own State key. The view guard applies the same
        /// way.
        /// </summary>
        public void SetResolveHint(string resolveHint)
        {
            GuardDialogView();

            // sets the resolve hint to be transferred to the dialog view's remark hint label
            State["Microparts.State.ResolveHint"] = resolveHint;
        }

        /// <summary>
        /// The export service is looked up on every call. autoOpenHtml is passed through unchanged
        /// to ExportReportList.
        /// </summary>
        public void SaveReport(bool autoOpenHtml)
        {
            try
            {
                IDmsReportListExportService exportService = Services.Get<IDmsReportListExportService>();
                if (exportService != null)
                {
                    exportService.ExportReportList(autoOpenHtml);
                }
                else
                {
                    // Thrown inside the try, so the catch below records it once and then rethrows
                    // it unchanged because it is already a workflow exception.
                    throw new DmsAppComponentsWorkflowException("export-service is <null>!");
                }
            }
            catch (Exception e)
            {
                if (DmsExceptionHelper.IsSystemException(e)) throw;

                DmsRecorder.RecordError(
                    Reasons.ApplicationFailed,
                    ReportDialogModule.DialogSaveReport,
                    TraceCategory.Microparts,
                    e);

                if (DmsExceptionHelper.IsOfType<DmsAppComponentsWorkflowException>(e)) throw;

                throw new DmsAppComponentsWorkflowException("Error in SaveReport -> see inner-exception", e);
            }
        }
        #endregion

        #region DmsBaseMicropartWorkItem Handling

        /// <summary>
        /// The view is registered with this work item as owner. ReleaseSmartParts later removes it
        /// with the same owner.
        /// </summary>
        protected override void InitializeSmartParts()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.InternalActionOfSender,
                ReportDialogModule.InitializeSmartParts,
                null,
                TraceCategory.Microparts,
                this))
            {
                ReportDialogView = SmartPartManager.AddNewSmartPart("Microparts.ReportDialogView", "Microparts.ReportDialogView", this);
                scope.RecordInformation("smartpart 'ReportDialogView' created");
                
                // must be called!!!
			    base.InitializeSmartParts();
            }
        }

        protected override void InitializeWorkspaces()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.InternalActionOfSender,
                ReportDialogModule.InitializeWorkspaces,
                null,
                TraceCategory.Microparts,
                this))
            {
                // The workspace type is chosen by its full type-name string, used both as key and
                // as type.
                ReportDialogWorkspace = WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
                scope.RecordInformation("SDI workspace created");
                
                base.InitializeWorkspaces();
            }
        }

        /// <summary>
        /// Creating the child through WorkItems.AddNew nests it under this work item. The child is
        /// created before base.OnRunStarted runs.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.InternalActionOfSender,
                ReportDialogModule.DialogOnRunStarted,
                null,
                TraceCategory.Microparts,
                this))
            {
                // create the report list-workitem
                ReportListWorkItem = WorkItems.AddNew<DmsReportListWorkItem>();
                scope.RecordInformation("report-list workitem created");

                base.OnRunStarted();
            }
        }
        /// <summary>
        /// Order of cleanup: the view first, then the workspace, then the child list, all before
        /// the base handler. Each release sets its field to null, so the guards fail on any call
        /// after termination.
        /// </summary>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(
                Reasons.InternalActionOfSender,
                ReportDialogModule.DialogOnTerminating,
                null,
                TraceCategory.Microparts,
                this))
            {
                ReleaseSmartParts();
                ReleaseWorkspaces();
                TerminateWorkItems();

                base.OnTerminating(args);
            }
        }

        #endregion

        #region Helper functionality

        private void GuardReportListWorkItem()
        {
            if (ReportListWorkItem == null)
            {
                throw new DmsAppComponentsWorkflowException("report-list-workitem is <null>");
            }
        }

        private void GuardDialogWorkspace()
        {
            if (ReportDialogWorkspace == null)
            {
                throw new DmsAppComponentsWorkflowException("SDI-workspace is <null>");
            }
        }

        private void GuardDialogView()
        {
            if (ReportDialogView == null)
            {
                throw new DmsAppComponentsWorkflowException("dialog-view is <null>");
            }
        }

        /// <summary>
        /// Uses the view's own WindowSmartPartInfo if the view implements ISmartPartInfoProvider.
        /// Otherwise it creates one without minimize and maximize boxes. In both cases the title is
        /// then overwritten from resources and Modal is forced to true, so a provider's own values
        /// for those two are never used.
        /// </summary>
        private ISmartPartInfo GetReportDialogLayoutInfo()
        {
            WindowSmartPartInfo editUiLayoutInfo = null;
            
            // extract the default-info from ReportDialogView if available:
            ISmartPartInfoProvider infoProvider = ToSmartPartControl(ReportDialogView) as ISmartPartInfoProvider;
            if (infoProvider!=null)
            {
                editUiLayoutInfo = infoProvider.GetSmartPartInfo(typeof (WindowSmartPartInfo)) as WindowSmartPartInfo;
            }

            // or create one manually...
            if (editUiLayoutInfo == null)
            {
                editUiLayoutInfo = new WindowSmartPartInfo 
                { 
                    MinimizeBox = false,
                    MaximizeBox = false
                };
            }
             
            // set title of dialog-window to some caption:
            editUiLayoutInfo.Title = ResourceDataManager.Get<string>(
                "Torderel_PeldeRel_AppComponents_Microparts_ReportDialog_Caption",
                "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
            editUiLayoutInfo.Modal = true;
            return editUiLayoutInfo;
        }

        private void ReleaseSmartParts()
        {
            if (ReportDialogView != null)
            {
                SmartPartManager.RemoveSmartPart(ReportDialogView, this);
                ReportDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            if (ReportDialogWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(ReportDialogWorkspace, this);
                ReportDialogWorkspace = null;
            }
        }

        /// <summary>
        /// The child is terminated only if it is not already terminated, and its reference is
        /// cleared in both cases.
        /// </summary>
        private void TerminateWorkItems()
        {
            if (ReportListWorkItem != null)
            {
                if (ReportListWorkItem.AsWorkItem().Status != WorkItemStatus.Terminated)
                {
                    // call terminate on DmsReportListWorkItem -> not in OnTerminate-method
                    // of DmsReportListWorkItem, since that code has being called BEFORE
                    // OnTerminate-code of *this* - it would be to early ;-)
                    //
                    ReportListWorkItem.AsWorkItem().Terminate();
                }
                ReportListWorkItem = null;
            }
        }
        #endregion
    }
}
