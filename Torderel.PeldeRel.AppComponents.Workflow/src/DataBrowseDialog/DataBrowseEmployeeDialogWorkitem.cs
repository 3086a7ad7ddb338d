/*
 * Shows a modal dialog in which the user picks an employee, optionally limited to one client.
 * ShowDataBrowseDialog stores the caller's context, builds the window layout and title from it,
 * publishes the current notice, filter and rows into State, and shows the view in the dialog
 * workspace. The view then calls RefreshData, which asks the employee reader for a count first and
 * loads rows only for counts from 1 to the context's threshold. SetSelectedDataRow resolves a
 * picked row to a full employee DTO and writes it into the context. The workspace and view are
 * created in the initialization overrides and released on termination.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using System.Drawing;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.EmployeeWorkitem")]
    public class DataBrowseEmployeeDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
    {
        /// <summary>
        /// Created in InitializeSmartParts; ReleaseSmartParts sets it back to null.
        /// </summary>
        private ISmartPart DataBrowseDialogView { get; set; }
        private IWorkspace DataBrowsedDialogWorkspace { get; set; }
        /// <summary>
        /// Set by ShowDataBrowseDialog; the refresh, selection and title code all read FilterDto
        /// and CountThreshold from it, so it must be set before they run.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo { get; set; }
        private IList<object> _employeeList;
        /// <summary>
        /// Holds whichever notice is current: the too-many text, the no-results text, or null.
        /// </summary>
        private string _tooManyRecordsFound;

        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Must come first, because GetLayoutInfo builds the title from this context.
                ContextInfo = contextInfo;
                var layout = GetLayoutInfo();
                SetStateBContext();
                DataBrowsedDialogWorkspace.Show(ToSmartPartControl(DataBrowseDialogView), layout);
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(DataBrowseModule.ShowDataBrowseDialog, ex);
                throw;
            }
        }

        private string GetTitlebarByContext()
        {
            string browseDialogTitle = "Arbeitnehmer auswählen";
            // Either the declared filter type or the runtime filter object marks a client filter.
            // If only the type matches and FilterDto is null, clientNo is null and the title ends
            // in "Mandant " with nothing after it; with client number 12 it ends in "Mandant 12".
            if (ContextInfo.FilterDtoType == typeof(IClient) || ContextInfo.FilterDto is IClient)
            {
                var clientNo = (ContextInfo.FilterDto as IClient)?.Number;
                browseDialogTitle += " - Aktiver Filter: Mandant " + clientNo;
            }

            return browseDialogTitle;
        }

        private void SetStateBContext()
        {
            // Uses the same keys that the TooManyRecordsFoundText and BrowseList setters write, so
            // the view finds all three entries set, whichever path updated them last.
            State["Microparts.DataBrowsing.DataCount"] = TooManyRecordsFoundText;
            State["Microparts.DataBrowsing.Filter"] = Filter;
            State["Microparts.DataBrowsing.GridDataBinding"] = BrowseList;
        }

        public string Filter { get; set; }
        public string TitleBar { get; set; }

        public string TooManyRecordsFoundText
        {
            get
            {
                return _tooManyRecordsFound;
            }
            set
            {
                _tooManyRecordsFound = value;
                // Every assignment is mirrored into State, so the view sees a new notice without a
                // separate publish step.
                State["Microparts.DataBrowsing.DataCount"] = _tooManyRecordsFound;
            }
        }

        public IList<object> BrowseList
        {
            get
            {
                return _employeeList;
            }
            private set
            {
                _employeeList = value;
                State["Microparts.DataBrowsing.GridDataBinding"] = _employeeList;
            }
        }

        public void RefreshData(string filter)
        {
            RefreshEmployeeData(filter);
        }

        public void SetSelectedDataRow(object selectedData)
        {
            using (var rec = DmsRecorder.RecordScope(Reasons.Trace, DataBrowseModule.SetSelectedDataRow, "Setting employee data to ContextInfo."))
            {
                try
                {
                    // A null selection leaves any earlier ResultDto in the context untouched.
                    if (selectedData == null)
                    {
                        rec.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }

                    rec.RecordInformation("Reading employee DTO by GridSelection.");
                    var dto = GetDtoFromSelectedData(selectedData);

                    // Null here means the row was not an IBrowseEmployee, no reader is registered,
                    // or the reader returned nothing.
                    if (dto == null)
                    {
                        rec.RecordInformation("NO Employee DTO FOUND! Returning.");
                        return;
                    }

                    rec.RecordInformation($"Setting DTO of type {dto.GetType()} at ContextInfo-Object.");
                    ContextInfo.ResultDto = dto;
                    // The type comes from the runtime object, so the context carries the concrete
                    // DTO class.
                    ContextInfo.ResultDtoType = dto.GetType();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataBrowseModule.SetSelectedDataRow, ex);
                    throw;
                }
            }
        }

        protected override void InitializeWorkspaces()
        {
            DataBrowsedDialogWorkspace = WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
            base.InitializeWorkspaces();
        }

        protected override void InitializeSmartParts()
        {
            DataBrowseDialogView = SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView", "Microparts.DataBrowseDialogView", this);
            base.InitializeSmartParts();
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            // Releases the view before the workspace, then lets the base class finish terminating.
            ReleaseSmartParts();
            ReleaseWorkspaces();
            base.OnTerminating(args);
        }

        private void RefreshEmployeeData(string filter)
        {
            using (var rec = DmsRecorder.RecordScope(Reasons.Trace, DataBrowseModule.RefreshData, "Refreshing employee data"))
            {
                try
                {
                    var reader = Services.Get<IDataBrowseEmployeeReader>();
                    IList<IBrowseEmployee> employees = new List<IBrowseEmployee>();

                    // Without a registered reader the grid is set to the empty list created above
                    // and the notice is not changed.
                    if (reader != null)
                    {
                        rec.RecordInformation("EmployeeReader created - getting count");
                        // Counting first means rows are read only for counts from 1 to
                        // CountThreshold. With a threshold of 500, a count of 120 loads rows, 750
                        // shows the too-many notice over an empty grid, and 0 falls to the last
                        // branch.
                        int employeeCount = reader.GetEmployeeCount(filter, ContextInfo.FilterDto);

                        if (employeeCount > 0 && employeeCount <= ContextInfo.CountThreshold)
                        {
                            rec.RecordInformation($"Employee count > 0 and < {employeeCount} - updating grid");
                            UpdateDataCountMessage(employeeCount);
                            // A missing filter DTO selects the reader overload that takes only the
                            // filter text.
                            if (ContextInfo.FilterDto != null)
                            {
                                employees = reader.ReadBrowseEmployees(filter, ContextInfo.FilterDto);
                            }
                            else
                            {
                                employees = reader.ReadBrowseEmployees(filter);
                            }
                        }
                        else if (employeeCount > ContextInfo.CountThreshold)
                        {
                            UpdateDataCountMessage(employeeCount);
                            employees = reader.GetEmptyList();
                            rec.RecordInformation($"Employee count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        else
                        {
                            // -1 is the value UpdateDataCountMessage turns into the no-results
                            // notice; every count of 0 or below ends up here.
                            UpdateDataCountMessage(-1);
                            employees = reader.GetEmptyList();
                        }
                    }

                    // Copies into a new object list and assigns through the setter, which
                    // republishes the grid binding in State.
                    BrowseList = employees.Cast<object>().ToList();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataBrowseModule.RefreshData, ex);
                    throw;
                }
            }
        }

        private void UpdateDataCountMessage(int employeeCount)
        {
            string msg = null;

            // A count above the threshold, such as 750 against 500, selects the too-many text; a
            // count that matches neither check leaves msg null and clears the notice.
            if (employeeCount > ContextInfo.CountThreshold)
            {
                // Too many hits
                msg = "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            // Checked after the threshold test, so -1 still gives the no-results text even when
            // CountThreshold is below -1.
            if (employeeCount == -1)
            {
                // no hits
                msg = "Die Suche hat keine Ergebnisse geliefert.";
            }

            TooManyRecordsFoundText = msg;
        }

        private object GetDtoFromSelectedData(object selectedData)
        {
            // Rows of any other type yield null, which SetSelectedDataRow treats as no selection.
            if (!(selectedData is IBrowseEmployee))
            {
                return null;
            }

            return ReadEmployeeDtoFromBrowseObject((IBrowseEmployee)selectedData);
        }

        private object ReadEmployeeDtoFromBrowseObject(object selectedData)
        {
            // The null-conditional call gives null when no employee reader service is registered.
            return Services.Get<IDataBrowseEmployeeReader>()?.ReadEmployeeByBrowseEmployee(selectedData as IBrowseEmployee);
        }

        private ISmartPartInfo GetLayoutInfo()
        {
            WindowSmartPartInfo workspaceLayoutInfo = null;
            // The view may supply its own window settings; the defaults below apply only when it
            // supplies none.
            if (ToSmartPartControl(DataBrowseDialogView) is ISmartPartInfoProvider infoProvider)
            {
                workspaceLayoutInfo = infoProvider.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            }

            if (workspaceLayoutInfo == null)
            {
                workspaceLayoutInfo = new WindowSmartPartInfo()
                {
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Size = new Size(1024, 768)
                };
            }

            // Applied to both supplied and default layouts, so the dialog is always modal and its
            // title always reflects the filter context.
            workspaceLayoutInfo.Modal = true;
            ((SmartPartInfo)workspaceLayoutInfo).Title = GetTitlebarByContext();

            return workspaceLayoutInfo;
        }

        private void ReleaseSmartParts()
        {
            // The null check makes a second release do nothing; the view leaves the manager before
            // its reference is cleared.
            if (DataBrowseDialogView != null)
            {
                SmartPartManager.RemoveSmartPart(DataBrowseDialogView, this);
                DataBrowseDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            if (DataBrowsedDialogWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(DataBrowsedDialogWorkspace, this);
                DataBrowsedDialogWorkspace = null;
            }
        }
    }
}
