/*
 * Stand-in for the host control library's grid (Torderel.Framework.Windows.Controls.ExtendedGrid)
 * on a read-only DataGridView with whole-row selection. Band 0 are the rows of the data source
 * (its columns come from the row type); the rows of a list property of the row type form band 1,
 * whose columns keep their settings but which the stand-in does not show. Assigning the data
 * source again, even the same list, shows its rows anew and raises DataSourceChanged once and no
 * selection change; no row is selected then. A selection change raises SelectionChanging and
 * then SelectionChanged with the selected rows, a
 * double click on a row DoubleClickSelectedRow. Sorting sorts the data source when it can. A right
 * click selects the row under the mouse and opens the context menu that the command bar template
 * BodyContextMenuKey describes (the owner work item's command bar host, when none is set); its
 * items run their actions through the owner's action manager; the grid's command bars are its own
 * (see GridCommandBarHost). Print, search, summaries, grouping and layouts of the host grid are not
 * rebuilt: their settings are kept, a saved layout is the columns' widths, visibility and order.
 * InitializeLayout follows each binding of a data source. In edit mode (GridMode.Edit) cells can be
 * changed: CellUpdating may refuse a value, RowUpdated follows a changed row, AddNewRow adds an
 * entry to the data source (RowAdded), DeleteSelectedRow and RemoveNewRow remove entries.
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
            base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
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
            CellValidating += (sender, e) =>
            {
                if (e.RowIndex < 0 || ReadOnly || CellUpdating == null || Equals(Convert.ToString(Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue), Convert.ToString(e.FormattedValue)))
                    return;
                var args = new CellUpdatingEventArgs(new GridCell(Rows[e.RowIndex].Cells[e.ColumnIndex]), e.FormattedValue);
                CellUpdating(this, args);
                e.Cancel = args.Cancel;
            };
            CellValueChanged += (sender, e) =>
            {
                if (e.RowIndex >= 0 && !binding)
                    RowUpdated?.Invoke(this, new RowEventArgs(new GridRow(Rows[e.RowIndex])));
            };
            CellDoubleClick += (sender, e) =>
            {
                if (e.RowIndex >= 0)
                    DoubleClickSelectedRow?.Invoke(this, new DoubleClickEventArgs(new GridRow(Rows[e.RowIndex])));
            };
        }

        public new event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public new event EventHandler<KeyEventArgs> KeyDown;

        public event EventHandler<EventArgs> InitializeLayout;

        public event EventHandler<RowEventArgs> RowUpdated;

        public event EventHandler<RowEventArgs> RowAdded;

        public event EventHandler<CellUpdatingEventArgs> CellUpdating;

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;

        public event EventHandler<DoubleClickEventArgs> DoubleClickSelectedRow;

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (BindingContext == null)
                    BindingContext = new BindingContext();
                binding = true;
                if (value != null && ReferenceEquals(value, base.DataSource))
                {
                    rebinding = true;
                    base.DataSource = null;
                    rebinding = false;
                }
                childBands.Clear();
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

        public object DefaultSettings { get; set; }

        public bool SingleBand { get; set; }

        public bool GroupByBoxVisible { get; set; }

        public bool ShowNoDataPrompt { get; set; }

        public bool AutoColumnFormatting { get; set; }

        public GridHeaderClickAction HeaderClickAction { get; set; }

        public AddNewRowArea AddNewRowAreaFastEntry { get; set; }

        public AutoFitStyle AutoFitStyle
        {
            get { return AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None; }
            set { AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public GridMode GridMode
        {
            get { return ReadOnly ? GridMode.View : GridMode.Edit; }
            set { ReadOnly = value != GridMode.Edit; }
        }

        public new GridSelectionMode SelectionMode
        {
            get { return MultiSelect ? GridSelectionMode.Multiple : GridSelectionMode.Single; }
            set { MultiSelect = value == GridSelectionMode.Multiple; }
        }

        public int VisibleRowCount => Rows.Cast<DataGridViewRow>().Count(row => row.Visible);

        public int VisibleDataRowCount => Rows.Cast<DataGridViewRow>().Count(row => row.Visible && !row.IsNewRow);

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
                if (CommandBarHost == null && value != null)
                    CommandBarHost = new GridCommandBarHost(value.Services.Get<ICommandBarHost>());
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

        public IList<GridColumn> GetColumns()
        {
            return GetColumns(0);
        }

        public GridColumn GetColumn(int bandIndex, string key)
        {
            return GetColumns(bandIndex).FirstOrDefault(column => column.Key == key);
        }

        /// <summary>The column at the position among the visible columns, in their order on the screen.</summary>
        public GridColumn GetColumn(int bandIndex, int index)
        {
            return GetColumns(bandIndex).Where(column => column.Visible).OrderBy(column => column.DisplayIndex).ElementAtOrDefault(index);
        }

        public IList<GridCell> GetCells(GridRow row)
        {
            return row.GridCells;
        }

        public GridRow GetRowAtVisibleIndex(int index)
        {
            var row = Rows.Cast<DataGridViewRow>().Where(candidate => candidate.Visible).ElementAtOrDefault(index);
            return row == null ? null : new GridRow(row);
        }

        /// <summary>The row showing the entry at the index of the data source.</summary>
        public GridRow GetRowWithListIndex(int index)
        {
            var list = DataSource as IList;
            var item = list != null && index >= 0 && index < list.Count ? list[index] : null;
            var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(candidate => item != null ? ReferenceEquals(candidate.DataBoundItem, item) : candidate.Index == index);
            return row == null ? null : new GridRow(row);
        }

        public GridRow GetActiveRow(int bandIndex)
        {
            return CurrentRow == null || bandIndex != 0 ? null : new GridRow(CurrentRow);
        }

        /// <summary>Sorts the rows by the first of the keys, when the data source can sort.</summary>
        public void AddSortedColumns(int bandIndex, string[] keys)
        {
            AddSortedColumns(bandIndex, (keys ?? new string[0]).Select(key => new ColumnSort(key, false)).ToArray());
        }

        /// <summary>The stand-in groups no rows: the rows are sorted by the first column instead, when the data source can sort.</summary>
        public void AddGroupByColumns(int bandIndex, params string[] keys)
        {
            AddSortedColumns(bandIndex, keys);
        }

        public void RefreshSort()
        {
            RefreshSort(0);
        }

        public void RefreshSort(int bandIndex)
        {
            if (SortedColumn != null && (DataSource as IBindingList)?.SupportsSorting == true)
                Sort(SortedColumn, SortOrder == System.Windows.Forms.SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            else
                Refresh();
        }

        public void ExpandAll()
        {
        }

        public object SaveSettings(ExtendedGrid grid)
        {
            return new GridSettings
            {
                Columns = grid.Columns.Cast<DataGridViewColumn>().Select(column => new GridColumnSettings
                {
                    Key = string.IsNullOrEmpty(column.DataPropertyName) ? column.Name : column.DataPropertyName,
                    Width = column.Width,
                    Visible = column.Visible,
                    Position = column.DisplayIndex
                }).ToList()
            };
        }

        public void LoadSettings(ExtendedGrid grid, object settings)
        {
            var saved = settings as GridSettings;
            if (saved == null)
                return;
            foreach (var column in grid.GetColumns(0))
            {
                var entry = saved.Columns.FirstOrDefault(candidate => candidate.Key == column.Key);
                if (entry == null)
                    continue;
                column.Width = entry.Width;
                column.Visible = entry.Visible;
                column.DisplayIndex = entry.Position;
            }
        }

        public ExpandedGroupByRowsSettings SaveExpandedGroupByRows()
        {
            return new ExpandedGroupByRowsSettings();
        }

        public void LoadExpandedGroupByRows(ExpandedGroupByRowsSettings settings)
        {
        }

        /// <summary>Adds a new entry to the data source and makes its row current.</summary>
        public void AddNewRow(int bandIndex)
        {
            var list = DataSource as IBindingList;
            if (list == null || !list.AllowNew)
                return;
            object item = list.AddNew();
            var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(candidate => ReferenceEquals(candidate.DataBoundItem, item));
            if (row == null)
                return;
            var gridRow = new GridRow(row);
            gridRow.Activate();
            RowAdded?.Invoke(this, new RowEventArgs(gridRow));
        }

        /// <summary>Drops the entry just added and not yet finished.</summary>
        public void RemoveNewRow(int bandIndex)
        {
            (DataSource as ICancelAddNew)?.CancelNew(CurrentRow?.Index ?? -1);
        }

        /// <summary>Removes the entries of the selected rows from the data source.</summary>
        public void DeleteSelectedRow(bool confirm)
        {
            var list = DataSource as IList;
            if (list == null || list.IsReadOnly || list.IsFixedSize)
                return;
            foreach (object item in SelectedRows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => row.DataBoundItem).ToList())
                list.Remove(item);
        }

        public IList<GridRow> GetRows()
        {
            return GetRows(0);
        }

        public IList<GridRow> GetRows(int bandIndex)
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
            if (e.ListChangedType == ListChangedType.Reset)
                InitializeLayout?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            KeyDown?.Invoke(this, e);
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
