/*
 * Runs a modal picker dialog for company cost centres. The caller passes a
 * BrowseDialogContextInfo, and the shared dialog view is shown in an SDI workspace. The view then
 * calls back into RefreshData and SetSelectedDataRow. Data reaches the view only through the State
 * dictionary, under the Microparts.DataBrowsing keys for the count message, the filter text and
 * the grid rows. RefreshData counts matches first and reads rows only when the count lies between
 * one and CountThreshold; otherwise the grid stays empty and a message is shown. The framework
 * initialisers must run before ShowDataBrowseDialog, and the callbacks need the context it stores.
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
using IDataBrowseCompanyCostCentreReader = Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog.IDataBrowseCompanyCostCentreReader;
using IBrowseCompanyCostCentre = Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog.IBrowseCompanyCostCentre;
using BrowseDialogContextInfo = Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog.BrowseDialogContextInfo;
using IClient = Torderel.PeldeRel.Shared.Interfaces.DomainModel.IClient;
using System.Drawing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    /// <summary>
    /// Both dialog work items implement IDataBrowseWorkitem with the same public members, so they
    /// can be driven the same way; this one resolves cost centre rows.
    /// </summary>
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyCostCentreWorkitem")]
    public class DataBrowseCompanyCostCentreDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
    {
        #region Private Properties

        /// <summary>
        /// Set in InitializeSmartParts and nulled in ReleaseSmartParts, so it is null before
        /// initialisation and after termination.
        /// </summary>
        private ISmartPart DataBrowseDialogView { get; set; }
        /// <summary>
        /// Set in InitializeWorkspaces and nulled in ReleaseWorkspaces; ShowDataBrowseDialog
        /// dereferences it without a check.
        /// </summary>
        private IWorkspace DataBrowsedDialogWorkspace { get; set; }
        /// <summary>
        /// Holds the context from the last ShowDataBrowseDialog call and is null until then; the
        /// refresh and selection paths dereference it, so they need that call first.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo { get; set; }
        
        #endregion

        #region Public Methods

        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Must be assigned first, because GetLayoutInfo builds the title from the filter
                // held in it.
                ContextInfo = contextInfo;

                ISmartPartInfo smartPartInfo = this.GetLayoutInfo();
                // Seeds State before the view opens so it binds to the current filter, message and
                // rows rather than waiting for a setter to fire.
                this.SetStateBContext();

                this.DataBrowsedDialogWorkspace.Show(this.ToSmartPartControl(this.DataBrowseDialogView), smartPartInfo);
            }
            catch (Exception e)
            {
                // The failure is recorded under the ShowDataBrowseDialog op code, then rethrown
                // with a bare throw so the original stack trace survives.
                DmsRecorder.RecordError(DataBrowseModule.ShowDataBrowseDialog, e);
                throw;
            }
        }
        private string GetTitlebarByContext()
        {
            string titlebar = "Kostenträger auswählen";
            
            // A client filter is recognised either by the declared FilterDtoType or by the runtime
            // type of FilterDto. If only the declared type matches and FilterDto is null,
            // clientNumber is null and the title ends right after the label, because concatenation
            // treats null as empty.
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
            // Writes all three values at once; on a first show, before any refresh, the message
            // and rows are normally null.
            this.State["Microparts.DataBrowsing.DataCount"] = this.TooManyRecordsFoundText;
            this.State["Microparts.DataBrowsing.Filter"] = this.Filter;
            this.State["Microparts.DataBrowsing.GridDataBinding"] = this.BrowseList;
        }
        #endregion

        #region Properties to handle workflow data


		/// <summary>
		/// Reaches State only through SetStateBContext, unlike the two properties below, whose
		/// setters push every change immediately.
		/// </summary>
		public string Filter { get; set; }
		public string TitleBar { get; set; }

        private string _tooManyRecordsFound;
        /// <summary>
        /// The setter mirrors every assignment, including null, into the DataCount state entry so
        /// the view's message follows it.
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

        private IList<object> _companyCostCentreList;
        /// <summary>
        /// Only RefreshCostCentreData replaces the rows, and each replacement is mirrored into the
        /// GridDataBinding state entry; the value is null until the first refresh.
        /// </summary>
        public IList<object> BrowseList
        {
            get { return _companyCostCentreList; }
            private set
            {
                _companyCostCentreList = value;
                this.State["Microparts.DataBrowsing.GridDataBinding"] = _companyCostCentreList;
            }
        }
        #endregion

        #region Public methods to manage browse data

        /// <summary>
        /// Reads cost centre data and provides it to the base view model by updating the state context
        /// </summary>
        public void RefreshData(string filter)
        {
            this.RefreshCostCentreData(filter);
        }

        /// <summary>
        /// Resolves a grid row to its full cost centre record and stores it as the dialog's result.
        /// Null rows, rows of another type and rows the reader cannot resolve all return early. In
        /// each of those cases any earlier ResultDto is left in place.
        /// </summary>
        public void SetSelectedDataRow(object selectedData)
        {
            using (IRecorderScope recorderScope =
                   DmsRecorder.RecordScope(Reasons.PassParameter, DataBrowseModule.SetSelectedDataRow,
                       "Setting cost centre data to ContextInfo."))
            {
                try
                {
                    if (selectedData == null)
                    {
                        recorderScope.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }

                    recorderScope.RecordInformation("Reading cost centre DTO by GridSelection.");
                    object selectedDto = this.GetDtoFromSelectedData(selectedData);

                    if (selectedDto == null)
                    {
                        recorderScope.RecordInformation("NO cost centre DTO FOUND! Returning.");
                        return;
                    }

                    recorderScope.RecordInformation($"Setting DTO of type {selectedDto.GetType()} at ContextInfo-Object.");
                    // The type recorded is the runtime type of the resolved record, not the browse
                    // interface.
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
            // Creates the SDI workspace that will host the dialog window, before base
            // initialisation continues.
            this.DataBrowsedDialogWorkspace = this.WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
            base.InitializeWorkspaces();
        }

        protected override void InitializeSmartParts()
        {
            // The view is obtained by its registered id, the same one the cost unit dialog uses.
            this.DataBrowseDialogView = this.SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView", "Microparts.DataBrowseDialogView", this);
            base.InitializeSmartParts();
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            // The view is released before the workspace that hosts it, and both are released
            // before base termination runs.
            this.ReleaseSmartParts();
            this.ReleaseWorkspaces();
            base.OnTerminating(args);
        }
        #endregion

        #region DataHandling

        private void RefreshCostCentreData(string filter)
        {
            using (IRecorderScope recorderScope =
                DmsRecorder.RecordScope(Reasons.PassParameter, DataBrowseModule.RefreshData,
                    "Refreshing cost centre data"))
            {
                try
                {
                    // If no reader service is registered, counting is skipped: the grid receives
                    // the empty list created below, and the message keeps its previous value.
                    IDataBrowseCompanyCostCentreReader companyCostCentreReader =
                        this.Services.Get<IDataBrowseCompanyCostCentreReader>();
                    IList<IBrowseCompanyCostCentre> companyCostCentres = new List<IBrowseCompanyCostCentre>();

                    if (companyCostCentreReader != null)
                    {
                        recorderScope.RecordInformation("CompanyCostCentreReader created - getting count");

                        // The count always receives FilterDto, even when it is null, whereas the
                        // read below picks its overload by whether a filter is present.
                        int companyCostCentreCount = companyCostCentreReader.GetCompanyCostCentreCount(filter, this.ContextInfo.FilterDto);

                        // With a CountThreshold of 500: a count of 30 loads 30 rows, and exactly
                        // 500 still loads. A count of 1200 shows the too-many message over an
                        // empty grid. A count of 0, or any non-positive count, falls through to
                        // the last branch.
                        if (companyCostCentreCount > 0 && companyCostCentreCount <= this.ContextInfo.CountThreshold)
                        {
                            recorderScope.RecordInformation($"Comany Cost Centre count > 0 and < {companyCostCentreCount} - updating grid");
                            this.TooManyRecordsFoundText = null;
                            companyCostCentres = this.ContextInfo.FilterDto != null
                                ? companyCostCentreReader.ReadBrowseCompanyCostCentres(filter, this.ContextInfo.FilterDto)
                                : companyCostCentreReader.ReadBrowseCompanyCostCentres(filter);
                        }
                        else if (companyCostCentreCount > this.ContextInfo.CountThreshold)
                        {
                            this.UpdateDataCountMessage(companyCostCentreCount);
                            companyCostCentres = companyCostCentreReader.GetEmptyList();
                            recorderScope.RecordInformation(
                                $"Company Cost Centre count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        else
                        {
                            // -1 is the sentinel that UpdateDataCountMessage maps to the
                            // no-results text.
                            this.UpdateDataCountMessage(-1);
                            companyCostCentres = companyCostCentreReader.GetEmptyList();
                        }
                    }
                    // IList<T> is invariant, so the rows are copied into a new List<object> for
                    // the grid binding, and the setter pushes that copy into State.
                    this.BrowseList = companyCostCentres.Cast<Object>().ToList();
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
        /// Maps a count to the message: above CountThreshold gives the too-many text, the sentinel
        /// -1 gives the no-results text, and any other value yields null.
        /// </summary>
        private void UpdateDataCountMessage(int companyCostCentreCount)
        {
            string message = null;

            if (companyCostCentreCount > this.ContextInfo.CountThreshold)
            {
                message =
                    "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            if (companyCostCentreCount == -1)
            {
                message = "Die Suche hat keine Ergebnisse geliefert.";
            }

            this.TooManyRecordsFoundText = message;
        }
        /// <summary>
        /// Only IBrowseCompanyCostCentre rows can be resolved; anything else returns null, so
        /// SetSelectedDataRow stops without touching the result.
        /// </summary>
        private object GetDtoFromSelectedData(object selectedData)
        {
            if (!(selectedData is IBrowseCompanyCostCentre))
            {
                return null;
            }

            return ReadCompanyCostCentreDtoFromBrowseObject((IBrowseCompanyCostCentre)selectedData);
        }
        private object ReadCompanyCostCentreDtoFromBrowseObject(object selectedData)
        {
            // Looks up the reader service on every call; if it is missing, the null-conditional
            // call yields null instead of throwing.
            return this.Services.Get<IDataBrowseCompanyCostCentreReader>()?.ReadCompanyCostCentreByBrowseCompanyCostCentre(selectedData as IBrowseCompanyCostCentre);
        }
        private ISmartPartInfo GetLayoutInfo()
        {
            WindowSmartPartInfo windowSmartPartInfo = null;
            // The view may supply its own window settings through ISmartPartInfoProvider. If it
            // does not, or returns another info type, a fixed 1024x768 window without minimise or
            // maximise boxes is used.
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

            // Modal and Title are set whatever the info's source, so values from the provider for
            // these two are overwritten.
            windowSmartPartInfo.Modal = true;
            windowSmartPartInfo.Title = this.GetTitlebarByContext();

            return windowSmartPartInfo;
        }
        #endregion

        #region releases

        private void ReleaseSmartParts()
        {
            // The null check together with nulling the field makes a repeated release a no-op.
            if (DataBrowseDialogView != null)
            {
                this.SmartPartManager.RemoveSmartPart(this.DataBrowseDialogView, this);
                this.DataBrowseDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            // Same guard as for the view: a second call, or a call before InitializeWorkspaces,
            // does nothing.
            if (this.DataBrowsedDialogWorkspace != null)
            {
                this.WorkspaceManager.RemoveWorkspace(this.DataBrowsedDialogWorkspace, this);
                this.DataBrowsedDialogWorkspace = null;
            }
        }
        #endregion
    }
}
