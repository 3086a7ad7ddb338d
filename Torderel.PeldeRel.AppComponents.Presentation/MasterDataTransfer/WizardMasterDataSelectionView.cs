/*
 * The selection page of the master-data transfer wizard: the user ticks clients, senders/recipients
 * and mail types (PFB), orders (all, changed since the last transfer or of one year) and case files
 * (all, changed since the last transfer or only the active ones). Only what the installation lets
 * the user select is enabled (the wizard work item's Selectable and TransferDateAvailable states).
 * The view hands each selection, its first one included, to the wizard work item.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardMasterDataSelectionView")]
    public class WizardMasterDataSelectionView : UserControl
    {
        /// <summary>
        /// Each State attribute in the constructor appends a name to this prefix. The result must
        /// match the key under which the wizard work item stores that state, or the view gets the
        /// wrong flag.
        /// </summary>
        private const string StateKeyPrefix = "Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.";

        private readonly IMasterDataTransferWizardWorkItem wizard;
        /// <summary>
        /// Without wrapping, the page scrolls when it is too small to show every control.
        /// </summary>
        private readonly FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        /// <summary>
        /// The order of the steps below matters. Every control is created before any handler can
        /// run. SelectionChanged guards against events raised earlier, since Selection reads all
        /// the controls.
        /// </summary>
        [InjectionConstructor]
        public WizardMasterDataSelectionView([ServiceDependency] IMasterDataTransferWizardWorkItem wizard,
                                             [State(StateKeyPrefix + "ClientsSelectable")] bool clientsSelectable,
                                             [State(StateKeyPrefix + "PfbSelectable")] bool pfbSelectable,
                                             [State(StateKeyPrefix + "OrdersSelectable")] bool ordersSelectable,
                                             [State(StateKeyPrefix + "CaseFilesSelectable")] bool caseFilesSelectable,
                                             [State(StateKeyPrefix + "IsOrderTransferDateAvailable")] bool orderTransferDateAvailable,
                                             [State(StateKeyPrefix + "IsCaseFileTransferDateAvailable")] bool caseFileTransferDateAvailable)
        {
            this.wizard = wizard;
            Clients = AddCheckBox("Clients", "Mandanten", clientsSelectable, 0);
            Pfb = AddCheckBox("Pfb", "Posteingangs- und Postausgangsbuch (Absender/Empfänger, Arten)", pfbSelectable, 0);
            Orders = AddCheckBox("Orders", "Aufträge", ordersSelectable, 0);
            // A separate panel per area makes its radio buttons a group of their own. WinForms
            // lets only one radio button per container be checked, so picking an order filter does
            // not uncheck the case-file filter.
            FlowLayoutPanel orderFilters = AddGroup();
            OrdersAll = AddRadioButton(orderFilters, "OrdersAll", "alle Aufträge", true);
            // The availability is kept in Tag. UpdateEnabled combines it with the area's check
            // box, so "changed since the last transfer" is only offered when a transfer date
            // exists.
            OrdersChanged = AddRadioButton(orderFilters, "OrdersChanged", "seit der letzten Übernahme geänderte Aufträge", orderTransferDateAvailable);
            OrdersOfYear = AddRadioButton(orderFilters, "OrdersOfYear", "Aufträge des Jahres", true);
            // Minimum and Maximum are assigned before Value in the initializer, so the current
            // year is already in range when Value is set. The range limits the year to four
            // digits.
            OrderYear = new NumericUpDown { Name = "OrderYear", Minimum = 1000, Maximum = 2999, Value = DateTime.Today.Year, Margin = new Padding(16, 0, 0, 6) };
            orderFilters.Controls.Add(OrderYear);
            CaseFiles = AddCheckBox("CaseFiles", "Akten", caseFilesSelectable, 0);
            FlowLayoutPanel caseFileFilters = AddGroup();
            CaseFilesAll = AddRadioButton(caseFileFilters, "CaseFilesAll", "alle Akten", true);
            CaseFilesChanged = AddRadioButton(caseFileFilters, "CaseFilesChanged", "seit der letzten Übernahme geänderte Akten", caseFileTransferDateAvailable);
            CaseFilesActive = AddRadioButton(caseFileFilters, "CaseFilesActive", "nur aktive Akten", true);
            // The radio handlers are already attached, so these two assignments already call the
            // wizard. Each area thus always has one filter checked.
            OrdersAll.Checked = true;
            CaseFilesAll.Checked = true;
            Controls.Add(layout);
            OrderYear.ValueChanged += (sender, e) => SelectionChanged();
            // The check boxes start unticked, so this disables every filter and the year field
            // until an area is ticked.
            UpdateEnabled();
            SelectionChanged();
        }

        public CheckBox Clients { get; }

        public CheckBox Pfb { get; }

        public CheckBox Orders { get; }

        public RadioButton OrdersAll { get; }

        public RadioButton OrdersChanged { get; }

        public RadioButton OrdersOfYear { get; }

        public NumericUpDown OrderYear { get; }

        public CheckBox CaseFiles { get; }

        public RadioButton CaseFilesAll { get; }

        public RadioButton CaseFilesChanged { get; }

        public RadioButton CaseFilesActive { get; }

        /// <summary>The selection as the view shows it.</summary>
        public DataTransferOptions Selection
        {
            get
            {
                var selection = new DataTransferOptions { Clients = Clients.Checked, Pfb = Pfb.Checked, Orders = Orders.Checked, CaseFiles = CaseFiles.Checked };
                selection.FilterOrders.NoFilter = OrdersAll.Checked;
                selection.FilterOrders.ChangesSinceLastTransfer = OrdersChanged.Checked;
                // The year is passed only when OrdersOfYear is checked. For example, OrdersOfYear
                // with 2023 gives FilterOrderYear 2023, and OrdersAll gives null. The filters are
                // filled even when their area is unticked, so a reader must check Orders or
                // CaseFiles first.
                selection.FilterOrders.FilterOrderYear = OrdersOfYear.Checked ? (int?)OrderYear.Value : null;
                selection.FilterCaseFiles.NoFilter = CaseFilesAll.Checked;
                selection.FilterCaseFiles.ChangesSinceLastTransfer = CaseFilesChanged.Checked;
                selection.FilterCaseFiles.OnlyActiveCaseFiles = CaseFilesActive.Checked;
                return selection;
            }
        }

        private CheckBox AddCheckBox(string name, string text, bool selectable, int indent)
        {
            var checkBox = new CheckBox { Name = name, Text = text, AutoSize = true, Enabled = selectable, Margin = new Padding(indent, 6, 0, 0) };
            // The enabled states are updated before the wizard hears of the change.
            checkBox.CheckedChanged += (sender, e) =>
            {
                UpdateEnabled();
                SelectionChanged();
            };
            layout.Controls.Add(checkBox);
            return checkBox;
        }

        /// <summary>The filters of one area, a choice of their own.</summary>
        private FlowLayoutPanel AddGroup()
        {
            var group = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Margin = new Padding(24, 0, 0, 0) };
            layout.Controls.Add(group);
            return group;
        }

        private RadioButton AddRadioButton(FlowLayoutPanel group, string name, string text, bool available)
        {
            // Tag holds a boxed bool, which UpdateEnabled unboxes. Anything else stored there
            // would make that cast throw.
            var radioButton = new RadioButton { Name = name, Text = text, AutoSize = true, Tag = available };
            radioButton.CheckedChanged += (sender, e) =>
            {
                // Switching buttons raises CheckedChanged on both the old and the new button. Only
                // the newly checked one reports, so the wizard hears once per switch.
                if (((RadioButton)sender).Checked)
                    SelectionChanged();
            };
            group.Controls.Add(radioButton);
            return radioButton;
        }

        private void UpdateEnabled()
        {
            // For example, with Orders ticked and no order transfer date, OrdersAll and
            // OrdersOfYear are enabled and OrdersChanged is not. Disabling a radio button does not
            // uncheck it.
            foreach (RadioButton radioButton in new[] { OrdersAll, OrdersChanged, OrdersOfYear })
                radioButton.Enabled = Orders.Checked && (bool)radioButton.Tag;
            // The year field follows the Orders box alone, not whether OrdersOfYear is checked.
            OrderYear.Enabled = Orders.Checked;
            foreach (RadioButton radioButton in new[] { CaseFilesAll, CaseFilesChanged, CaseFilesActive })
                radioButton.Enabled = CaseFiles.Checked && (bool)radioButton.Tag;
        }

        private void SelectionChanged()
        {
            // OrderYear and CaseFilesActive are the last controls of their groups to be created.
            // Until both exist, Selection could read a control that is still null.
            if (OrderYear == null || CaseFilesActive == null)
                return;
            // Each call builds a new DataTransferOptions from the controls, so the wizard always
            // gets the whole current selection.
            wizard.OnMasterDataSelectionChanged(Selection);
        }
    }
}
