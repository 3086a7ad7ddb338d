/*
 * Drives a modal casefile search dialog for one browse request. ShowDataBrowseDialog keeps the
 * caller's context and builds a modal window whose title reflects the search context and the
 * active filter. It copies the filter, the message and the grid list into the shared work item
 * State, then shows the view in the workspace created at initialization. The view then calls
 * RefreshData, which counts matches first and loads rows only when the count lies between one and
 * the context's threshold; otherwise it binds an empty grid with a message. SetSelectedDataRow
 * turns the chosen grid row into a full casefile DTO and stores it on the kept context, and the
 * view and workspace are removed when the work item terminates.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CasefileBrowseWorkitem")]
    public class DataBrowseDialogCasefileWorkitem :  
        DmsBaseMicropartWorkItem,  
        IDataBrowseWorkitem
    {

        #region -- Properties ---------------
       
        /// <summary>
        /// Backing field for BrowseList, assigned only through its setter so that the grid binding
        /// State entry follows every change.
        /// </summary>
        private IList<object>                               _casefileList;
        /// <summary>
        /// Backing field for TooManyRecordsFoundText; UpdateDataCountMessage stores null here when
        /// neither the too-many case nor the no-results case applies.
        /// </summary>
        private string                                      _tooManyRecordsFound;

        /// <summary>
        /// View created in InitializeSmartParts and set back to null in ReleaseSmartParts; it is
        /// shown through DataBrowsedDialogWorkspace.
        /// </summary>
        private ISmartPart DataBrowseDialogView
        {
            get;
            set;
        }
        private IWorkspace DataBrowsedDialogWorkspace
        {
            get;
            set;
        }
        /// <summary>
        /// Context of the current request. The title, the refresh and the selection all read it, so
        /// calling them before ShowDataBrowseDialog has set it hits a null reference.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo
        {
            get;
            set;
        }
        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Must come before GetLayoutInfo, because the title is built from ContextInfo.
                this.ContextInfo = contextInfo;

                ISmartPartInfo layoutInfo = GetLayoutInfo();
                // Copies the current values into State before the view is shown. Filter has no
                // setter hook, so this is the only place where its State entry is updated.
                this.SetStateBContext();

                this.DataBrowsedDialogWorkspace.Show(this.ToSmartPartControl(this.DataBrowseDialogView), layoutInfo);
            }
            catch (Exception exception)
            {

                // The failure is recorded under the show op code and rethrown unchanged, so
                // callers still see the original exception.
                DmsRecorder.RecordError(OpCodes.DataBrowseDialog.DataBrowseModule.ShowDataBrowseDialog, exception);
                throw;
            }
        }

        /// <summary>
        /// The base text is set only for the Document context and is empty otherwise, and each
        /// matching filter appends a suffix. Example: Document context with an IClient filter
        /// numbered 4711 gives "Akten auswählen - Aktiver Filter: Mandant 4711".
        /// </summary>
        private string GetTitlebarByContext()
        {
            var      dataBrowseContextTitlebar  = string.Empty;
            var      context     = this.ContextInfo.SearchContext;
           
            if (context == AllowedContexts.Document)
            {
               dataBrowseContextTitlebar = "Akten auswählen";
            }

            // The type check alone can match while FilterDto is null; the ?. then yields null, and
            // the suffix ends after "Mandant ". The client and order checks are independent, so an
            // object matching both adds two suffixes.
            if (this.ContextInfo.FilterDtoType == typeof(IClient) || this.ContextInfo.FilterDto is IClient)
            {
                var clientNumber = (this.ContextInfo.FilterDto as IClient)?.Number ;
                dataBrowseContextTitlebar += " - Aktiver Filter: Mandant " + clientNumber;
            }
            if (this.ContextInfo.FilterDtoType == typeof(IOrder) || this.ContextInfo.FilterDto is IOrder)
            {
                var orderNumber = (this.ContextInfo.FilterDto as IOrder)?.YearNumber;
                dataBrowseContextTitlebar += " - Aktiver Filter: Auftragsnummer " + orderNumber;
            }
            return dataBrowseContextTitlebar;
        }

        private void SetStateBContext()
        {
            this.State["Microparts.DataBrowsing.DataCount"]             = this.TooManyRecordsFoundText;
            this.State["Microparts.DataBrowsing.Filter"]                = this.Filter;
            this.State["Microparts.DataBrowsing.GridDataBinding"]       = this.BrowseList;
        }
        #endregion

        #region .. IDataBrowseWorkitem - Members .................

        public string Filter
        {
            get;
            set;
        }
        public string TitleBar
        {
            get;
            set;
        }

        /// <summary>
        /// The setter also writes State, so a message set during a refresh reaches State without
        /// another SetStateBContext call.
        /// </summary>
        public string TooManyRecordsFoundText
        {
            get { return _tooManyRecordsFound; }
            set
            {
                _tooManyRecordsFound = value;
                this.State["Microparts.DataBrowsing.DataCount"] = this._tooManyRecordsFound;
            }
        }

        /// <summary>
        /// Private setter: only RefreshCasefileData replaces the list, each time with a new List
        /// built by Cast and ToList.
        /// </summary>
        public IList<object> BrowseList
        {
            get { return this._casefileList; }
            private set
            {
                _casefileList = value;
                this.State["Microparts.DataBrowsing.GridDataBinding"] = _casefileList;
            }
        }

        public void RefreshData(string filter)
        {
            this.RefreshCasefileData(filter);
        }

        public void SetSelectedDataRow(object selectedData)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.SystemTrace, OpCodes.DataBrowseDialog.DataBrowseModule.SetSelectedDataRow,
                                                                 "Setting casefile data to ContextInfo."))
            {
                try
                {
                    // A null selection, or a row that yields no DTO, returns early and leaves any
                    // earlier ResultDto on the context unchanged.
                    if (selectedData == null)
                    {
                        scope.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }
                    scope.RecordInformation("Reading casefile DTO by GridSelection.");
                    var casefileDto = this.GetDtoFromSelectedData(selectedData);
                    if (casefileDto == null)
                    {
                        scope.RecordInformation("NO Casefile DTO FOUND! Returning.");
                        return;
                    }

                    scope.RecordInformation($"Setting DTO of type {casefileDto.GetType()} at ContextInfo-Object.");
                    ContextInfo.ResultDto = casefileDto;
                    // ResultDtoType is taken from the runtime type of the DTO returned by the
                    // reader, not from the type of the grid row.
                    ContextInfo.ResultDtoType = casefileDto.GetType();
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(OpCodes.DataBrowseDialog.DataBrowseModule.SetSelectedDataRow, exception);
                    throw;
                }
            }
        }
        #endregion

        #region -- MicroKernel Overwrites --


        protected override void InitializeWorkspaces()
        {
            // The workspace must exist before ShowDataBrowseDialog, which calls Show on it.
            this.DataBrowsedDialogWorkspace = 
                    WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace",
                                                     "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
            base.InitializeWorkspaces();
        }

        protected override void InitializeSmartParts()
        {
            this.DataBrowseDialogView = 
                    this.SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView", "Microparts.DataBrowseDialogView", this);


            base.InitializeSmartParts();
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            // The smart part is removed before the workspace, then base termination runs. Each
            // release nulls its reference, so a second call does nothing.
            this.ReleaseSmartParts();
            this.ReleaseWorkspaces();
            
            base.OnTerminating(args);
        }
        #endregion

        #region -- Helpers ------------------

        /// <summary>
        /// Counts first and reads rows only when the count is in range. With a threshold of 500:
        /// 120 matches load the rows; 800 set the too-many message and bind an empty list; 0 binds
        /// an empty list with the no-results message. If the reader service cannot be resolved, the
        /// count stays 0 and an empty list is bound while the message is left as it was.
        /// </summary>
        private void RefreshCasefileData(string filter)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.SystemTrace, OpCodes.DataBrowseDialog.DataBrowseModule.RefreshData,
                                                                  "Refreshing casefile data"))
            {
                try
                {
                    var casefileReader = Services.Get<IDataBrowseCasefileReader>();
                    
                    var casefileList       = (IList<IBrowseCasefile>)new List<IBrowseCasefile>();
                    int casefileCount      = 0;

                    if (casefileReader != null)
                    {
                        scope.RecordInformation("CasefileReader created - getting count");
                        // The count always receives FilterDto, even when it is null. The row read
                        // below picks its overload by whether FilterDto is set.
                        casefileCount = casefileReader.GetCasefileCount(filter, ContextInfo.FilterDto);

                        //casefile count still within the limit.
                        if (casefileCount > 0 && casefileCount <= ContextInfo.CountThreshold)
                        {                           
                            casefileList = this.ContextInfo.FilterDto != null 
                                            ? casefileReader.ReadBrowseCasefiles(filter, this.ContextInfo.FilterDto) 
                                            : casefileReader.ReadBrowseCasefiles(filter);

                            scope.RecordInformation($"Casefile count > 0 and < {casefileCount} - updating grid");
                            this.UpdateDataCountMessage(casefileCount);
                        }
                        //casefileCount is bigger than threshold -> error message, empty grid
                        else if (casefileCount > ContextInfo.CountThreshold)
                        {
                            this.UpdateDataCountMessage(casefileCount);
                            casefileList = casefileReader.GetEmptyList();
                            scope.RecordInformation($"Casefile count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        //no casefile found -> other error message. Empty grid.
                        else
                        {
                            // -1 is the value UpdateDataCountMessage maps to the no-results text;
                            // a zero or negative count from the reader also ends up here.
                            this.UpdateDataCountMessage(-1);
                            casefileList = casefileReader.GetEmptyList();
                        }
                    }
                    this.BrowseList = casefileList.Cast<object>().ToList();
                    if (casefileCount > this.ContextInfo.CountThreshold)
                    {
                        scope.RecordInformation($"Casefile count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        this.UpdateDataCountMessage(casefileCount);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(OpCodes.DataBrowseDialog.DataBrowseModule.RefreshData, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps a count to the message: above ContextInfo.CountThreshold gives the too-many text,
        /// exactly -1 gives the no-results text, and any other value yields null and clears the
        /// message.
        /// </summary>
        private void UpdateDataCountMessage(int casefileCount)
        {
            string message = null;

            if (casefileCount > ContextInfo.CountThreshold)
            {
                message = "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            if(casefileCount == -1)
            {
                message = "Die Suche hat keine Ergebnisse geliefert."; 
            }
                    
            this.TooManyRecordsFoundText = message;  
        }
        /// <summary>
        /// Only IBrowseCasefile rows resolve. The full DTO comes from the reader and is null when
        /// that service cannot be obtained.
        /// </summary>
        private object GetDtoFromSelectedData(object selectedData)
        {
            if (!(selectedData is IBrowseCasefile))
            {
                return null;
            }
            return this.ReadCasefileDtoFromBrowseObject((IBrowseCasefile)selectedData);
        }
        private object ReadCasefileDtoFromBrowseObject(object selectedData)
        {
            return Services.Get<IDataBrowseCasefileReader>()?.ReadCasefileByBrowseCasefile(selectedData as IBrowseCasefile);
        }

        /// <summary>
        /// Uses the window info the view offers, or else a 1024x768 window without minimize and
        /// maximize buttons. In both cases Modal and Title are overwritten, so the dialog is always
        /// modal and titled from the context.
        /// </summary>
        private ISmartPartInfo GetLayoutInfo()
        {
            WindowSmartPartInfo layoutInfo = null;

            ISmartPartInfoProvider provider = this.ToSmartPartControl(DataBrowseDialogView) as ISmartPartInfoProvider;

            if (provider != null)
            {
                layoutInfo = provider.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            }

            if (layoutInfo == null)
            {
                layoutInfo = new WindowSmartPartInfo
                {
                    MinimizeBox = false,                    
                    MaximizeBox = false,
                    Size = new Size(1024, 768)
                };
            }

            layoutInfo.Modal = true;
            layoutInfo.Title = this.GetTitlebarByContext();

            return layoutInfo;
        }

        #endregion

        #region -- Cleanup ------------------

        private void ReleaseSmartParts()
        {
            if (this.DataBrowseDialogView != null)
            {
                this.SmartPartManager.RemoveSmartPart(this.DataBrowseDialogView, this);
                this.DataBrowseDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            if (this.DataBrowsedDialogWorkspace != null)
            {
                this.WorkspaceManager.RemoveWorkspace(this.DataBrowsedDialogWorkspace, this);
                this.DataBrowsedDialogWorkspace = null;
            }
        }
        #endregion
    }
}
