/*
 * The picker dialog of the microparts: a search text, the rows found (the browse objects that the
 * picker work item keeps in its GridDataBinding state, one column for each property of their
 * browse interface) and its message (too many or no hits). Search, and the dialog's first opening,
 * ask the work item for the rows of the filter; OK (or a double click) hands the chosen row to the
 * work item and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.Microparts
{
    [SmartPart("Microparts.DataBrowseDialogView")]
    public class DataBrowseDialogView : UserControl
    {
        /// <summary>
        /// Read only for the starting filter; rows and messages arrive through the StateChanged
        /// handlers.
        /// </summary>
        private readonly WorkItem workItem;
        private readonly IDataBrowseWorkitem dataBrowse;
        /// <summary>
        /// The form the view was last set up in. Comparing against it makes the setup run once per
        /// hosting form, not on every show and hide.
        /// </summary>
        private Form shownIn;

        [InjectionConstructor]
        public DataBrowseDialogView([ServiceDependency] WorkItem workItem, [ServiceDependency] IDataBrowseWorkitem dataBrowse)
        {
            this.workItem = workItem;
            this.dataBrowse = dataBrowse;
            Filter = new TextBox { Name = "Filter", Width = 300 };
            Search = new Button { Name = "Search", Text = "Suchen" };
            Rows = new ListView { Name = "Rows", View = View.Details, FullRowSelect = true, MultiSelect = false, GridLines = true, Dock = DockStyle.Fill };
            Message = new Label { Name = "Message", Dock = DockStyle.Bottom, Height = 24 };
            Ok = new Button { Name = "Ok", Text = "OK" };
            Cancel = new Button { Name = "Cancel", Text = "Abbrechen" };
            // Search does not fill the list itself; rows appear only when the GridDataBinding
            // state changes and OnRowsChanged runs.
            Search.Click += (sender, e) => dataBrowse.RefreshData(Filter.Text);
            Rows.DoubleClick += (sender, e) => Choose();
            Ok.Click += (sender, e) => Choose();
            // Cancel hands nothing to dataBrowse, so no row is chosen.
            Cancel.Click += (sender, e) => ParentForm?.Close();
            var searchBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            searchBar.Controls.AddRange(new Control[] { new Label { Text = "Suche:", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, Filter, Search });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { Cancel, Ok });
            // Rows is added first, so it is docked last and fills the space left by the search
            // bar, the message and the buttons.
            Controls.Add(Rows);
            Controls.Add(searchBar);
            Controls.Add(Message);
            Controls.Add(buttons);
        }

        public TextBox Filter { get; }

        public Button Search { get; }

        public ListView Rows { get; }

        public Label Message { get; }

        public Button Ok { get; }

        public Button Cancel { get; }

        [StateChanged("Microparts.DataBrowsing.GridDataBinding")]
        public void OnRowsChanged(object sender, StateChangedEventArgs e)
        {
            // Any value that is not an IEnumerable<object>, null included, shows an empty list
            // with no columns. A sequence of value types such as List<int> does not match this
            // cast either.
            ShowRows(e.NewValue as IEnumerable<object>);
        }

        [StateChanged("Microparts.DataBrowsing.DataCount")]
        public void OnMessageChanged(object sender, StateChangedEventArgs e)
        {
            // Any value that is not a string clears the message.
            Message.Text = e.NewValue as string ?? string.Empty;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || ParentForm == null || ParentForm == shownIn)
                return;
            shownIn = ParentForm;
            // AcceptButton is Search, not OK, so Enter in the filter box starts a new search;
            // choosing takes OK or a double click.
            shownIn.AcceptButton = Search;
            shownIn.CancelButton = Cancel;
            // The Filter state is read only here; later searches use whatever text is typed.
            Filter.Text = workItem.State["Microparts.DataBrowsing.Filter"] as string ?? string.Empty;
            dataBrowse.RefreshData(Filter.Text);
        }

        private void ShowRows(IEnumerable<object> rows)
        {
            // Materialized once so the rows are enumerated a single time and list[0] can be
            // indexed.
            List<object> list = rows?.ToList() ?? new List<object>();
            // The columns come from the first row's runtime type alone, and every row is read with
            // these same properties.
            PropertyInfo[] columns = list.Count == 0 ? new PropertyInfo[0] : BrowseProperties(list[0].GetType());
            Rows.BeginUpdate();
            Rows.Items.Clear();
            // The columns are cleared as well as the items, because a new result may have a
            // different type and so different columns.
            Rows.Columns.Clear();
            foreach (PropertyInfo column in columns)
                Rows.Columns.Add(column.Name, 150);
            foreach (object row in list)
                Rows.Items.Add(new ListViewItem(columns.Select(column => Convert.ToString(column.GetValue(row, null))).ToArray()) { Tag = row });
            if (Rows.Items.Count > 0)
                Rows.Items[0].Selected = true;
            Rows.EndUpdate();
        }

        /// <summary>The properties of the row's browse interface (IBrowse...), else of its class.</summary>
        private static PropertyInfo[] BrowseProperties(Type rowType)
        {
            // The first interface, in GetInterfaces order, whose name starts with IBrowse wins.
            // GetProperties on an interface returns only the properties that interface declares
            // itself, not those of its base interfaces.
            Type browse = rowType.GetInterfaces().FirstOrDefault(type => type.Name.StartsWith("IBrowse", StringComparison.Ordinal));
            // Indexers are dropped because ShowRows calls GetValue with no index arguments.
            return (browse ?? rowType).GetProperties().Where(property => property.GetIndexParameters().Length == 0).ToArray();
        }

        private void Choose()
        {
            // With nothing selected, OK and a double click do nothing and the dialog stays open.
            if (Rows.SelectedItems.Count == 0)
                return;
            dataBrowse.SetSelectedDataRow(Rows.SelectedItems[0].Tag);
            ParentForm?.Close();
        }
    }
}
