/*
 * Stand-in for the host control library's grid (Torderel.Framework.Windows.Controls.ExtendedGrid)
 * on a read-only DataGridView with whole-row selection. Band 0 are the rows of the data source
 * (its columns come from the row type); the rows of a list property of the row type form band 1,
 * whose columns keep their settings but which the stand-in does not show. Assigning the data
 * source again, even the same list, shows its rows anew and raises DataSourceChanged once; no row
 * is selected then. A selection change raises SelectionChanging and then SelectionChanged with the
 * selected rows, a
 * double click on a row DoubleClickSelectedRow. Sorting sorts the data source when it can. A right
 * click selects the row under the mouse and opens the context menu that the command bar template
 * BodyContextMenuKey describes (the owner work item's command bar host, when none is set); its
 * items run their actions through the owner's action manager. Print, search, summaries and layouts
 * of the host grid are not rebuilt: their settings are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedGrid : DataGridView
    {
        private readonly Dictionary<int, List<GridColumn>> childBands = new Dictionary<int, List<GridColumn>>();
        private bool rebinding;
        private bool binding;
        private WorkItem ownerWorkItem;

        public ExtendedGrid()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.SelectionChanged += (sender, e) =>
            {
                if (binding)
                    return;
                var selection = Selection;
                SelectionChanging?.Invoke(this, new SelectionChangingEventArgs(selection));
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(selection));
            };
            MouseDown += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    ShowBodyContextMenu(e.Location);
            };
            CellDoubleClick += (sender, e) =>
            {
                if (e.RowIndex >= 0)
                    DoubleClickSelectedRow?.Invoke(this, new DoubleClickEventArgs(new GridRow(Rows[e.RowIndex])));
            };
        }

        public new event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        public event EventHandler<DoubleClickEventArgs> DoubleClickSelectedRow;

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (BindingContext == null)
                    BindingContext = new BindingContext();
                if (value != null && ReferenceEquals(value, base.DataSource))
                {
                    rebinding = true;
                    base.DataSource = null;
                    rebinding = false;
                }
                childBands.Clear();
                binding = true;
                base.DataSource = value;
                ClearSelection();
                binding = false;
            }
        }

        public Selection Selection => new Selection(SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).Select(row => new GridRow(row)).ToList());

        public GridCell ActiveCell { get; set; }

        public GridRow ActiveRow { get; set; }

        public AlphaNumericComparisonMode AlphaNumericComparisonMode { get; set; }

        public bool AutoSelectActiveRow { get; set; }

        public AutoSizeMode AutoSizeMode { get; set; }

        public bool AutoScroll { get; set; }

        public string BodyContextMenuKey { get; set; }

        public string GroupByRowContextMenuKey { get; set; }

        public string HeaderContextMenuKey { get; set; }

        public CalcFrequency CalcFrequency { get; set; }

        public ICommandBarHost CommandBarHost { get; set; }

        public string DefaultSettingsContextKey { get; set; }

        public bool DeferredCalculationsEnabled { get; set; }

        public object GotoSearchStrategy { get; set; }

        public object SimpleSearchProvider { get; set; }

        public bool GridSettingsChanged { get; set; }

        public string InputDataPrompt { get; set; }

        public string NoDataPrompt { get; set; }

        public string Key { get; set; }

        public WorkItem OwnerWorkItem
        {
            get { return ownerWorkItem; }
            set
            {
                ownerWorkItem = value;
                if (CommandBarHost == null)
                    CommandBarHost = value?.Services.Get<ICommandBarHost>();
            }
        }

        public PerformAutoSizeType PerformAutoSizeType { get; set; }

        public bool PrintTorderelIcon { get; set; }

        public bool PrintFooter { get; set; }

        public bool PrintHeader { get; set; }

        public bool PrintOrientationLandscape { get; set; }

        public bool ResetColumnCaption { get; set; }

        public object SelectedValue { get; set; }

        public object UniversalLayoutGridSettings { get; set; }

        public object UniversalLayoutGridSettingsContext { get; set; }

        public bool UseCalcManager { get; set; }

        public bool UseDefaultColors { get; set; }

        public string ValueMember { get; set; }

        public DataSourceChangedOptions DataSourceChangedOption { get; set; }

        public IList<GridColumn> GetColumns(int bandIndex)
        {
            if (bandIndex > 0)
                return ChildBand(bandIndex);
            return Columns.Cast<DataGridViewColumn>().Select(column => (GridColumn)(column.Tag ?? (column.Tag = new GridColumn(column)))).ToList();
        }

        public IEnumerable<GridRow> GetRows(int bandIndex)
        {
            return bandIndex == 0 ? Rows.Cast<DataGridViewRow>().Select(row => new GridRow(row)).ToList() : new List<GridRow>();
        }

        public void SetColumnHeadersVisible(int bandIndex, bool visible)
        {
            if (bandIndex == 0)
                ColumnHeadersVisible = visible;
        }

        /// <summary>Sorts the rows by the first sort order, when the data source can sort.</summary>
        public void AddSortedColumns(int bandIndex, ColumnSort[] sorts)
        {
            var sort = sorts.FirstOrDefault();
            var column = sort == null || bandIndex != 0 ? null : Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == sort.Key);
            if (column != null && (DataSource as IBindingList)?.SupportsSorting == true)
                Sort(column, sort.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
        }

        /// <summary>Opens the body context menu at the point, after selecting the row there; null when there is none.</summary>
        public ContextMenuStrip ShowBodyContextMenu(System.Drawing.Point location)
        {
            var template = BodyContextMenuKey == null ? null : CommandBarHost?.GetControlTemplate(BodyContextMenuKey);
            if (template == null)
                return null;
            var hit = HitTest(location.X, location.Y);
            if (hit.RowIndex >= 0)
            {
                ClearSelection();
                Rows[hit.RowIndex].Selected = true;
            }
            var menu = new ContextMenuStrip();
            foreach (ICommandBarControlTemplate item in template.ControlTemplates)
            {
                string action = item.Key;
                menu.Items.Add(item.Caption, null, (sender, e) => OwnerWorkItem?.Services.Get<IActionManager>()?.Execute(action));
            }
            menu.Show(this, location);
            return menu;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            bool wasBinding = binding;
            binding = true;
            ClearSelection();
            binding = wasBinding;
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (!rebinding)
                base.OnDataSourceChanged(e);
        }

        private List<GridColumn> ChildBand(int bandIndex)
        {
            List<GridColumn> columns;
            if (!childBands.TryGetValue(bandIndex, out columns))
            {
                Type rowType = ListBindingHelper.GetListItemType(DataSource);
                for (int band = 1; band <= bandIndex && rowType != null; band++)
                {
                    var listProperty = rowType.GetProperties().FirstOrDefault(property => property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType));
                    rowType = listProperty == null ? null : ItemType(listProperty.PropertyType);
                }
                columns = rowType == null ? new List<GridColumn>()
                    : rowType.GetProperties().Select(property => new GridColumn(property.Name, property.PropertyType)).ToList();
                childBands[bandIndex] = columns;
            }
            return columns;
        }

        private static Type ItemType(Type listType)
        {
            if (listType.IsArray)
                return listType.GetElementType();
            return new[] { listType }.Concat(listType.GetInterfaces())
                                     .Where(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                                     .Select(type => type.GetGenericArguments()[0]).FirstOrDefault();
        }
    }
}
