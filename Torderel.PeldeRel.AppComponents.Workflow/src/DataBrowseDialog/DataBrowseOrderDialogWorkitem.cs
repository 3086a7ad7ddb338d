/*
 * Shows a modal dialog in which the user picks an order, optionally limited to one client.
 * ShowDataBrowseDialog keeps the caller's context, derives the layout and title from it, writes
 * the notice, filter and rows into State, and shows the view in the SDI workspace. RefreshData
 * counts matching orders through the order reader and loads them only when the count is between 1
 * and CountThreshold; otherwise it sets a notice and clears the grid. SetSelectedDataRow turns a
 * chosen row into a full order DTO stored in the context. The workspace and view live from the
 * initialization overrides until OnTerminating.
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
    [WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.OrderBrowseWorkitem")]
    public class DataBrowseOrderDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
    {
        /// <summary>
        /// Added in InitializeSmartParts and removed, then nulled, in ReleaseSmartParts.
        /// </summary>
        private ISmartPart DataBrowseDialogView { get; set; }
        private IWorkspace DataBrowsedDialogWorkspace { get; set; }
        /// <summary>
        /// Assigned in ShowDataBrowseDialog and read by refresh, selection and title code for
        /// FilterDto, FilterDtoType and CountThreshold.
        /// </summary>
        private BrowseDialogContextInfo ContextInfo { get; set; }
        private IList<object> _orderList;
        /// <summary>
        /// Current notice text: too many hits, no hits, or null when neither applies.
        /// </summary>
        private string _tooManyRecordsFound;

        public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
        {
            try
            {
                // Stored before GetLayoutInfo, which needs the filter to build the title.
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
            string browseDialogTitle = "Auftrag auswählen";
            // A client filter is recognised by declared type or by the object itself. With
            // FilterDto null but FilterDtoType set to IClient, the number is null and the suffix
            // reads "Mandant " alone; client 7 gives "Auftrag auswählen - Aktiver Filter: Mandant
            // 7".
            if (ContextInfo.FilterDtoType == typeof(IClient) || ContextInfo.FilterDto is IClient)
            {
                var clientNo = (ContextInfo.FilterDto as IClient)?.Number;
                browseDialogTitle += " - Aktiver Filter: Mandant " + clientNo;
            }

            return browseDialogTitle;
        }

        private void SetStateBContext()
        {
            // Publishes the values held so far under the keys the TooManyRecordsFoundText and
            // BrowseList setters also use.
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
                // Writing State here keeps the view's notice in step with every assignment.
                State["Microparts.DataBrowsing.DataCount"] = _tooManyRecordsFound;
            }
        }

        public IList<object> BrowseList
        {
            get
            {
                return _orderList;
            }
            private set
            {
                _orderList = value;
                State["Microparts.DataBrowsing.GridDataBinding"] = _orderList;
            }
        }

        public void RefreshData(string filter)
        {
            RefreshOrderData(filter);
        }

        public void SetSelectedDataRow(object selectedData)
        {
            using (var rec = DmsRecorder.RecordScope(Reasons.Trace, DataBrowseModule.SetSelectedDataRow, "Setting order data to ContextInfo."))
            {
                try
                {
                    // Nothing is written to the context for a null row, so a previous result
                    // stays.
                    if (selectedData == null)
                    {
                        rec.RecordInformation("SELECTEDDATA is <NULL> - returning.");
                        return;
                    }

                    rec.RecordInformation("Reading order DTO by GridSelection.");
                    var dto = GetDtoFromSelectedData(selectedData);

                    // Null when the row is not an IBrowseOrder, no order reader is registered, or
                    // the reader found no order.
                    if (dto == null)
                    {
                        rec.RecordInformation("NO Order DTO FOUND! Returning.");
                        return;
                    }

                    rec.RecordInformation($"Setting DTO of type {dto.GetType()} at ContextInfo-Object.");
                    ContextInfo.ResultDto = dto;
                    // Records the concrete runtime type alongside the DTO.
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
            // View first, then workspace, before the base termination runs.
            ReleaseSmartParts();
            ReleaseWorkspaces();
            base.OnTerminating(args);
        }

        private void RefreshOrderData(string filter)
        {
            using (var rec = DmsRecorder.RecordScope(Reasons.Trace, DataBrowseModule.RefreshData, "Refreshing order data"))
            {
                try
                {
                    var reader = Services.Get<IDataBrowseOrderReader>();
                    IList<IBrowseOrder> orders = new List<IBrowseOrder>();

                    // If no order reader is registered, the grid is bound to the empty list above
                    // and the notice stays as it was.
                    if (reader != null)
                    {
                        rec.RecordInformation("OrderReader created - getting count");
                        // The count decides the branch before any rows are read. With a threshold
                        // of 200: 50 loads rows, 350 gives the too-many notice and an empty grid,
                        // 0 gives the no-results notice.
                        int orderCount = reader.GetOrderCount(filter, ContextInfo.FilterDto);

                        if (orderCount > 0 && orderCount <= ContextInfo.CountThreshold)
                        {
                            rec.RecordInformation($"order count > 0 and < {orderCount} - updating grid");
                            UpdateDataCountMessage(orderCount);
                            // Without a filter DTO the reader is called with the filter text only.
                            if (ContextInfo.FilterDto != null)
                            {
                                orders = reader.ReadBrowseOrders(filter, ContextInfo.FilterDto);
                            }
                            else
                            {
                                orders = reader.ReadBrowseOrders(filter);
                            }
                        }
                        else if (orderCount > ContextInfo.CountThreshold)
                        {
                            UpdateDataCountMessage(orderCount);
                            orders = reader.GetEmptyList();
                            rec.RecordInformation($"Order count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
                        }
                        else
                        {
                            // -1 marks no hits for UpdateDataCountMessage; counts of 0 or below
                            // all arrive here.
                            UpdateDataCountMessage(-1);
                            orders = reader.GetEmptyList();
                        }
                    }

                    // A fresh list assigned through the private setter, so State's grid binding is
                    // replaced.
                    BrowseList = orders.Cast<object>().ToList();
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataBrowseModule.RefreshData, ex);
                    throw;
                }
            }
        }

        private void UpdateDataCountMessage(int orderCount)
        {
            string msg = null;

            // Counts above the threshold, like 350 against 200, select the too-many text; counts
            // matching neither test leave msg null, which clears the notice.
            if (orderCount > ContextInfo.CountThreshold)
            {
                // Too many hits
                msg = "Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
            }

            // Evaluated second, so -1 yields the no-results text even if CountThreshold is below
            // -1.
            if (orderCount == -1)
            {
                // no hits
                msg = "Die Suche hat keine Ergebnisse geliefert.";
            }

            TooManyRecordsFoundText = msg;
        }

        private object GetDtoFromSelectedData(object selectedData)
        {
            // Any row that is not an IBrowseOrder gives null, and no result is stored.
            if (!(selectedData is IBrowseOrder))
            {
                return null;
            }

            return ReadOrderDtoFromBrowseObject((IBrowseOrder)selectedData);
        }

        private object ReadOrderDtoFromBrowseObject(object selectedData)
        {
            // Gives null when the order reader service is not registered.
            return Services.Get<IDataBrowseOrderReader>()?.ReadOrderByBrowseOrder(selectedData as IBrowseOrder);
        }

        private ISmartPartInfo GetLayoutInfo()
        {
            WindowSmartPartInfo workspaceLayoutInfo = null;
            // Window settings from the view take precedence; the defaults below are used only when
            // it returns none.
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

            // Forced on every layout, so the dialog is modal and titled from the context even when
            // the view supplied settings.
            workspaceLayoutInfo.Modal = true;
            ((SmartPartInfo)workspaceLayoutInfo).Title = GetTitlebarByContext();

            return workspaceLayoutInfo;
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
            // Guarded so repeated release calls do nothing; the workspace is removed from the
            // manager before the reference is dropped.
            if (DataBrowsedDialogWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(DataBrowsedDialogWorkspace, this);
                DataBrowsedDialogWorkspace = null;
            }
        }
    }
}
