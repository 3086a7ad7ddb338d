/*
 * Configures grid columns and drop-down grid columns from attributes placed on the properties of
 * the bound row type. Each public entry point takes the control as a plain object and returns
 * silently when it is not the expected grid type. Overloads without a type resolve the row type
 * from the grid's data source, and overloads without a band index use band 0. FormatGrid and
 * FormatGridCombo set visibility, captions, sorting, formats, widths and summaries; DisableColumns
 * later hides columns whose component or environment is unavailable; ResetLocalization only
 * rewrites captions. Framework services are fetched lazily from the work item and cached in
 * fields, as are the per-component and per-environment availability results.
 */
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Security;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Utility;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Notification.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Registered as the IGridPresentation service and created on demand. One instance keeps its
    /// cached services and availability dictionaries for its whole lifetime, so components and
    /// environments are checked only once per instance.
    /// </summary>
    [Service(typeof(IGridPresentation), AddOnDemand = true)]
    public sealed class GridPresentation : IGridPresentation
    {
        /// <summary>
        /// Source of every service this class uses; supplied through the constructor and never
        /// replaced.
        /// </summary>
        private readonly WorkItem workItem;
        private IResourceDataManager resourceDataManager;
        private IEnvironmentManager environmentManager;
        private ITokenReplacer tokenReplacer;
        /// <summary>
        /// Cached reflection handle for the helper that sets up filter operators. It stays null
        /// when the lookup does not find exactly one match, and the lookup is then repeated on the
        /// next access.
        /// </summary>
        private MethodInfo setFilterColumnsMethod;
        /// <summary>
        /// Maps a component name to whether it is installed and the current principal may use it.
        /// An entry is filled the first time DisableColumns meets that name and is reused for every
        /// later column.
        /// </summary>
        private readonly Dictionary<string, bool> installedComponentsDictionary = new Dictionary<string, bool>();
        /// <summary>
        /// Availability per environment value, filled on first use in DisableColumns and then
        /// reused.
        /// </summary>
        private readonly Dictionary<InstalledEnvironments, bool> installedEnvironmentsDictionary = new Dictionary<InstalledEnvironments, bool>();

        /// <summary>
        /// Resource lookup service used for every column caption.
        /// </summary>
        internal IResourceDataManager ResourceDataManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.get_ResourceDataManager", this, null))
                {
                    // Resolved from the work item on first access and kept. If the service lookup
                    // returns null, the field stays null and the lookup runs again next time.
                    IResourceDataManager result = resourceDataManager ?? (resourceDataManager = workItem.Services.Get<IResourceDataManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Token replacer used only by ResetLocalization to expand tokens in captions.
        /// </summary>
        internal ITokenReplacer TokenReplacer
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.get_TokenReplacer", this, null))
                {
                    // Same lazy pattern as ResourceDataManager: fetched once, then served from the
                    // field.
                    ITokenReplacer result = tokenReplacer ?? (tokenReplacer = workItem.Services.Get<ITokenReplacer>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Environment service used by DisableColumns to check whether a component is installed.
        /// </summary>
        internal IEnvironmentManager EnvironmentManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.get_EnvironmentManager", this, null))
                {
                    // Lazily resolved and cached like the other services.
                    IEnvironmentManager result = environmentManager ?? (environmentManager = workItem.Services.Get<IEnvironmentManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Finds the static non-public method SetSupportedFilterOperators with exactly two
        /// parameters on the framework's FilterOperatorHelper type. FormatGrid calls it with a
        /// column's platform object and the underlying type of a generic property.
        /// </summary>
        private MethodInfo SetFilterColumnsMethod
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.get_SetFilterColumnsMethod", this, null))
                {
                    if (setFilterColumnsMethod == null)
                    {
                        // The filter keeps only methods whose name matches the search value and
                        // that take two parameters, which leaves out any overloads with a
                        // different parameter count.
                        MemberInfo[] members = typeof(ExtendedGrid).Assembly.GetType("Torderel.Framework.Windows.Controls.FilterOperatorHelper").FindMembers(MemberTypes.All, BindingFlags.Static | BindingFlags.NonPublic, (objMemberInfo, objSearch) => objMemberInfo is MethodInfo && objMemberInfo.Name.Equals(objSearch) && ((MethodInfo)objMemberInfo).GetParameters().Length == 2, "SetSupportedFilterOperators");
                        // Only an unambiguous single match is cached; zero or several matches
                        // leave the field null, and callers then skip filter setup.
                        if (members.Length == 1)
                            setFilterColumnsMethod = members[0] as MethodInfo;
                    }
                    Tracer.SetMethodReturnValue(trace, setFilterColumnsMethod);
                    return setFilterColumnsMethod;
                }
            }
        }

        /// <summary>
        /// Stores the injected work item; services are not resolved here but on first use through
        /// the properties.
        /// </summary>
        public GridPresentation([ServiceDependency] WorkItem workItem)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ctor", this, new object[] { workItem }))
                this.workItem = workItem;
        }

        /// <summary>
        /// Sets up the drop-down grid of a grid combo box. All columns of band 0 are hidden first;
        /// then each column is configured from the ListDropDownInfoAttribute and
        /// LocalizationAttribute on the matching property of the row type. Afterwards sort order is
        /// applied and the combo's stored row index is realigned with its selected row.
        /// </summary>
        public void FormatGridCombo(object extendedGridCombo)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.FormatGridCombo", this, new object[] { extendedGridCombo }))
            {
                // Any other control type, or null, is ignored without an error.
                if (!(extendedGridCombo is ExtendedGridComboBox extendedGridComboBox))
                    return;
                ExtendedGrid dropDownControl = extendedGridComboBox.DropDownControl;
                object dataSource = dropDownControl.DataSource;
                // Width available for percentage widths: the combo's own width less 5 pixels. For
                // a 405-pixel combo this gives 400.
                decimal width = extendedGridComboBox.Width - 5;
                if (dropDownControl.DataSource != null)
                {
                    // Walks down a chain of nested binding sources. The walk stops right after the
                    // first binding source that has a DataMember, so dataSource then holds that
                    // source's underlying object, from which the member property is read below.
                    while (dataSource is BindingSource)
                    {
                        BindingSource bindingSource = dataSource as BindingSource;
                        dataSource = bindingSource.DataSource;
                        if (!string.IsNullOrEmpty(bindingSource.DataMember))
                            break;
                    }
                    // If the walk stopped on a binding source that is still wrapped, its current
                    // item is used as the object that carries the member property.
                    if (dataSource is BindingSource)
                        dataSource = (dataSource as BindingSource).Current;
                    Type listType;
                    // Chooses the list type: the property named by the outer binding source's
                    // DataMember, else the property named by the grid's DataMember, else the type
                    // of the unwrapped object itself. A source that is not a binding source is
                    // used directly.
                    if (dropDownControl.DataSource is BindingSource)
                    {
                        if (!string.IsNullOrEmpty(((BindingSource)dropDownControl.DataSource).DataMember))
                            listType = dataSource.GetType().GetProperty(((BindingSource)dropDownControl.DataSource).DataMember).PropertyType;
                        else if (!string.IsNullOrEmpty(dropDownControl.DataMember))
                            listType = dataSource.GetType().GetProperty(dropDownControl.DataMember).PropertyType;
                        else
                            listType = dataSource.GetType();
                    }
                    else
                        listType = dropDownControl.DataSource.GetType();
                    // For a generic list the first type argument is taken as the row type, so
                    // List<Order> yields Order. A non-generic type is used as it is.
                    Type dataSourceType = listType.IsGenericType ? listType.GetGenericArguments()[0] : listType;
                    if (dataSourceType != null)
                    {
                        // Only band 0 is configured for the drop-down.
                        IList<GridColumn> columns = dropDownControl.GetColumns(0);
                        // Keyed by sort position so that sort columns come out in ascending
                        // position order whatever order the properties are visited in.
                        SortedDictionary<int, ColumnSort> columnSortDictionary = new SortedDictionary<int, ColumnSort>();
                        SortedDictionary<int, GridColumn> columnsDictionary = new SortedDictionary<int, GridColumn>();
                        foreach (GridColumn gridColumn in columns)
                        {
                            // Hidden by default: a column stays visible only if its property
                            // carries a ListDropDownInfoAttribute whose Visible is true.
                            gridColumn.Visible = false;
                            // Columns are matched to properties by key name; a column with no
                            // matching property stays hidden and keeps its other settings.
                            PropertyInfo property = dataSourceType.GetProperty(gridColumn.Key);
                            if (!(property == null))
                            {
                                object[] customAttributes = property.GetCustomAttributes(true);
                                if (customAttributes.Length != 0)
                                {
                                    foreach (Attribute attribute in customAttributes)
                                    {
                                        if (attribute is ListDropDownInfoAttribute downInfoAttribute)
                                        {
                                            gridColumn.Visible = downInfoAttribute.Visible;
                                            // SortedDictionary.Add throws ArgumentException on a
                                            // duplicate key, so two properties must not share the
                                            // same Position.
                                            if (downInfoAttribute.Position > 0)
                                                columnsDictionary.Add(downInfoAttribute.Position, gridColumn);
                                            if (downInfoAttribute.Sort)
                                            {
                                                // An explicit SortPosition gets its own slot. A
                                                // sorted column without one takes slot 1 only if
                                                // slot 1 is still free. Example: A with SortPosition
                                                // 0 and B with SortPosition 2 give slots 1 and 2, so
                                                // A sorts before B. If a later column asks for slot
                                                // 1 explicitly after it was taken, Add throws
                                                // ArgumentException.
                                                if (downInfoAttribute.SortPosition > 0)
                                                    columnSortDictionary.Add(downInfoAttribute.SortPosition, new ColumnSort(gridColumn.Key, downInfoAttribute.Descending)
                                                    {
                                                        ShowColumn = gridColumn.Visible
                                                    });
                                                else if (!columnSortDictionary.ContainsKey(1))
                                                    columnSortDictionary.Add(1, new ColumnSort(gridColumn.Key, downInfoAttribute.Descending)
                                                    {
                                                        ShowColumn = gridColumn.Visible
                                                    });
                                            }
                                            // An empty Format keeps the column's existing format.
                                            if (!string.IsNullOrEmpty(downInfoAttribute.Format))
                                                gridColumn.Format = downInfoAttribute.Format;
                                            if (!string.IsNullOrEmpty(downInfoAttribute.Style))
                                            {
                                                // Only "Date" and "Currency" are recognised for
                                                // drop-downs; any other style leaves the column
                                                // style unchanged.
                                                switch (downInfoAttribute.Style)
                                                {
                                                    case "Date":
                                                        gridColumn.ColumnStyle = GridColumnStyle.DateEditor;
                                                        break;
                                                    case "Currency":
                                                        gridColumn.ColumnStyle = GridColumnStyle.CurrencyEditor;
                                                        break;
                                                }
                                            }
                                            // Chooses how typed text is matched against cells in
                                            // this column while searching the drop-down. A
                                            // strategy not listed here keeps the column's current
                                            // comparer.
                                            switch (downInfoAttribute.SearchStrategy)
                                            {
                                                case DropDownSearchStrategy.StartsWith:
                                                    gridColumn.GridCellTextComparer = new StartsWithGridCellTextComparer();
                                                    break;
                                                case DropDownSearchStrategy.Contains:
                                                    gridColumn.GridCellTextComparer = new ContainsGridCellTextComparer();
                                                    break;
                                                case DropDownSearchStrategy.ContainsAlphanumeric:
                                                    gridColumn.GridCellTextComparer = new ContainsAlphanumericGridCellTextComparer();
                                                    break;
                                                case DropDownSearchStrategy.Identical:
                                                    gridColumn.GridCellTextComparer = new IdenticalGridCellTextComparer();
                                                    break;
                                            }
                                            // Only NumericAndAlphanumeric installs a custom
                                            // comparer; every other value leaves the default sort
                                            // comparer in place.
                                            if (downInfoAttribute.SortComparer != SortComparer.Standard && downInfoAttribute.SortComparer == SortComparer.NumericAndAlphanumeric)
                                                gridColumn.SortComparer = new NumericAndAlphanumericSortComparer();
                                            // Percentage of the available width, truncated to an
                                            // int. With 400 available and WidthPercent 25: 400 /
                                            // 100 * 25 = 100 pixels. Zero or less keeps the
                                            // current width.
                                            if (downInfoAttribute.WidthPercent > 0)
                                                gridColumn.Width = (int)(width / 100M * downInfoAttribute.WidthPercent);
                                        }
                                        // Checked on every attribute independently, so one
                                        // property can carry both a ListDropDownInfoAttribute and
                                        // a LocalizationAttribute.
                                        if (attribute is LocalizationAttribute localizationAttribute)
                                        {
                                            if (!string.IsNullOrEmpty(localizationAttribute.ResourceEntry))
                                            {
                                                // An explicit resource entry is looked up first,
                                                // then the same entry with "_Text" appended. The
                                                // caption is assigned even when both lookups return
                                                // empty.
                                                string caption = ResourceDataManager.Get<string>(localizationAttribute.ResourceEntry, localizationAttribute.ResourceHandlerKey);
                                                if (string.IsNullOrEmpty(caption))
                                                    caption = ResourceDataManager.Get<string>(localizationAttribute.ResourceEntry + "_Text", localizationAttribute.ResourceHandlerKey);
                                                gridColumn.Caption = caption;
                                            }
                                            else
                                            {
                                                // Without an explicit entry, three keys are tried in
                                                // turn. For row type Order and column key Number
                                                // they are Number, Order.Number and
                                                // Order.Number_Text; the first non-empty result
                                                // becomes the caption.
                                                string caption = ResourceDataManager.Get<string>(gridColumn.Key, localizationAttribute.ResourceHandlerKey);
                                                if (string.IsNullOrEmpty(caption))
                                                    caption = ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key), localizationAttribute.ResourceHandlerKey);
                                                if (string.IsNullOrEmpty(caption))
                                                    caption = ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key) + "_Text", localizationAttribute.ResourceHandlerKey);
                                                gridColumn.Caption = caption;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Sort columns are only replaced when at least one property asks for
                        // sorting; otherwise the existing sort of the drop-down is kept.
                        if (columnSortDictionary.Count > 0)
                        {
                            // The sorted dictionary's values come out in ascending slot order,
                            // which becomes the order of sort columns on band 0.
                            dropDownControl.AddSortedColumns(0, new List<ColumnSort>(columnSortDictionary.Values).ToArray());
                            // Sorting can move the selected row, so the combo's private stored row
                            // index is compared with the selected row's current index and
                            // overwritten when they differ.
                            if (extendedGridComboBox.SelectedRow != null)
                            {
                                // Read through reflection by name; if the combo type has no such
                                // field, this step is skipped.
                                FieldInfo field = extendedGridComboBox.GetType().GetField("currentGridRowIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                                if (field != null && (int)field.GetValue(extendedGridComboBox) != extendedGridComboBox.SelectedRow.Index)
                                    field.SetValue(extendedGridComboBox, extendedGridComboBox.SelectedRow.Index);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats band 0, with the row type taken from the grid's data source.
        /// </summary>
        public void FormatGrid(object extendedGrid)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.FormatGrid", this, new object[] { extendedGrid }))
                this.FormatGrid(extendedGrid, 0);
        }

        /// <summary>
        /// Resolves the row type from the grid's data source; nothing happens when the control is
        /// not a grid or no type can be found.
        /// </summary>
        public void FormatGrid(object extendedGrid, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.FormatGrid", this, new object[] { extendedGrid, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid internalExtendedGrid))
                    return;
                Type type = GridPresentation.DetermineType(internalExtendedGrid);
                if (type != null)
                    this.FormatGrid(extendedGrid, type, bandIndex);
            }
        }

        /// <summary>
        /// Works out the row type behind a grid's data source. Unlike the drop-down logic it walks
        /// through every nested binding source without stopping at a DataMember. It returns null
        /// when there is no data source, and unwraps both generic lists and arrays. Example: a
        /// binding source with DataMember "Orders" over a Customer object reads the Orders
        /// property; a List&lt;Order&gt; or Order[] property type then yields Order.
        /// </summary>
        private static Type DetermineType(ExtendedGrid internalExtendedGrid)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.DetermineType", null, new object[] { internalExtendedGrid }))
            {
                object dataSource = internalExtendedGrid.DataSource;
                Type type = null;
                // Unwraps to the innermost underlying object, which may be null when a binding
                // source has no data source.
                while (dataSource is BindingSource)
                    dataSource = (dataSource as BindingSource).DataSource;
                if (internalExtendedGrid.DataSource is BindingSource)
                {
                    if (!string.IsNullOrEmpty(((BindingSource)internalExtendedGrid.DataSource).DataMember))
                        type = dataSource.GetType().GetProperty(((BindingSource)internalExtendedGrid.DataSource).DataMember).PropertyType;
                    else if (!string.IsNullOrEmpty(internalExtendedGrid.DataMember))
                        type = dataSource.GetType().GetProperty(internalExtendedGrid.DataMember).PropertyType;
                    else if (dataSource != null)
                        type = dataSource.GetType();
                }
                else if (internalExtendedGrid.DataSource != null)
                    type = internalExtendedGrid.DataSource.GetType();
                // The first type argument of a generic type is taken as the row type.
                if (type != null && type.IsGenericType)
                    type = type.GetGenericArguments()[0];
                // An array type is reduced to its element type, so Order[] becomes Order.
                if (type != null && type.IsArray)
                    type = type.GetElementType();
                Tracer.SetMethodReturnValue(trace, type);
                return type;
            }
        }

        /// <summary>
        /// Formats band 0 against a row type supplied by the caller.
        /// </summary>
        public void FormatGrid(object extendedGrid, Type dataSourceType)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.FormatGrid", this, new object[] { extendedGrid, dataSourceType }))
                this.FormatGrid(extendedGrid, dataSourceType, 0);
        }

        /// <summary>
        /// Main grid setup. It hides every column of the band and removes it from the settings
        /// dialog, then re-enables and configures each column whose property carries a visible
        /// ListInfoAttribute. The same pass sets summaries, alignment, styles, widths and captions,
        /// and collects sort columns, which are applied once at the end.
        /// </summary>
        public void FormatGrid(object extendedGrid, Type dataSourceType, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.FormatGrid", this, new object[] { extendedGrid, dataSourceType, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid grid))
                    return;
                // Width basis for WidthPercent: grid width less 5 pixels, read before any column
                // is changed.
                decimal width = grid.Width - 5;
                if (!(dataSourceType != null))
                    return;
                IList<GridColumn> columns = grid.GetColumns(bandIndex);
                List<ColumnSort> columnSortList = new List<ColumnSort>();
                SortedDictionary<int, GridColumn> columnsDictionary = new SortedDictionary<int, GridColumn>();
                foreach (GridColumn gridColumn in columns)
                {
                    // Hidden and excluded from the settings dialog by default. Only a
                    // ListInfoAttribute with Visible set brings a column back into both.
                    gridColumn.Visible = false;
                    gridColumn.ExcludeFromSettingsDialog = true;
                    PropertyInfo property = dataSourceType.GetProperty(gridColumn.Key);
                    if (!(property == null))
                    {
                        Type dataType = property.PropertyType;
                        // A generic property type, such as a nullable int, is reduced to its first
                        // type argument. Filter operators are then set up for that underlying type
                        // when the helper method was found; non-generic property types skip this
                        // step.
                        if (dataType.IsGenericType)
                        {
                            dataType = dataType.GetGenericArguments()[0];
                            if (this.SetFilterColumnsMethod != null)
                                this.SetFilterColumnsMethod.Invoke(null, new object[2]
                                {
                  gridColumn.PlatformObject,
                  dataType
                                });
                        }
                        object[] customAttributes = property.GetCustomAttributes(true);
                        // Attributes are walked in reflection order; each may be a
                        // ListInfoAttribute, a LocalizationAttribute, or neither.
                        if (customAttributes != null && customAttributes.Length != 0)
                        {
                            foreach (Attribute attribute in customAttributes)
                            {
                                if (attribute is ListInfoAttribute listInfoAttribute)
                                {
                                    gridColumn.Visible = listInfoAttribute.Visible;
                                    gridColumn.ExcludeFromSettingsDialog = !listInfoAttribute.Visible;
                                    // Summary options and edit activation are chosen from the grid
                                    // column's own data type, not from the property type. A
                                    // nullable type is unwrapped the same way.
                                    Type columnType = gridColumn.DataType;
                                    if (columnType.IsGenericType)
                                        columnType = columnType.GetGenericArguments()[0];
                                    // Numeric columns allow all five summaries, DateTime columns
                                    // allow count, max and min, and every other type allows count
                                    // only.
                                    if ((columnType == typeof(decimal) || columnType == typeof(double) || columnType == typeof(float) || columnType == typeof(short) || columnType == typeof(int)) || columnType == typeof(long))
                                    {
                                        gridColumn.AllowCountCalculation = true;
                                        gridColumn.AllowAverageCalculation = true;
                                        gridColumn.AllowMaxCalculation = true;
                                        gridColumn.AllowMinCalculation = true;
                                        gridColumn.AllowSumCalculation = true;
                                    }
                                    else if (columnType == typeof(DateTime))
                                    {
                                        gridColumn.AllowCountCalculation = true;
                                        gridColumn.AllowMaxCalculation = true;
                                        gridColumn.AllowMinCalculation = true;
                                    }
                                    else
                                        gridColumn.AllowCountCalculation = true;
                                    // Boolean cells in a read-only grid are made non-editable, so
                                    // check boxes cannot be toggled.
                                    if (columnType == typeof(bool) && grid.ReadOnly)
                                        gridColumn.CellActivation = Activation.NoEdit;
                                    // Maps the attribute's alignment to the grid alignment; any
                                    // other value keeps the column's current alignment.
                                    switch (listInfoAttribute.DataAlignment)
                                    {
                                        case ColumnAlignment.Center:
                                            gridColumn.DataAlignment = Alignment.Center;
                                            break;
                                        case ColumnAlignment.Left:
                                            gridColumn.DataAlignment = Alignment.Near;
                                            break;
                                        case ColumnAlignment.Right:
                                            gridColumn.DataAlignment = Alignment.Far;
                                            break;
                                    }
                                    // Styles only the rows present in band 0 at this moment; rows
                                    // added after formatting are not restyled by this call.
                                    if (listInfoAttribute.ConditionValue != null)
                                        GridPresentation.ApplyConditionalFormat(grid, gridColumn, listInfoAttribute.ConditionValue, listInfoAttribute.ConditionStyle);
                                    // Sort columns are collected in the order the grid's columns
                                    // are visited, and each keeps its own direction.
                                    if (listInfoAttribute.Sort)
                                        columnSortList.Add(new ColumnSort(gridColumn.Key, listInfoAttribute.Descending));
                                    if (!string.IsNullOrEmpty(listInfoAttribute.Format))
                                        gridColumn.Format = listInfoAttribute.Format;
                                    // These styles set their own format after the attribute's
                                    // Format was applied above, so for DateTime, Time and Currency
                                    // the format here wins. Example: Style "Time" with Format
                                    // "HH:mm" ends with format "t".
                                    if (!string.IsNullOrEmpty(listInfoAttribute.Style))
                                    {
                                        switch (listInfoAttribute.Style)
                                        {
                                            case "Date":
                                                gridColumn.ColumnStyle = GridColumnStyle.DateEditor;
                                                break;
                                            case "DateTime":
                                                gridColumn.ColumnStyle = GridColumnStyle.DateTimeEditor;
                                                gridColumn.Format = "g";
                                                break;
                                            case "Time":
                                                gridColumn.ColumnStyle = GridColumnStyle.TimeEditor;
                                                gridColumn.Format = "t";
                                                break;
                                            case "Currency":
                                                gridColumn.ColumnStyle = GridColumnStyle.CurrencyEditor;
                                                gridColumn.Format = "F";
                                                break;
                                        }
                                    }
                                    // Only the top band can choose the grid's value member; if
                                    // several properties request it, the last column visited wins.
                                    if (listInfoAttribute.ValueMember && bandIndex == 0)
                                        grid.ValueMember = gridColumn.Key;
                                    // As in the drop-down case, only NumericAndAlphanumeric
                                    // changes the comparer.
                                    if (listInfoAttribute.SortComparer != SortComparer.Standard && listInfoAttribute.SortComparer == SortComparer.NumericAndAlphanumeric)
                                        gridColumn.SortComparer = new NumericAndAlphanumericSortComparer();
                                    // Same percentage rule as for drop-downs: with a 605-pixel
                                    // grid and WidthPercent 10, (605 - 5) / 100 * 10 = 60 pixels.
                                    if (listInfoAttribute.WidthPercent > 0)
                                        gridColumn.Width = (int)(width / 100M * listInfoAttribute.WidthPercent);
                                }
                                // Caption lookup uses the same order of keys as in
                                // FormatGridCombo, but with the row type passed in by the caller.
                                // No token replacement is done here; ResetLocalization adds that.
                                LocalizationAttribute localizationAttribute = attribute as LocalizationAttribute;
                                if (localizationAttribute != null)
                                {
                                    if (!string.IsNullOrEmpty(localizationAttribute.ResourceEntry))
                                    {
                                        string caption = this.ResourceDataManager.Get<string>(localizationAttribute.ResourceEntry, localizationAttribute.ResourceHandlerKey);
                                        if (string.IsNullOrEmpty(caption))
                                            caption = this.ResourceDataManager.Get<string>(localizationAttribute.ResourceEntry + "_Text", localizationAttribute.ResourceHandlerKey);
                                        gridColumn.Caption = caption;
                                    }
                                    else
                                    {
                                        string caption = this.ResourceDataManager.Get<string>(gridColumn.Key, localizationAttribute.ResourceHandlerKey);
                                        if (string.IsNullOrEmpty(caption))
                                            caption = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key), localizationAttribute.ResourceHandlerKey);
                                        if (string.IsNullOrEmpty(caption))
                                            caption = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key) + "_Text", localizationAttribute.ResourceHandlerKey);
                                        gridColumn.Caption = caption;
                                    }
                                }
                            }
                        }
                    }
                }
                // Applied to band 0 in a single call so that the collected sort columns keep their
                // relative order.
                if (columnSortList.Count > 0)
                    grid.AddSortedColumns(0, columnSortList.ToArray());
                // Renumbers display positions from 0 in ascending key order of the positions
                // dictionary.
                int displayIndex = 0;
                foreach (GridColumn gridColumn in columnsDictionary.Values)
                    gridColumn.DisplayIndex = displayIndex++;
            }
        }

        /// <summary>
        /// Styles every row of band 0 whose cell in the given column equals the condition string.
        /// The four font flags of each matching row are all overwritten from the mask: Bold|Italic
        /// gives bold and italic true, strikeout and underline false. Rows that do not match keep
        /// their current style.
        /// </summary>
        private static void ApplyConditionalFormat(ExtendedGrid grid, GridColumn column, string conditionValue, FormatStyles conditionStyle)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ApplyConditionalFormat", null, new object[] { grid, column, conditionValue, conditionStyle }))
            {
                // A null grid means there are no rows to style.
                if (grid == null)
                    return;
                // string.Equals(object) is true only for a string cell value with the same text,
                // so cells holding numbers, dates or null never match, even if their text would
                // look equal.
                var selection = grid?.GetRows(0).Select(gridRow => new { gridRow, cellValue = gridRow.GetCellValue(column) }).Where(e => conditionValue.Equals(e.cellValue)).Select(e => e.gridRow);
                foreach (GridRow gridRow in selection)
                {
                    gridRow.Italic = (conditionStyle & FormatStyles.Italic) == FormatStyles.Italic;
                    gridRow.Bold = (conditionStyle & FormatStyles.Bold) == FormatStyles.Bold;
                    gridRow.Strikeout = (conditionStyle & FormatStyles.Strikeout) == FormatStyles.Strikeout;
                    gridRow.Underline = (conditionStyle & FormatStyles.Underline) == FormatStyles.Underline;
                }
            }
        }

        /// <summary>
        /// Applies availability rules to band 0, with the row type taken from the data source.
        /// </summary>
        public void DisableColumns(object extendedGrid)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.DisableColumns", this, new object[] { extendedGrid }))
                this.DisableColumns(extendedGrid, 0);
        }

        /// <summary>
        /// Resolves the row type the same way as FormatGrid; nothing happens if none is found.
        /// </summary>
        public void DisableColumns(object extendedGrid, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.DisableColumns", this, new object[] { extendedGrid, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid internalExtendedGrid))
                    return;
                Type type = GridPresentation.DetermineType(internalExtendedGrid);
                if (type != null)
                    this.DisableColumns(extendedGrid, type, bandIndex);
            }
        }

        /// <summary>
        /// Applies availability rules to band 0 for a row type supplied by the caller.
        /// </summary>
        public void DisableColumns(object extendedGrid, Type dataSourceType)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.DisableColumns", this, new object[] { extendedGrid, dataSourceType }))
                this.DisableColumns(extendedGrid, dataSourceType, 0);
        }

        /// <summary>
        /// Only ever hides columns, never shows them, so it is meant to run after FormatGrid. A
        /// column whose property has no ListInfoAttribute is hidden and excluded. A column with no
        /// matching property is left unchanged.
        /// </summary>
        public void DisableColumns(object extendedGrid, Type dataSourceType, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.DisableColumns", this, new object[] { extendedGrid, dataSourceType, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid grid) || !(dataSourceType != null))
                    return;
                foreach (GridColumn gridColumn in grid.GetColumns(bandIndex))
                {
                    PropertyInfo property = dataSourceType.GetProperty(gridColumn.Key);
                    if (!(property == null))
                    {
                        // Only ListInfoAttribute instances are requested, inherited ones included.
                        object[] customAttributes = property.GetCustomAttributes(typeof(ListInfoAttribute), true);
                        if (customAttributes.Length == 0)
                        {
                            gridColumn.Visible = false;
                            gridColumn.ExcludeFromSettingsDialog = true;
                        }
                        else
                        {
                            foreach (ListInfoAttribute listInfoAttribute in customAttributes)
                            {
                                // Settings-dialog exclusion follows the attribute's own Visible
                                // flag, before any availability check.
                                gridColumn.ExcludeFromSettingsDialog = listInfoAttribute == null || !listInfoAttribute.Visible;
                                if (listInfoAttribute != null)
                                {
                                    bool visible = listInfoAttribute.Visible;
                                    // A component check replaces the attribute's Visible flag
                                    // instead of combining with it. Because this method only
                                    // hides, a true result simply leaves the column as FormatGrid
                                    // set it.
                                    if (!string.IsNullOrEmpty(listInfoAttribute.InstalledComponent))
                                    {
                                        if (!this.installedComponentsDictionary.ContainsKey(listInfoAttribute.InstalledComponent))
                                        {
                                            // The component must be installed successfully and the
                                            // current thread's principal must be allowed to use
                                            // it. The result is cached by component name.
                                            bool isComponentInstalled = this.EnvironmentManager.GetComponent(listInfoAttribute.InstalledComponent).IsSuccessfullyInstalled() && ((NukoPrincipal)Thread.CurrentPrincipal).ApplicationAccessAllowed(listInfoAttribute.InstalledComponent);
                                            this.installedComponentsDictionary.Add(listInfoAttribute.InstalledComponent, isComponentInstalled);
                                        }
                                        visible = this.installedComponentsDictionary[listInfoAttribute.InstalledComponent];
                                    }
                                    // The environment check runs only while the column is still
                                    // visible and a specific environment is named; its result is
                                    // cached per environment value.
                                    if (visible && listInfoAttribute.InstalledEnvironment != InstalledEnvironments.AllEnvironments)
                                    {
                                        if (!this.installedEnvironmentsDictionary.ContainsKey(listInfoAttribute.InstalledEnvironment))
                                            this.installedEnvironmentsDictionary.Add(listInfoAttribute.InstalledEnvironment, false);
                                        visible = this.installedEnvironmentsDictionary[listInfoAttribute.InstalledEnvironment];
                                    }
                                    if (visible && listInfoAttribute.InstalledEOBasis != InstalledEOBasis.AllEOBases)
                                        visible = false;
                                    // Any failed check hides the column and excludes it from the
                                    // settings dialog.
                                    if (!visible)
                                    {
                                        gridColumn.Visible = false;
                                        gridColumn.ExcludeFromSettingsDialog = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes captions of band 0, with the row type taken from the data source.
        /// </summary>
        public void ResetLocalization(object extendedGrid)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ResetLocalization", this, new object[] { extendedGrid }))
                this.ResetLocalization(extendedGrid, 0);
        }

        /// <summary>
        /// Resolves the row type the same way as FormatGrid; nothing happens if none is found.
        /// </summary>
        public void ResetLocalization(object extendedGrid, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ResetLocalization", this, new object[] { extendedGrid, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid internalExtendedGrid))
                    return;
                Type type = GridPresentation.DetermineType(internalExtendedGrid);
                if (type != null)
                    this.ResetLocalization(extendedGrid, type, bandIndex);
            }
        }

        /// <summary>
        /// Refreshes captions of band 0 for a row type supplied by the caller.
        /// </summary>
        public void ResetLocalization(object extendedGrid, Type dataSourceType)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ResetLocalization", this, new object[] { extendedGrid, dataSourceType }))
                this.ResetLocalization(extendedGrid, dataSourceType, 0);
        }

        /// <summary>
        /// Rewrites only column captions, leaving visibility, widths and sorting unchanged.
        /// Captions come from the same resource key order as in FormatGrid, and each is then passed
        /// through the token replacer with no context object.
        /// </summary>
        public void ResetLocalization(object extendedGrid, Type dataSourceType, int bandIndex)
        {
            using (Tracer.TraceMethod(Level.Verbose, "PeldeRel.Notification.Presentation.GridPresentation.ResetLocalization", this, new object[] { extendedGrid, dataSourceType, bandIndex }))
            {
                if (!(extendedGrid is ExtendedGrid grid) || !(dataSourceType != null))
                    return;
                foreach (GridColumn gridColumn in grid.GetColumns(bandIndex))
                {
                    PropertyInfo property = dataSourceType.GetProperty(gridColumn.Key);
                    if (!(property == null))
                    {
                        object[] customAttributes = property.GetCustomAttributes(typeof(LocalizationAttribute), true);
                        // Columns whose property has no LocalizationAttribute, or more than one,
                        // keep their current caption.
                        if (customAttributes.Length == 1)
                        {
                            foreach (LocalizationAttribute localization in customAttributes.Cast<LocalizationAttribute>().Where<LocalizationAttribute>(localization => localization != null))
                            {
                                if (!string.IsNullOrEmpty(localization.ResourceEntry))
                                {
                                    string resourceText = this.ResourceDataManager.Get<string>(localization.ResourceEntry, localization.ResourceHandlerKey);
                                    if (string.IsNullOrEmpty(resourceText))
                                        resourceText = this.ResourceDataManager.Get<string>(localization.ResourceEntry + "_Text", localization.ResourceHandlerKey);
                                    // Tokens in the resource text are expanded before the caption
                                    // is set; the text with tokens replaced becomes the caption.
                                    gridColumn.Caption = this.TokenReplacer.ReplaceTokens(resourceText, null);
                                }
                                else
                                {
                                    // Tries the column key, then RowType.Key, then
                                    // RowType.Key_Text. For row type Order and key Number that is
                                    // Number, Order.Number, then Order.Number_Text.
                                    string resourceText = this.ResourceDataManager.Get<string>(gridColumn.Key, localization.ResourceHandlerKey);
                                    if (string.IsNullOrEmpty(resourceText))
                                        resourceText = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key), localization.ResourceHandlerKey);
                                    if (string.IsNullOrEmpty(resourceText))
                                        resourceText = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, gridColumn.Key) + "_Text", localization.ResourceHandlerKey);
                                    gridColumn.Caption = this.TokenReplacer.ReplaceTokens(resourceText, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
