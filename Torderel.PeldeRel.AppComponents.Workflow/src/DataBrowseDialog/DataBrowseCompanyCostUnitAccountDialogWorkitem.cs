/*
 * Runs the modal picker dialog for company cost units, following the same flow as the cost centre
 * dialog. ShowDataBrowseDialog stores the caller's context, builds a modal window layout, seeds
 * State and shows the shared view in an SDI workspace. The view then calls RefreshData with its
 * filter text and SetSelectedDataRow with the picked row. Rows, filter text and count message
 * reach the view only through the Microparts.DataBrowsing State entries. A count is always taken
 * first, and rows are read only when it lies between one and the context's CountThreshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

using Torderel.PeldeRel.AppComponents.Workflow.Microparts;

using IRecorderScope = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.IRecorderScope;
using Reasons = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons;
using DmsRecorder = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;
using DataBrowseModule = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog.DataBrowseModule;
using IDataBrowseCompanyCostUnitReader = Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog.IDataBrowseCompanyCostUnitReader;
using IBrowseCompanyCostUnit = Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog.IBrowseCompanyCostUnit;
using BrowseDialogContextInfo = Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog.BrowseDialogContextInfo;
using IClient = Torderel.PeldeRel.Shared.Interfaces.DomainModel.IClient;
using System.Drawing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    /// <summary>
    /// Implements IDataBrowseWorkitem with the same members as the cost centre work item, but
    /// resolves IBrowseCompanyCostUnit rows through the cost unit reader.
    /// </summary>
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostUnitWorkitem")]
    public class DataBrowseCompanyCostUnitAccountDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
    {
        #region Private Properties

        /// <summary>
        /// Created in InitializeSmartParts and removed and nulled in ReleaseSmartParts.
        /// </summary>
        private ISmartPart DataBrowseDialogView { get; set; }
        /// <summary>
        /// Created in InitializeWorkspaces; ShowDataBrowseDialog calls Show on it without a null
        /// check.
        /// </summary>
        private IWorkspace DataBrowsedDialogWorkspace { get; set; }
        /// <summary>
        /// Null until ShowDataBrowseDialog runs; refresh and selection read the filter, threshold
        /// and result slots from it.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo { get; set; }
        
        #endregion

        #region Public Methods

        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Assigned before the layout is built, because the window title depends on the
                // filter held here.
                ContextInfo = contextInfo;

                ISmartPartInfo smartPartInfo = this.GetLayoutInfo();
                // Pushes the current message, filter and rows into State before the window opens.
                this.SetStateBContext();

                this.DataBrowsedDialogWorkspace.Show(this.ToSmartPartControl(this.DataBrowseDialogView), smartPartInfo);
            }
            catch (Exception e)
            {
                // Recorded under the ShowDataBrowseDialog op code, then rethrown unchanged for the
                // caller to handle.
                DmsRecorder.RecordError(DataBrowseModule.ShowDataBrowseDialog, e);
                throw;
            }
        }
        private string GetTitlebarByContext()
        {
            string titlebar = "Kostenstelle auswählen";
            
            // Matches a client filter either by its declared type or by the object itself. A
            // declared IClient type with a null FilterDto gives a null number, which concatenates
            // as an empty string.
            if (this.ContextInfo.FilterDtoType == typeof(IClient) ||
                this.ContextInfo.FilterDto is IClient)
            {
                string clientNumber = (this.ContextInfo.FilterDto as IClient)?.Number;
                titlebar += " - Aktiver Filter: Mandant " + clientNumber;
            }

            return titlebar;
        }
        private void SetStateBContext()
        {
            // On a first show, before RefreshData has run, the message and rows written here are
            // normally null.
            this.State["Microparts.DataBrowsing.DataCount"] = this.TooManyRecordsFoundText;
            this.State["Microparts.DataBrowsing.Filter"] = this.Filter;
            this.State["Microparts.DataBrowsing.GridDataBinding"] = this.BrowseList;
        }
        #endregion

        #region Properties to handle workflow data


		/// <summary>
		/// Unlike the properties below, changing this after the dialog is shown does not update
		/// State.
		/// </summary>
		public string Filter { get; set; }
		public string TitleBar { get; set; }

        private string _tooManyRecordsFound;
        /// <summary>
        /// Every assignment, including null, is copied into the DataCount state entry, so the
        /// view's message always reflects the last value set.
        /// </summary>
        public string TooManyRecordsFoundText
        {
            get
            {
                return _tooManyRecordsFound;
            }
            set
            {
                this._tooManyRecordsFound = value;
                this.State["Microparts.DataBrowsing.DataCount"] = this._tooManyRecordsFound;
            }
        }

        private IList<object> _companyCostUnitList;
        /// <summary>
        /// Replaced only by RefreshCostUnitData; each replacement is written to the GridDataBinding
        /// entry the view binds to.
        /// </summary>
        public IList<object> BrowseList
        {
            get { return _companyCostUnitList; }
            private set
            {
                _companyCostUnitList = value;
                this.State["Microparts.DataBrowsing.GridDataBinding"] = _companyCostUnitList;
            }
        }
        #endregion

        #region Public methods to manage browse data

        /// <summary>
        /// Reads cost unit data and provides it to the base view model by updating the state context
        /// </summary>
        public void RefreshData(string filter)
        {
            this.RefreshCostUnitData(filter);
        }

        /// <summary>
        /// Turns the picked grid row into a full cost unit record and stores it as the result on
        /// ContextInfo. A null row, a row of another type or an unresolved record returns early. In
        /// each of those cases any earlier ResultDto is left in place.
        /// </summary>
        public void SetSelectedDataRow(object selectedData)
        {
            using (IRecorderScope recorderScope =
                   DmsRecorder.RecordScope(Reasons.PassParameter, DataBrowseModule.SetSelectedDataRow,
                       "Setting cost unit data to ContextInfo."))
            {
                try
                {
                    if (selectedData == null)
                    {
                        recorderScope.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }

                    recorderScope.RecordInformation("Reading cost unit DTO by GridSelection.");
                    object selectedDto = this.GetDtoFromSelectedData(selectedData);

                    if (selectedDto == null)
                    {
                        recorderScope.RecordInformation("NO cost unit DTO FOUND! Returning.");
                        return;
                    }

                    recorderScope.RecordInformation($"Setting DTO of type {selectedDto.GetType()} at ContextInfo-Object.");
                    // ResultDto and ResultDtoType are always set together; the type is the
                    // record's runtime class.
                    this.ContextInfo.ResultDto = selectedDto;
                    this.ContextInfo.ResultDtoType = selectedDto.GetType();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(DataBrowseModule.SetSelectedDataRow, e);
                    throw;
                }
            }
        }
        #endregion

        #region WorkflowParent overrides
        protected override void InitializeWorkspaces()
        {
            // The SDI workspace hosts the dialog window and must exist before ShowDataBrowseDialog
            // runs.
            this.DataBrowsedDialogWorkspace = this.WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
            base.InitializeWorkspaces();
        }

        protected override void InitializeSmartParts()
        {
            // Uses the same registered view id as the cost centre dialog.
            this.DataBrowseDialogView = this.SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView", "Microparts.DataBrowseDialogView", this);
            base.InitializeSmartParts();
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            // The view is removed before its hosting workspace, and both before the base class
            // terminates.
            this.ReleaseSmartParts();
            this.ReleaseWorkspaces();
            base.OnTerminating(args);
        }
        #endregion

        #region DataHandling

        private void RefreshCostUnitData(string filter)
        {
            using (IRecorderScope recorderScope =
                DmsRecorder.RecordScope(Reasons.PassParameter, DataBrowseModule.RefreshData,
                    "Refreshing cost unit data"))
            {
                try
                {
                    // A missing reader leaves the message unchanged and binds the empty list
                    // created below.
                    IDataBrowseCompanyCostUnitReader companyCostUnitReader =
                        this.Services.Get<IDataBrowseCompanyCostUnitReader>();
                    IList<IBrowseCompanyCostUnit> companyCostUnits = new List<IBrowseCompanyCostUnit>();

                    if (companyCostUnitReader != null)
                    {
                        recorderScope.RecordInformation("CompanyCostUnitReader created - getting count");

                        // The count query receives FilterDto even when it is null, while the row
                        // read chooses its overload by whether a filter is present.
                        int companyCostUnitCount = companyCostUnitReader.GetCompanyCostUnitCount(filter, this.ContextInfo.FilterDto);

                        // Example with a CountThreshold of 100: a count of 40 loads 40 rows, and
                        // 100 still loads. A count of 250 shows the too-many message over an empty
                        // grid. A count of 0 or below falls through to the no-results branch.
                        if (companyCostUnitCount > 0 && companyCostUnitCount <= this.ContextInfo.CountThreshold)
                        {
                            recorderScope.RecordInformation($"Comany Cost Unit count > 0 and < {companyCostUnitCount} - updating grid");
                            this.UpdateDataCountMessage(companyCostUnitCount);
                            companyCostUnits = this.ContextInfo.FilterDto != null
                                ? companyCostUnitReader.ReadBrowseCompanyCostUnits(filter, this.ContextInfo.FilterDto)
                                : companyCostUnitReader.ReadBrowseCompanyCostUnits(filter);
                        }
                        else if (companyCostUnitCount > this.ContextInfo.CountThreshold)
                        {
                            this.UpdateDataCountMessage(companyCostUnitCount);
                            companyCostUnits = companyCostUnitReader.GetEmptyList();
                            recorderScope.RecordInformation(
                                $"Company Cost Unit count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        else
                        {
                            // Passes the sentinel -1 so UpdateDataCountMessage picks the
                            // no-results text.
                            this.UpdateDataCountMessage(-1);
                            companyCostUnits = companyCostUnitReader.GetEmptyList();
                        }
                    }
                    // The typed rows are copied into a new List<object>, since IList<T> is
                    // invariant; assigning BrowseList also updates State.
                    this.BrowseList = companyCostUnits.Cast<Object>().ToList();
                }
                catch (Exception e)
                {
                    DmsRecorder.RecordError(DataBrowseModule.RefreshData, e);
                    throw;
                }
            }
        }
        #endregion

        #region utils
        /// <summary>
        /// Above CountThreshold gives the too-many text and -1 gives the no-results text; any other
        /// count sets the message to null.
        /// </summary>
        private void UpdateDataCountMessage(int companyCostUnitCount)
        {
            string message = null;

            if (companyCostUnitCount > this.ContextInfo.CountThreshold)
            {
                message =
                    "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            if (companyCostUnitCount == -1)
            {
                message = "Die Suche hat keine Ergebnisse geliefert.";
            }

            this.TooManyRecordsFoundText = message;
        }
        /// <summary>
        /// Rows that are not IBrowseCompanyCostUnit give null, so SetSelectedDataRow stops before
        /// writing the result.
        /// </summary>
        private object GetDtoFromSelectedData(object selectedData)
        {
            if (!(selectedData is IBrowseCompanyCostUnit))
            {
                return null;
            }

            return ReadCompanyCostUnitDtoFromBrowseObject((IBrowseCompanyCostUnit)selectedData);
        }
        private object ReadCompanyCostUnitDtoFromBrowseObject(object selectedData)
        {
            // Asks the cost unit reader service to resolve the browse row to its full record; if
            // the service is missing, the result is null.
            return this.Services.Get<IDataBrowseCompanyCostUnitReader>()?.ReadCompanyCostCentreByBrowseCompanyCostCentre(selectedData as IBrowseCompanyCostUnit);
        }
        private ISmartPartInfo GetLayoutInfo()
        {
            WindowSmartPartInfo windowSmartPartInfo = null;
            // Prefers window settings supplied by the view through ISmartPartInfoProvider;
            // otherwise a fixed 1024x768 window without minimise or maximise boxes is built.
            ISmartPartInfoProvider control = this.ToSmartPartControl(this.DataBrowseDialogView) as ISmartPartInfoProvider;

            if (control != null)
            {
                windowSmartPartInfo = (control.GetSmartPartInfo(typeof(WindowSmartPartInfo))) as WindowSmartPartInfo;
            }

            if (windowSmartPartInfo == null)
            {
                windowSmartPartInfo = new WindowSmartPartInfo
                {
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Size = new Size(1024, 768)
                };
            }

            // Modal and Title override whatever the provider supplied.
            windowSmartPartInfo.Modal = true;
            windowSmartPartInfo.Title = this.GetTitlebarByContext();

            return windowSmartPartInfo;
        }
        #endregion

        #region releases

        private void ReleaseSmartParts()
        {
            // Nulling the field after removal makes repeated releases do nothing.
            if (DataBrowseDialogView != null)
            {
                this.SmartPartManager.RemoveSmartPart(this.DataBrowseDialogView, this);
                this.DataBrowseDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            // Also guards against a call before InitializeWorkspaces has created the workspace.
            if (this.DataBrowsedDialogWorkspace != null)
            {
                this.WorkspaceManager.RemoveWorkspace(this.DataBrowsedDialogWorkspace, this);
                this.DataBrowsedDialogWorkspace = null;
            }
        }
        #endregion
    }
}
