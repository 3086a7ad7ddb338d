/*
 * The multi-index dialog of the microparts: the index fields of the archive (the work item's
 * DialogData state) and the values to set on every document. The user picks a field, types its
 * value (or chooses it from the field's list of values, or from its tree with "..."), and Add
 * checks the value (of a field validated on leave) and hands the field's group of values to the
 * state handler; Remove takes a value out (the work item asks first). Index runs the
 * multi-indexing on the values; Cancel stops a running one, else closes the dialog. The work item's
 * states close or reset the dialog and report the progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.Microparts
{
    [SmartPart("Microparts.MultiIndexDialogView")]
    public class MultiIndexDialogView : UserControl
    {
        private readonly WorkItem workItem;
        private readonly IDmsMultiIndexDialogWorkItem dialog;
        private readonly IDmsMultiIndexStateHandler stateHandler;
        /// <summary>
        /// The editing info last received for the selected field; BrowseValue reads its
        /// HierarchyOfValues.
        /// </summary>
        private MultiIndexFieldEditingInfo editingInfo;
        private Form shownIn;

        [InjectionConstructor]
        public MultiIndexDialogView([ServiceDependency] WorkItem workItem, [ServiceDependency] IDmsMultiIndexDialogWorkItem dialog,
                                    [ServiceDependency] IDmsMultiIndexStateHandler stateHandler)
        {
            this.workItem = workItem;
            this.dialog = dialog;
            this.stateHandler = stateHandler;
            // DisplayMember makes the list show each field's DisplayName.
            Fields = new ListBox { Name = "Fields", Dock = DockStyle.Left, Width = 220, DisplayMember = nameof(MultiIndexField.DisplayName) };
            // DropDown style allows free typing as well as picking a list entry; Add sends
            // Value.Text in both cases.
            Value = new ComboBox { Name = "Value", Width = 280, DropDownStyle = ComboBoxStyle.DropDown };
            Browse = new Button { Name = "Browse", Text = "...", Width = 30, Enabled = false };
            Add = new Button { Name = "Add", Text = "Hinzufügen" };
            Values = new ListView { Name = "Values", View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            Values.Columns.Add("Feld", 200);
            Values.Columns.Add("Wert", 300);
            Remove = new Button { Name = "Remove", Text = "Entfernen" };
            Progress = new ProgressBar { Name = "Progress", Dock = DockStyle.Bottom, Height = 16 };
            Index = new Button { Name = "Index", Text = "Indizieren" };
            Cancel = new Button { Name = "Cancel", Text = "Abbrechen" };
            Fields.SelectedIndexChanged += (sender, e) => FieldSelected();
            Browse.Click += (sender, e) => BrowseValue();
            // With no field selected, AddValue receives null and returns at once. ValueObject is
            // the DataRow of the chosen list entry, or null when the text was typed.
            Add.Click += (sender, e) => AddValue(CurrentField == null ? null : new MultiIndexValueField(CurrentField) { Value = Value.Text, ValueObject = SelectedListValue() });
            Remove.Click += (sender, e) => RemoveValue();
            // The whole set of value fields from every group is handed over, Hidden ones included,
            // although ShowValues does not list them.
            Index.Click += (sender, e) => dialog.ExecuteMultiIndexing(ValueFields().ToList());
            Cancel.Click += (sender, e) =>
            {
                // The same button stops a running indexing and only closes the dialog when nothing
                // is running.
                if (dialog.IsMultiIndexingRunning())
                    dialog.CancelMultiIndexing();
                else
                    ParentForm?.Close();
            };
            var editor = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            editor.Controls.AddRange(new Control[] { Value, Browse, Add, Remove });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { Cancel, Index });
            var right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(Values);
            right.Controls.Add(editor);
            // Docking runs from the last added control backwards: the buttons take the bottom
            // edge, Progress sits above them, Fields takes the left side, and right fills the
            // rest.
            Controls.Add(right);
            Controls.Add(Fields);
            Controls.Add(Progress);
            Controls.Add(buttons);
            Size = new System.Drawing.Size(800, 500);
        }

        public ListBox Fields { get; }

        public ComboBox Value { get; }

        public Button Browse { get; }

        public Button Add { get; }

        public ListView Values { get; }

        public Button Remove { get; }

        public ProgressBar Progress { get; }

        public Button Index { get; }

        public Button Cancel { get; }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        private MultiIndexField CurrentField => Fields.SelectedItem as MultiIndexField;

        [StateChanged("Microparts.EditingInfo")]
        public void OnEditingInfoChanged(object sender, StateChangedEventArgs e)
        {
            editingInfo = e.NewValue as MultiIndexFieldEditingInfo;
            // The old entries are cleared first, so a field without a list shows none of the
            // previous field's values.
            Value.Items.Clear();
            // The list is used only when ListSet is true and the DataSet holds at least one table,
            // and only the first table is read.
            DataTable list = editingInfo != null && editingInfo.ListSet && editingInfo.ListOfValues.Tables.Count > 0 ? editingInfo.ListOfValues.Tables[0] : null;
            if (list != null)
            {
                // The display column falls back to the first column when DisplayMember is empty or
                // not a column of the table. For example, DisplayMember "Name" on a table with the
                // columns "Id" and "Text" shows the Id values.
                string member = string.IsNullOrEmpty(editingInfo.DisplayMember) || !list.Columns.Contains(editingInfo.DisplayMember) ? list.Columns[0].ColumnName : editingInfo.DisplayMember;
                foreach (DataRow row in list.Rows)
                    Value.Items.Add(new ListValue(Convert.ToString(row[member]), row));
            }
            // The "..." button is enabled only when the editing info carries a hierarchy.
            Browse.Enabled = editingInfo != null && editingInfo.HierarchySet;
        }

        [StateChanged("Microparts.RequestCloseDialog")]
        public void OnRequestCloseDialog(object sender, StateChangedEventArgs e)
        {
            // Only a boxed true matches; null, false or a value of another type leaves the dialog
            // open.
            if (true.Equals(e.NewValue))
                ParentForm?.Close();
        }

        [StateChanged("Microparts.RequestResetDialog")]
        public void OnRequestResetDialog(object sender, StateChangedEventArgs e)
        {
            // A reset only zeroes the progress bar; the fields and values stay as they are.
            if (true.Equals(e.NewValue))
                Progress.Value = 0;
        }

        [StateChanged("Microparts.ProgressChanged")]
        public void OnProgressChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue is int percent)
                Progress.Value = Math.Max(0, Math.Min(100, percent));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || ParentForm == null || ParentForm == shownIn)
                return;
            shownIn = ParentForm;
            // No AcceptButton is set, so Enter neither adds nor indexes.
            shownIn.CancelButton = Cancel;
            Fields.Items.Clear();
            // Elements that are not MultiIndexField are skipped, and a missing or non-enumerable
            // DialogData state gives an empty field list.
            foreach (MultiIndexField field in (workItem.State["Microparts.State.DialogData"] as IEnumerable)?.OfType<MultiIndexField>() ?? Enumerable.Empty<MultiIndexField>())
                Fields.Items.Add(field);
            // Lists the value fields the state handler already holds when the dialog opens.
            ShowValues();
        }

        private void FieldSelected()
        {
            // The text is cleared before the request, so a value typed for the previous field is
            // not added to the new one.
            Value.Text = string.Empty;
            if (CurrentField != null)
                dialog.RequestInitialEditingInfo(CurrentField);
        }

        private void BrowseValue()
        {
            MultiIndexField field = CurrentField;
            if (field == null || editingInfo == null)
                return;
            MultiIndexHierarchicalDataItem item = dialog.RequestHierarchicalDataItemForField(field, editingInfo.HierarchyOfValues);
            // An empty item ends the browse with nothing added.
            if (MultiIndexHierarchicalDataItem.IsEmptyDataItem(item))
                return;
            // The work item may name another field for the chosen item; when it returns null, the
            // selected field is used.
            MultiIndexField itemField = dialog.RequestFieldForHierarchicalDataItem(field, item) ?? field;
            AddValue(new MultiIndexValueField(itemField) { Value = item.Name, HierarchicalDataObject = item });
        }

        private object SelectedListValue()
        {
            return (Value.SelectedItem as ListValue)?.Row;
        }

        private void AddValue(MultiIndexValueField valueField)
        {
            // Only fields with ValidateOnLeave are checked, against GetCurrentValue. A failed
            // check returns without a message from this view.
            if (valueField == null || valueField.ValidateOnLeave && !dialog.ValidateFieldValueForField(valueField, valueField.GetCurrentValue()))
                return;
            // Taken from the combo box's selected list entry when the value is added; it is null
            // when no entry is selected.
            valueField.DataObject = SelectedListValue() as DataRow;
            MultiIndexValueFieldGroup group = dialog.RequestFieldGroupForField(valueField);
            // A null group stops the add. Otherwise the whole group goes to the state handler, and
            // the list is rebuilt from it.
            if (group == null)
                return;
            stateHandler.AddMultiIndexValueFieldGroup(group);
            ShowValues();
            // Selecting the field with the same PhysicalName raises SelectedIndexChanged, so
            // FieldSelected clears the text and requests that field's editing info.
            if (group.MustEditNext != null)
                Fields.SelectedItem = Fields.Items.OfType<MultiIndexField>().FirstOrDefault(field => field.PhysicalName == group.MustEditNext.PhysicalName);
        }

        private void RemoveValue()
        {
            var valueField = Values.SelectedItems.Count > 0 ? Values.SelectedItems[0].Tag as MultiIndexValueField : null;
            // Only the first selected row is considered. When RemoveValueField returns false, the
            // list stays as it is.
            if (valueField != null && dialog.RemoveValueField(valueField))
                ShowValues();
        }

        private IEnumerable<MultiIndexValueField> ValueFields()
        {
            // A null group collection or a null ValueFields counts as empty. The order is group by
            // group, then field by field within each group.
            return (stateHandler.ValueFieldGroups ?? new MultiIndexValueFieldGroup[0]).SelectMany(group => group.ValueFields ?? new MultiIndexValueField[0]);
        }

        private void ShowValues()
        {
            Values.Items.Clear();
            // Hidden fields stay in their groups but are not listed, so they cannot be selected
            // for Remove.
            foreach (MultiIndexValueField valueField in ValueFields().Where(field => !field.Hidden))
                Values.Items.Add(new ListViewItem(new[] { valueField.DisplayName, valueField.GetCurrentValue() }) { Tag = valueField });
            // Index stays disabled when no visible value exists, even if hidden values are
            // present.
            Index.Enabled = Values.Items.Count > 0;
        }

        /// <summary>
        /// ListValue pairs a display text with its DataRow. ToString supplies the text the combo
        /// box shows, since the combo box has no DisplayMember.
        /// </summary>
        private sealed class ListValue
        {
            public ListValue(string text, DataRow row)
            {
                Text = text;
                Row = row;
            }

            public string Text { get; }

            public DataRow Row { get; }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
