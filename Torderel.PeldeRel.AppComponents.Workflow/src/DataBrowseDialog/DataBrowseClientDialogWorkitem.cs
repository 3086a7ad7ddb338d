/*
 * Shows a modal window for picking a client. The caller's context is stored, the filter, message
 * and result list are published in the work item State, and the dialog view is shown in this work
 * item's own workspace. RefreshData asks the client reader for a count before reading rows. A
 * search over the threshold, or with no hits, therefore yields an empty list plus a message.
 * SetSelectedDataRow turns the picked row into a client object through the same reader and stores
 * it in the context. The workspace and the view are created in the Initialize overrides and
 * released on terminating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel.Application;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.ClientDataBrowseWorkitem")]
    public class DataBrowseClientDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
    {
        /// <summary>
        /// Backing field for BrowseList; its setter keeps the GridDataBinding State entry in step
        /// with it.
        /// </summary>
        private IList<object> _clientList;
        private string _tooManyRecordsFound;

        /// <summary>
        /// Created in InitializeSmartParts and InitializeWorkspaces and used by
        /// ShowDataBrowseDialog, so those overrides must run before the dialog is shown.
        /// </summary>
        private ISmartPart DataBrowseDialogView { get; set; }

        private IWorkspace DataBrowsedDialogWorkspace { get; set; }

        /// <summary>
        /// Supplies the CountThreshold for every refresh and receives the chosen result.
        /// RefreshData and SetSelectedDataRow dereference it, so ShowDataBrowseDialog must set it
        /// first.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo { get; set; }

        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Stored before anything else so that later RefreshData and SetSelectedDataRow
                // calls can use it.
                ContextInfo = contextInfo;

                ISmartPartInfo info = GetLayoutInfo();

                // Writes the current message, filter and list into State before the view is shown.
                SetStateByContext();

                DataBrowsedDialogWorkspace.Show(ToSmartPartControl(DataBrowseDialogView), info);
            }
            catch (Exception ex)
            {
                // Errors are recorded and rethrown, so callers still see the failure.
                DmsRecorder.RecordError(DataBrowseModule.ShowDataBrowseDialog, ex);
                throw;
            }
        }

        private string GetTitlebarByContext()
        {
            return "Mandant auswählen";
        }

        private void SetStateByContext()
        {
            State["Microparts.DataBrowsing.DataCount"] = TooManyRecordsFoundText;
            State["Microparts.DataBrowsing.Filter"] = Filter;
            State["Microparts.DataBrowsing.GridDataBinding"] = BrowseList;
        }

        public string Filter { get; set; }

        public string TitleBar { get; set; }

        public string TooManyRecordsFoundText
        {
            get => _tooManyRecordsFound;
            set
            {
                _tooManyRecordsFound = value;
                // The setter mirrors each message into State, so UpdateDataCountMessage only needs
                // to assign this property.
                State["Microparts.DataBrowsing.DataCount"] = _tooManyRecordsFound;
            }
        }

        public IList<object> BrowseList
        {
            get => _clientList;
            // Only RefreshClientData assigns the list, and each assignment replaces the
            // GridDataBinding State entry.
            private set
            {
                _clientList = value;
                State["Microparts.DataBrowsing.GridDataBinding"] = _clientList;
            }
        }

        public void RefreshData(string filter)
        {
            RefreshClientData(filter);
        }

        public void SetSelectedDataRow(object selectedData)
        {
            using (var rs = DmsRecorder.RecordScope(Reasons.IntraComponent, DataBrowseModule.SetSelectedDataRow,
                scopeMessage: "Setting Client Data to ContextInfo."))
            {
                try
                {
                    // A null selection, or one that cannot be turned into a client, leaves
                    // ContextInfo unchanged, so any earlier result stays in place.
                    if (selectedData == null)
                    {
                        rs.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }

                    rs.RecordInformation("Reading client DTO by GridSelection.");
                    var dataTransferObject = GetDtoFromSelectedData(selectedData);

                    if (dataTransferObject == null)
                    {
                        rs.RecordInformation("NO Client DTO FOUND! Returning.");
                        return;
                    }

                    rs.RecordInformation($"Setting DTO of type {dataTransferObject.GetType()} at ContextInfo-Object.");
                    // ResultDtoType holds the runtime type of the client object the reader
                    // returned.
                    ContextInfo.ResultDto = dataTransferObject;
                    ContextInfo.ResultDtoType = dataTransferObject.GetType();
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
            // The dialog gets its own single-document workspace, registered to this work item,
            // before the base initialization runs.
            DataBrowsedDialogWorkspace = WorkspaceManager.AddNewWorkspace("Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace",
                "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);

            base.InitializeWorkspaces();
        }

        protected override void InitializeSmartParts()
        {
            DataBrowseDialogView = SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView",
                "Microparts.DataBrowseDialogView", this);

            base.InitializeSmartParts();
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            // Now call the base event which will terminate the 
            // work item if our shutdown wasn't cancelled.
            ReleaseSmartParts();
            // Each release checks for null and then clears its reference, so a second termination
            // removes nothing.
            ReleaseWorkspaces();
            base.OnTerminating(args);
        }

        private void RefreshClientData(string filter)
        {
            using (var rs =
                DmsRecorder.RecordScope(Reasons.IntraComponent, DataBrowseModule.RefreshData,
                    scopeMessage: "Refreshing client data"))
            {
                try
                {
                    // With no reader service, clientList stays an empty list and the grid is bound
                    // to it with no change to the message.
                    IDataBrowseClientReader reader = Services.Get<IDataBrowseClientReader>();

                    IList<IBrowseClient> clientList = new List<IBrowseClient>();

                    if (reader != null)
                    {
                        rs.RecordInformation("ClientReader created - getting count");


                        var dataCount = reader.GetClientCount(filter);

                        // Worked example with CountThreshold 100: a count of 40 reads the rows,
                        // and 100 still reads them. A count of 150 sets the too-many message and
                        // binds an empty list. A count of 0 or less passes -1 and sets the
                        // no-results message.
                        if (dataCount > 0 && dataCount <= ContextInfo.CountThreshold)
                        {
                            rs.RecordInformation($"client count > 0 and < {dataCount} - updating grid");
                            UpdateDataCountMessage(dataCount);
                            clientList = reader.ReadBrowseClients(filter);
                        }
                        else if (dataCount > ContextInfo.CountThreshold)
                        {
                            // Too many items
                            UpdateDataCountMessage(dataCount);
                            clientList = reader.GetEmptyList();
                            rs.RecordInformation(
                                $"Client count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        else
                        {
                            // nothing found at all
                            UpdateDataCountMessage(-1);
                            clientList = reader.GetEmptyList();
                        }
                    }

                    // Copies the clients into a list of objects, which replaces what the
                    // GridDataBinding entry holds.
                    BrowseList = clientList.ToList<object>();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataBrowseModule.RefreshData, ex);
                    throw;
                }
            }
        }

        private void UpdateDataCountMessage(int clientCount)
        {
            // -1 means nothing was found, and because that check comes second, its text wins even
            // if -1 also exceeds the threshold. Any other count at or below the threshold leaves
            // message null, which clears the State entry.
            string message = null;

            if (clientCount > ContextInfo.CountThreshold)
            {
                message = "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            if (clientCount == -1)
            {
                message = "Die Suche hat keine Ergebnisse geliefert.";
            }

            TooManyRecordsFoundText = message;
        }

        private object GetDtoFromSelectedData(object selectedData)
        {
            // Rows that are not IBrowseClient yield null, which SetSelectedDataRow treats as no
            // selection.
            if (!(selectedData is IBrowseClient browseClient))
            {
                return null;
            }

            return ReadClientDtoFromBrowseObject(browseClient);
        }

        private object ReadClientDtoFromBrowseObject(object selectedData)
        {
            var reader = Services.Get<IDataBrowseClientReader>();
            // Returns null when the reader service is missing; otherwise the reader resolves the
            // client object for the browse row.
            return reader?.ReadClientByBrowseClient(selectedData as IBrowseClient);
        }

        private ISmartPartInfo GetLayoutInfo()
        {
            // Prefers window settings that the view supplies through ISmartPartInfoProvider.
            // Otherwise it falls back to a fixed 1024 by 768 window without minimize or maximize
            // buttons.
            WindowSmartPartInfo smartPartInfo =
                (ToSmartPartControl(DataBrowseDialogView) as ISmartPartInfoProvider)?.GetSmartPartInfo(
                    typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            if (smartPartInfo == null)
            {
                smartPartInfo = new WindowSmartPartInfo()
                {
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Size = new Size(1024, 768),
                };
            }

            // Modal and the title are set in both cases, overriding anything the view supplied.
            smartPartInfo.Modal = true;
            smartPartInfo.Title = GetTitlebarByContext();
            return smartPartInfo;
        }

        private void ReleaseSmartParts()
        {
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
