/*
 * The report dialog of the microparts: the report list (the columns and rows of the model that the
 * report-list state handler holds), the remark and the hint how to resolve, with Save (the export
 * of the list to HTML and CSV, through the dialog work item) and Close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.ReportDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.Microparts
{
    [SmartPart("Microparts.ReportDialogView")]
    public class ReportDialogView : UserControl
    {
        private readonly WorkItem workItem;
        private readonly IDmsReportListStateHandler reportListStateHandler;
        /// <summary>
        /// The form this view was last shown in; OnVisibleChanged compares against it, so texts and
        /// list load once per host form and not on every visibility change within that form.
        /// </summary>
        private Form shownIn;

        [InjectionConstructor]
        public ReportDialogView([ServiceDependency] WorkItem workItem, [ServiceDependency] IDmsReportDialogWorkItem reportDialog,
                                [ServiceDependency] IDmsReportListStateHandler reportListStateHandler)
        {
            this.workItem = workItem;
            this.reportListStateHandler = reportListStateHandler;
            Remark = new Label { Name = "Remark", Dock = DockStyle.Top, Height = 40 };
            ReportList = new ListView { Name = "ReportList", View = View.Details, FullRowSelect = true, GridLines = true, Dock = DockStyle.Fill };
            ResolveHint = new Label { Name = "ResolveHint", Dock = DockStyle.Bottom, Height = 40 };
            Save = new Button { Name = "Save", Text = "Speichern", Width = 90 };
            Close = new Button { Name = "Close", Text = "Schließen", Width = 90 };
            // The click only hands off to the report dialog work item; the view itself writes no
            // file.
            Save.Click += (sender, e) => reportDialog.SaveReport(true);
            // When the view is not on a form, ParentForm is null and the click does nothing.
            Close.Click += (sender, e) => ParentForm?.Close();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { Close, Save });
            // Docking is laid out from the last control added to the first, so the buttons take
            // the bottom edge first, then ResolveHint above them and Remark at the top, and
            // ReportList, added first, fills what is left; changing this order changes the layout.
            Controls.Add(ReportList);
            Controls.Add(Remark);
            Controls.Add(ResolveHint);
            Controls.Add(buttons);
            Size = new System.Drawing.Size(600, 400);
        }

        public Label Remark { get; }

        public ListView ReportList { get; }

        public Label ResolveHint { get; }

        public Button Save { get; }

        public new Button Close { get; }

        /// <summary>
        /// Either state entry changing refreshes both labels.
        /// </summary>
        [StateChanged("Microparts.State.RemarkText")]
        [StateChanged("Microparts.State.ResolveHint")]
        public void OnTextsChanged(object sender, StateChangedEventArgs e)
        {
            ShowTexts();
        }

        /// <summary>Each time the dialog opens, the view shows the list that the model holds then.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Skips when the view is hidden, not yet on a form, or already loaded in this same
            // form.
            if (!Visible || ParentForm == null || ParentForm == shownIn)
                return;
            shownIn = ParentForm;
            // Escape on the host form acts as the Close button.
            shownIn.CancelButton = Close;
            ShowTexts();
            ShowList();
        }

        private void ShowTexts()
        {
            // A missing or non-string state value shows as an empty label.
            Remark.Text = workItem.State["Microparts.State.RemarkText"] as string ?? string.Empty;
            ResolveHint.Text = workItem.State["Microparts.State.ResolveHint"] as string ?? string.Empty;
        }

        private void ShowList()
        {
            // BeginUpdate and EndUpdate hold back repainting while the list is rebuilt.
            ReportList.BeginUpdate();
            // The list is rebuilt from scratch each time, so nothing from an earlier showing is
            // left.
            ReportList.Columns.Clear();
            ReportList.Items.Clear();
            IDmsReportListModel model = reportListStateHandler.ReportListModel;
            // With no model the list stays empty, without columns.
            if (model != null)
            {
                // Columns follow Position, not the order of ColumnHeaders; for positions 2, 0, 1
                // the columns come out as 0, 1, 2.
                var headers = model.ColumnHeaders.OrderBy(header => header.Position).ToList();
                foreach (ReportListColumnHeader header in headers)
                    ReportList.Columns.Add(header.Title ?? string.Empty, 150);
                foreach (ReportListColumnValue[] row in model.ColumnValues)
                {
                    // Cells are matched by Position, not by array index: for headers 0, 1, 2 and a
                    // row holding values at positions 1 and 0 only, the cells are value 0, value 1
                    // and an empty string; null entries are skipped, the first value of a
                    // duplicated position wins and values with no header are dropped.
                    string[] cells = headers.Select(header => Convert.ToString(row.FirstOrDefault(value => value != null && value.Position == header.Position)?.Value))
                                            .ToArray();
                    ReportList.Items.Add(new ListViewItem(cells));
                }
            }
            ReportList.EndUpdate();
        }
    }
}
