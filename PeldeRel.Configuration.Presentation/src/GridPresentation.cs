/*
 * Configures grid columns from attributes on the properties of the bound row type, matching each
 * column's key to a property name. FormatGrid and FormatGridCombo hide every column first, then
 * apply the ListInfoAttribute or ListDropDownInfoAttribute settings (visibility, sorting, formats,
 * styles, widths, comparers) and captions from LocalizationAttribute. DisableColumns can only hide
 * columns, for components, environments or bases the attributes require, so it belongs after
 * FormatGrid, which would otherwise show those columns again. ResetLocalization reapplies captions
 * with tokens replaced. Overloads without a type derive it from the grid's data source, and
 * overloads without a band use band 0.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Presentation.CustomComparer;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Security;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Utility;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;

#endregion

namespace PeldeRel.Configuration.Presentation
{
  /// <summary>
  /// Class to determine gridcolumn visibility based on attribute settings
  /// </summary>
  [Service(typeof(IGridPresentation), AddOnDemand = true)]
  public sealed class GridPresentation : IGridPresentation
  {
    /// <summary>
    /// Work item whose service collection supplies the resource, token and environment services on
    /// first use.
    /// </summary>
    private readonly WorkItem workItem;
    /// <summary>
    /// The three services below are resolved lazily by their properties and cached; while a lookup
    /// returns null, the next access tries again.
    /// </summary>
    private IResourceDataManager resourceDataManager;
    private IEnvironmentManager environmentManager;
    private ITokenReplacer tokenReplacer;
    /// <summary>
    /// Caches, per component name, whether the component is successfully installed and the current
    /// principal may access it, so each name is checked only once for the life of this instance.
    /// </summary>
    private readonly Dictionary<string, bool> installedComponentsDictionary = new Dictionary<string, bool>();
    /// <summary>
    /// Entries are only ever added with the value false, so any non-default InstalledEnvironment
    /// hides its column in DisableColumns.
    /// </summary>
    private readonly Dictionary<InstalledEnvironments, bool> installedEnvironmentsDictionary = new Dictionary<InstalledEnvironments, bool>();
    /// <summary>
    /// Cached reflection handle to the grid library's non-public filter-operator setter; null when
    /// it could not be found.
    /// </summary>
    private MethodInfo setFilterColumnsMethod;


    public GridPresentation([ServiceDependency] WorkItem workItem)
    {
      using (Tracer.TraceMethod(this, workItem))
      {
        this.workItem = workItem;
      }
    }

    /// <summary>
    /// Resolves the resource service from the work item on first access and keeps it for later
    /// calls.
    /// </summary>
    internal IResourceDataManager ResourceDataManager
    {
      get
      {
        using (Tracer.TraceMethod(this))
        {
          return this.resourceDataManager ?? (this.resourceDataManager = this.workItem.Services.Get<IResourceDataManager>());
        }
      }
    }

    internal ITokenReplacer TokenReplacer
    {
      get
      {
        using (Tracer.TraceMethod(this))
        {
          return this.tokenReplacer ?? (this.tokenReplacer = this.workItem.Services.Get<ITokenReplacer>());
        }
      }
    }

    internal IEnvironmentManager EnvironmentManager
    {
      get
      {
        using (Tracer.TraceMethod(this))
        {
          return this.environmentManager ?? (this.environmentManager = this.workItem.Services.Get<IEnvironmentManager>());
        }
      }
    }

    /// <summary>
    /// Looks up a non-public static SetSupportedFilterOperators method with exactly two parameters
    /// on the grid library's FilterOperatorHelper type, found through the assembly that holds
    /// ExtendedGrid.
    /// </summary>
    private MethodInfo SetFilterColumnsMethod
    {
      get
      {
        using (Tracer.TraceMethod(this))
        {
          if (this.setFilterColumnsMethod == null)
          {
            var filterOperatorHelperType = typeof(Torderel.Framework.Windows.Controls.ExtendedGrid).Assembly.GetType("Torderel.Framework.Windows.Controls.FilterOperatorHelper");
            MemberInfo[] memberInfos = filterOperatorHelperType.FindMembers(MemberTypes.All, BindingFlags.NonPublic | BindingFlags.Static, (objMemberInfo, objSearch) => objMemberInfo is MethodInfo && objMemberInfo.Name.Equals(objSearch) && ((MethodInfo)objMemberInfo).GetParameters().Length == 2, "SetSupportedFilterOperators");
            // The handle is cached only when exactly one overload matches; with none or several it
            // stays null, the search is repeated on every access, and FormatGrid skips the filter
            // setup.
            if (memberInfos.Length == 1)
            {
              this.setFilterColumnsMethod = memberInfos[0] as MethodInfo;
            }
          }

          return this.setFilterColumnsMethod;
        }
      }
    }

    #region Implementation of IGridPresentation

    /// <summary>
    /// FormatGrid
    /// </summary>
    /// <param name="extendedGridCombo"></param>
    public void FormatGridCombo(object extendedGridCombo)
    {
      using (Tracer.TraceMethod(this, extendedGridCombo))
      {
        // Anything that is not an ExtendedGridComboBox is ignored without error.
        var combo = extendedGridCombo as ExtendedGridComboBox;
        if (combo != null)
        {
          var grid = combo.DropDownControl;
          object datasource = grid.DataSource;

          // The 5 pixels are kept free of the percentage widths; a 405 px combo gives 400, so a
          // column with WidthPercent 25 gets 100 px.
          decimal width = combo.Width - 5;
          if (grid.DataSource != null)
          {
            // Unwraps nested BindingSources down to the real list, but stops right after the first
            // one that names a DataMember, because the member is then a property of that source's
            // object.
            while (datasource is BindingSource)
            {
              var bindingSource = datasource as BindingSource;
              datasource = bindingSource.DataSource;
              if (!string.IsNullOrEmpty(bindingSource.DataMember))
              {
                break;
              }
            }

            // If that source's DataSource is itself a BindingSource, its current item is the
            // object that owns the member property.
            if (datasource is BindingSource)
            {
              datasource = (datasource as BindingSource).Current;
            }

            Type dataSourceType;
            // The row type comes from the DataMember property of the outer BindingSource, else
            // from the grid's DataMember, else from the unwrapped source itself.
            if (grid.DataSource is BindingSource)
            {
              if (!string.IsNullOrEmpty(((BindingSource) grid.DataSource).DataMember))
              {
                dataSourceType = datasource.GetType().GetProperty(((BindingSource) grid.DataSource).DataMember).PropertyType;
              }
              else if (!string.IsNullOrEmpty(grid.DataMember))
              {
                dataSourceType = datasource.GetType().GetProperty(grid.DataMember).PropertyType;
              }
              else
              {
                dataSourceType = datasource.GetType();
              }
            }
            else
            {
              dataSourceType = grid.DataSource.GetType();
            }

            // A generic list such as List<Customer> is reduced to its first type argument,
            // Customer, the type whose properties carry the attributes.
            if (dataSourceType.IsGenericType)
            {
              dataSourceType = dataSourceType.GetGenericArguments()[0];
            }

            if (dataSourceType != null)
            {
              // Only the top band (0) of the drop-down grid is configured.
              IList<GridColumn> columns = grid.GetColumns(0);
              var columnSortDictionary = new SortedDictionary<int, ColumnSort>();
              var columnsDictionary = new SortedDictionary<int, GridColumn>();
              // Every column starts hidden, so only columns whose property carries a
              // ListDropDownInfoAttribute with Visible set are shown.
              foreach (GridColumn column in columns)
              {
                //wenn noch nichts am Grid gesetzt wurde

                column.Visible = false;

                // Columns whose key matches no public property of the row type stay hidden and get
                // no caption.
                PropertyInfo propertyInfo = dataSourceType.GetProperty(column.Key);
                if (propertyInfo != null)
                {
                  var attributes = propertyInfo.GetCustomAttributes(true);
                  if (attributes.Length > 0)
                  {
                    foreach (Attribute attribute in attributes)
                    {
                      var listDropDownInfo = attribute as ListDropDownInfoAttribute;
                      if (listDropDownInfo != null)
                      {
                        #region settings from attribute

                        // The attribute decides visibility; this value is also copied into the
                        // sort entries below.
                        column.Visible = listDropDownInfo.Visible;
                        // Positions fill a sorted map of columns; SortedDictionary.Add throws if
                        // two properties share the same Position.
                        if (listDropDownInfo.Position > 0)
                        {
                          columnsDictionary.Add(listDropDownInfo.Position, column);
                        }

                        // Sort entries are keyed by SortPosition, so the grid sorts by ascending
                        // position; a duplicate SortPosition makes Add throw.
                        if (listDropDownInfo.Sort)
                        {
                          if (listDropDownInfo.SortPosition > 0)
                          {
                            columnSortDictionary.Add(listDropDownInfo.SortPosition, new ColumnSort(column.Key, listDropDownInfo.Descending)
                                                                                    {
                                                                                      ShowColumn = column.Visible
                                                                                    });
                          }
                          else if (!columnSortDictionary.ContainsKey(1))
                          {
                            // A sorted column without SortPosition takes slot 1 only while it is
                            // free; later such columns are ignored, and a later explicit
                            // SortPosition 1 would then make Add throw.
                            columnSortDictionary.Add(1, new ColumnSort(column.Key, listDropDownInfo.Descending)
                                                        {
                                                          ShowColumn = column.Visible
                                                        });
                          }
                        }

                        if (!string.IsNullOrEmpty(listDropDownInfo.Format))
                        {
                          column.Format = listDropDownInfo.Format;
                        }

                        // Only "Date" and "Currency" are recognized for drop-downs; any other
                        // style text leaves the column style unchanged.
                        if (!string.IsNullOrEmpty(listDropDownInfo.Style))
                        {
                          switch (listDropDownInfo.Style)
                          {
                            case "Date":
                              column.ColumnStyle = GridColumnStyle.InputDate;
                              break;
                            case "Currency":
                              column.ColumnStyle = GridColumnStyle.Currency;
                              break;
                          }
                        }

                        // Selects how typed text is matched against cells; values not listed keep
                        // the column's existing comparer.
                        switch (listDropDownInfo.SearchStrategy)
                        {
                          case DropDownSearchStrategy.StartsWith:
                            column.GridCellTextComparer = new StartsWithGridCellTextComparer();
                            break;
                          case DropDownSearchStrategy.Contains:
                            column.GridCellTextComparer = new ContainsGridCellTextComparer();
                            break;
                          case DropDownSearchStrategy.ContainsAlphanumeric:
                            column.GridCellTextComparer = new ContainsAlphanumericGridCellTextComparer();
                            break;
                          case DropDownSearchStrategy.Identical:
                            column.GridCellTextComparer = new IdenticalGridCellTextComparer();
                            break;
                        }

                        // Only NumericAndAlphanumeric installs a comparer; other non-default
                        // values change nothing.
                        if (listDropDownInfo.SortComparer != SortComparer.Default)
                        {
                          switch (listDropDownInfo.SortComparer)
                          {
                            case SortComparer.NumericAndAlphanumeric:
                              column.SortComparer = new NumericAndAlphanumericSortComparer();
                              break;
                          }
                        }

                        // Decimal arithmetic keeps the fraction until the cast: 398 / 100 * 25 =
                        // 99.5, truncated to 99.
                        if (listDropDownInfo.WidthPercent > 0)
                        {
                          column.Width = (int) (width / 100 * listDropDownInfo.WidthPercent);
                        }

                        #endregion
                      }

                      //localization
                      var localization = attribute as LocalizationAttribute;
                      // Localization is handled independently of the list attribute, so a property
                      // may carry either or both.
                      if (localization != null)
                      {
                        // With an explicit ResourceEntry the caption is that entry, falling back
                        // to the same key with "_Text" appended; if both are empty the caption
                        // becomes empty.
                        if (!string.IsNullOrEmpty(localization.ResourceEntry))
                        {
                          string caption = ResourceDataManager.Get<string>(localization.ResourceEntry, localization.ResourceHandlerKey);
                          if (string.IsNullOrEmpty(caption))
                          {
                            caption = ResourceDataManager.Get<string>(localization.ResourceEntry + "_Text", localization.ResourceHandlerKey);
                          }

                          column.Caption = caption;
                        }
                        else
                        {
                          // Without an entry the lookup tries the column key, then "TypeName.Key",
                          // then "TypeName.Key_Text"; for type Customer and column Name that is
                          // "Name", "Customer.Name", "Customer.Name_Text".
                          string caption = ResourceDataManager.Get<string>(column.Key, localization.ResourceHandlerKey);
                          if (string.IsNullOrEmpty(caption))
                          {
                            caption = ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key), localization.ResourceHandlerKey);
                          }

                          if (string.IsNullOrEmpty(caption))
                          {
                            caption = ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key) + "_Text", localization.ResourceHandlerKey);
                          }

                          column.Caption = caption;
                        }
                      }
                    }
                  }
                }
              }

              // Sort columns go to band 0 in ascending position order, taken from the sorted keys.
              if (columnSortDictionary.Count > 0)
              {
                grid.AddSortedColumns(0, new List<ColumnSort>(columnSortDictionary.Values).ToArray());

                // Sorting can move the selected row to another index, so the combo's non-public
                // currentGridRowIndex field is set to the row's new index when the two differ; if
                // the field does not exist nothing is changed.
                if (combo.SelectedRow != null)
                {
                  FieldInfo field = combo.GetType().GetField("currentGridRowIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                  if (field != null && (int) field.GetValue(combo) != combo.SelectedRow.Index)
                  {
                    field.SetValue(combo, combo.SelectedRow.Index);
                  }
                }
              }
            }
          }
        }
      }
    }


    /// <summary>
    /// Formats a Grid with the information given in the attributes
    /// </summary>
    /// <param name="extendedGrid">
    /// The extended grid.
    /// </param>
    public void FormatGrid(object extendedGrid)
    {
      using (Tracer.TraceMethod(this, extendedGrid))
      {
        this.FormatGrid(extendedGrid, 0);
      }
    }

    /// <summary>
    /// FormatGrid
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="bandIndex"></param>
    public void FormatGrid(object extendedGrid, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, bandIndex))
      {
        // A non-ExtendedGrid argument is ignored; when no row type can be determined the grid is
        // left unchanged.
        var grid = extendedGrid as ExtendedGrid;
        if (grid == null)
        {
          return;
        }

        var type = DetermineType(grid);

        if (type != null)
        {
          this.FormatGrid(extendedGrid, type, bandIndex);
        }
      }
    }

    /// <summary>
    /// Finds the row type bound to the grid, or null when the grid has no data source; it unwraps
    /// every BindingSource layer without stopping at a DataMember.
    /// </summary>
    private static Type DetermineType(ExtendedGrid internalExtendedGrid)
    {
      using (Tracer.TraceMethod())
      {
        object datasource = internalExtendedGrid.DataSource;
        Type type = null;
        while (datasource is BindingSource)
        {
          datasource = (datasource as BindingSource).DataSource;
        }

        // A DataMember on the outer BindingSource wins over the grid's own DataMember; the member
        // is read as a property of the innermost data source.
        if (internalExtendedGrid.DataSource is BindingSource)
        {
          if (!string.IsNullOrEmpty(((BindingSource) internalExtendedGrid.DataSource).DataMember))
          {
            type = datasource.GetType().GetProperty(((BindingSource) internalExtendedGrid.DataSource).DataMember).PropertyType;
          }
          else if (!string.IsNullOrEmpty(internalExtendedGrid.DataMember))
          {
            type = datasource.GetType().GetProperty(internalExtendedGrid.DataMember).PropertyType;
          }
          else if (datasource != null)
          {
            type = datasource.GetType();
          }
          ;
        }
        else if (internalExtendedGrid.DataSource != null)
        {
          type = internalExtendedGrid.DataSource.GetType();
        }
        ;

        // Generic lists are reduced to their first type argument and arrays to their element type:
        // BindingList<Order> and Order[] both yield Order.
        if (type != null && type.IsGenericType)
        {
          type = type.GetGenericArguments()[0];
        }

        if (type != null && type.IsArray)
        {
          type = type.GetElementType();
        }
        
        return type;
      }
    }


    /// <summary>
    /// FormatGrid
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    public void FormatGrid(object extendedGrid, Type dataSourceType)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType))
      {
        this.FormatGrid(extendedGrid, dataSourceType, 0);
      }
    }

    /// <summary>
    /// FormatGrid
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    /// <param name="bandIndex"></param>
    public void FormatGrid(object extendedGrid, Type dataSourceType, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType, bandIndex))
      {
        var grid = extendedGrid as ExtendedGrid;
        if (grid != null)
        {
          // The 5 pixels are kept free of percentage widths, as in the drop-down version.
          decimal width = grid.Width - 5;
          if (dataSourceType != null)
          {
            // Only the requested band is formatted; nested bands need their own calls with their
            // own row types.
            IList<GridColumn> columns = grid.GetColumns(bandIndex);
            var columnSortList = new List<ColumnSort>();
            var columnsDictionary = new SortedDictionary<int, GridColumn>();

            // Each column starts hidden and out of the settings dialog, so columns without a
            // ListInfoAttribute stay hidden and cannot be enabled by the user.
            foreach (GridColumn column in columns)
            {
              column.Visible = false;
              column.ExcludeFromSettingsDialog = true;

              PropertyInfo propertyInfo = dataSourceType.GetProperty(column.Key);
              if (propertyInfo != null)
              {
                var columnType = propertyInfo.PropertyType;
                // For generic property types such as Nullable<DateTime>, the filter operators are
                // set for the underlying type (DateTime) through the reflected helper, when it was
                // found.
                if (columnType.IsGenericType)
                {
                  columnType = columnType.GetGenericArguments()[0];
                  if (this.SetFilterColumnsMethod != null)
                  {
                    this.SetFilterColumnsMethod.Invoke(null, new object[] { column.PlatformObject, columnType });
                  }
                }

                // Attributes are read including inherited ones; LocalizationAttribute is handled
                // below in the same loop, independently of ListInfoAttribute.
                var attributes = propertyInfo.GetCustomAttributes(true);
                if (attributes != null && attributes.Length > 0)
                {
                  foreach (Attribute attribute in attributes)
                  {
                    var listInfo = attribute as ListInfoAttribute;
                    if (listInfo != null)
                    {

                      #region settings from attribute

                      // A column in the settings dialog is exactly one the attribute makes
                      // visible.
                      column.Visible = listInfo.Visible;
                      column.ExcludeFromSettingsDialog = !listInfo.Visible;

                      //wichtig: die Berechnung muss vor dem Convert im DataBinding stattfinden
                      Type propertyType = column.DataType;
                      // Nullable column types are unwrapped, so int? gets the same aggregates as
                      // int.
                      if (propertyType.IsGenericType)
                      {
                        propertyType = propertyType.GetGenericArguments()[0];
                      }

                      // Numeric types allow count, average, max, min and sum; DateTime allows
                      // count, max and min; every other type allows only count.
                      if (propertyType == typeof(decimal)
                          || propertyType == typeof(double)
                          || propertyType == typeof(float)
                          || propertyType == typeof(short)
                          || propertyType == typeof(int)
                          || propertyType == typeof(long))
                      {
                        column.AllowCountCalculation = true;
                        column.AllowAverageCalculation = true;
                        column.AllowMaxCalculation = true;
                        column.AllowMinCalculation = true;
                        column.AllowSumCalculation = true;
                      }
                      else if (propertyType == typeof(DateTime))
                      {
                        column.AllowCountCalculation = true;
                        column.AllowMaxCalculation = true;
                        column.AllowMinCalculation = true;
                      }
                      else
                      {
                        column.AllowCountCalculation = true;
                      }

                      //hartcodierter workaround: CheckBox statt TextBox f端r bool Werte
                      if (propertyType == typeof(bool))
                      {
                        if (grid.ReadOnly /*Grid muss in einem Editmodus sein, ist aber readonly*/)
                        {
                          //CheckBoxes are not cell editable if Grid is in ReadOnlyMode (not Memo-conform)
                          //Workaround: Grid into edit mode and deactivate Column
                          //It cannot be assured the Grid is in an edit mode, because of the designer
                          //I.e. 'Administrationsassistent_de_DE'
                          column.CellActivation = Activation.Disabled;
                        }

                        // Bool columns are shown as check boxes; on a read-only grid they are
                        // additionally disabled.
                        column.GridCellDisplayStyle = GridCellDisplayStyle.CheckBox;
                      }

                      // Maps the attribute's alignment to the grid's Near/Far/Center; other values
                      // keep the current alignment.
                      switch (listInfo.DataAlignment)
                      {
                        case ColumnAlignment.Left:
                          column.DataAlignment = Alignment.Near;
                          break;

                        case ColumnAlignment.Right:
                          column.DataAlignment = Alignment.Far;
                          break;

                        case ColumnAlignment.Center:
                          column.DataAlignment = Alignment.Center;
                          break;
                      }

                      // Row styling depends on the rows present now, so it only affects data
                      // already bound when FormatGrid runs.
                      if (listInfo.ConditionValue != null)
                      {
                        ApplyConditionalFormat(grid, column, listInfo.ConditionValue, listInfo.ConditionStyle);
                      }

                      // Sort columns are collected in the order the grid returns its columns, not
                      // by any attribute position.
                      if (listInfo.Sort)
                      {
                        columnSortList.Add(new ColumnSort(column.Key, listInfo.Descending));
                      }

                      // The style block below runs after this, so "DateTime", "Time" and
                      // "Currency" replace any Format given here: Format "dd.MM" with Style "Time"
                      // ends up as "t".
                      if (!string.IsNullOrEmpty(listInfo.Format))
                      {
                        column.Format = listInfo.Format;
                      }

                      if (!string.IsNullOrEmpty(listInfo.Style))
                      {
                        switch (listInfo.Style)
                        {
                          case "Date":
                            column.ColumnStyle = GridColumnStyle.InputDate;
                            break;
                          case "DateTime":
                            column.ColumnStyle = GridColumnStyle.InputDateTime;
                            column.Format = "g";
                            break;
                          case "Time":
                            column.ColumnStyle = GridColumnStyle.InputTime;
                            column.Format = "t";
                            break;
                          case "Currency":
                            column.ColumnStyle = GridColumnStyle.Currency;
                            column.Format = "F";
                            break;
                        }
                      }

                      //Wichtig: auch wenn bereits feststeht das die Spalte nicht angezeigt wird, die gesamte Formatierung durchlaufen wird
                      //sonst wird das Layout wieder auventuell ungleich der Formatstrings beim DataBinding

                      if (listInfo.ValueMember && bandIndex == 0)
                      {
                        // Only band 0 can set the grid's value member; with several marked
                        // properties the last one processed wins.
                        grid.ValueMember = column.Key;
                      }

                      if (listInfo.SortComparer != SortComparer.Default)
                      {
                        switch (listInfo.SortComparer)
                        {
                          case SortComparer.NumericAndAlphanumeric:
                            column.SortComparer = new NumericAndAlphanumericSortComparer();
                            break;
                        }
                      }

                      // Example: grid width 305 gives 300, and WidthPercent 40 yields 300 / 100 *
                      // 40 = 120 px.
                      if (listInfo.WidthPercent > 0)
                      {
                        column.Width = (int)(width / 100 * listInfo.WidthPercent);
                      }

                      #endregion
                    }

                    //localization
                    var localization = attribute as LocalizationAttribute;
                    if (localization != null)
                    {
                      // Caption lookup tries ResourceEntry, then ResourceEntry + "_Text"; the
                      // caption is assigned even when both are empty.
                      if (!string.IsNullOrEmpty(localization.ResourceEntry))
                      {
                        string caption = this.ResourceDataManager.Get<string>(localization.ResourceEntry, localization.ResourceHandlerKey);
                        if (string.IsNullOrEmpty(caption))
                        {
                          caption = this.ResourceDataManager.Get<string>(localization.ResourceEntry + "_Text", localization.ResourceHandlerKey);
                        }

                        column.Caption = caption;
                      }
                      else
                      {
                        // Fallback chain: column key, then "TypeName.Key", then
                        // "TypeName.Key_Text", where TypeName is the simple name of
                        // dataSourceType.
                        string caption = this.ResourceDataManager.Get<string>(column.Key, localization.ResourceHandlerKey);
                        if (string.IsNullOrEmpty(caption))
                        {
                          caption = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key), localization.ResourceHandlerKey);
                        }

                        if (string.IsNullOrEmpty(caption))
                        {
                          caption = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key) + "_Text", localization.ResourceHandlerKey);
                        }
                        column.Caption = caption;
                      }


                    }

                  }
                }
              }
            }

            if (columnSortList.Count > 0)
            {
              // Sort columns are added to the band that was formatted.
              grid.AddSortedColumns(bandIndex, columnSortList.ToArray());
            }


            // Assigns consecutive display indexes in ascending key order of columnsDictionary.
            int displayIndex = 0;
            foreach (GridColumn gridColumn in columnsDictionary.Values)
            {
              gridColumn.DisplayIndex = displayIndex++;
            }
          }
        }
      }
    }


    /// <summary>
    /// Applies conditional format to cells of a column
    /// </summary>
    /// <param name="grid">
    /// grid on which to allpy format
    /// </param>
    /// <param name="column">
    /// column for which to apply format
    /// </param>
    /// <param name="conditionValue">
    /// condition cell value to apply format
    /// </param>
    /// <param name="conditionStyle">
    /// text style to apply on apply
    /// </param>
    private static void ApplyConditionalFormat(ExtendedGrid grid, GridColumn column, string conditionValue, FormatStyles conditionStyle)
    {
      using (Tracer.TraceMethod(grid, column, conditionValue, conditionStyle))
      {
        // The rows are enumerated from band 0 only, whichever band the column belongs to.
        if (grid == null)
        {
          return;
        }

        // A row matches when conditionValue.Equals returns true for the cell value, which for a
        // string means the cell holds an equal string; cells of other types never match.
        var gridRows = grid.GetRows(0).Select(gridRow => new
                                                         {
                                                           gridRow,
                                                           cellValue = gridRow.GetCellValue(column)
                                                         })
                                                         .Where(c => conditionValue.Equals(c.cellValue))
                                                         .Select(c => c.gridRow);
        // Each matching row gets all four font flags set from the style: Bold | Italic yields bold
        // and italic true, strikeout and underline false.
        foreach (GridRow row in gridRows)
        {
          row.Italic = (((conditionStyle & FormatStyles.Italic) == FormatStyles.Italic));
          row.Bold = (((conditionStyle & FormatStyles.Bold) == FormatStyles.Bold));
          row.Strikeout = (((conditionStyle & FormatStyles.Strikeout) == FormatStyles.Strikeout));
          row.Underline = (((conditionStyle & FormatStyles.Underline) == FormatStyles.Underline));
        }
      }
    }

    /// <summary>
    /// DisableColumns
    /// </summary>
    /// <param name="extendedGrid"></param>
    public void DisableColumns(object extendedGrid)
    {
      using (Tracer.TraceMethod(this, extendedGrid))
      {
        this.DisableColumns(extendedGrid, 0);
      }
    }

    /// <summary>
    /// DisableColumns
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="bandIndex"></param>
    public void DisableColumns(object extendedGrid, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, bandIndex))
      {
        // A non-ExtendedGrid argument, or a grid whose row type cannot be determined, is left
        // unchanged.
        var grid = extendedGrid as ExtendedGrid;
        if (grid == null)
        {
          return;
        }

        var type = DetermineType(grid);

        if (type != null)
        {
          this.DisableColumns(extendedGrid, type, bandIndex);
        }
      }
    }

    /// <summary>
    /// DisableColumns
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    public void DisableColumns(object extendedGrid, Type dataSourceType)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType))
      {
        this.DisableColumns(extendedGrid, dataSourceType, 0);
      }
    }

    /// <summary>
    /// DisableColumns
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    /// <param name="bandIndex"></param>
    public void DisableColumns(object extendedGrid, Type dataSourceType, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType, bandIndex))
      {
        var grid = extendedGrid as ExtendedGrid;
        // This method only ever hides columns and never sets Visible to true.
        if (grid == null || dataSourceType == null)
        {
          return;
        }

        IList<GridColumn> columns = grid.GetColumns(bandIndex);
        foreach (GridColumn column in columns)
        {
          // Columns without a matching property are left exactly as they are.
          PropertyInfo propertyInfo = dataSourceType.GetProperty(column.Key);
          if (propertyInfo == null)
          {
            continue;
          }

          // A property without ListInfoAttribute hides its column and removes it from the settings
          // dialog.
          var attributes = propertyInfo.GetCustomAttributes(typeof (ListInfoAttribute), true);
          if (attributes.Length == 0)
          {
            column.Visible = false;
            column.ExcludeFromSettingsDialog = true;
            continue;
          }

          foreach (ListInfoAttribute attribute in attributes)
          {
            // The settings dialog offers only columns the attribute declares visible.
            column.ExcludeFromSettingsDialog = attribute == null || !attribute.Visible;
            if (attribute != null)
            {
              bool shouldBeVisible = attribute.Visible;
              // With a required component, visibility is whether it is successfully installed and
              // the current thread principal has application access to it; the result is cached
              // per component name.
              if (!string.IsNullOrEmpty(attribute.InstalledComponent))
              {
                if (!this.installedComponentsDictionary.ContainsKey(attribute.InstalledComponent))
                {
                  // The cast assumes Thread.CurrentPrincipal is of the application's principal
                  // type; any other principal makes the cast throw.
                  bool isComponentInstalled = this.EnvironmentManager.GetComponent(attribute.InstalledComponent)?.IsSuccessfullyInstalled() == true && ((NukoPrincipal) Thread.CurrentPrincipal).ApplicationAccessAllowed(attribute.InstalledComponent);
                  this.installedComponentsDictionary.Add(attribute.InstalledComponent, isComponentInstalled);
                }

                shouldBeVisible = this.installedComponentsDictionary[attribute.InstalledComponent];
              }

              // Once hidden, the environment check is skipped; a non-default environment reads a
              // cached value that is always false here.
              if (shouldBeVisible && attribute.InstalledEnvironment != InstalledEnvironments.Default)
              {
                if (!this.installedEnvironmentsDictionary.ContainsKey(attribute.InstalledEnvironment))
                {
                  this.installedEnvironmentsDictionary.Add(attribute.InstalledEnvironment, false);
                }

                shouldBeVisible = this.installedEnvironmentsDictionary[attribute.InstalledEnvironment];
              }

              // Any non-default InstalledEoBasis hides the column.
              if (shouldBeVisible && attribute.InstalledEoBasis != InstalledEoBasis.Default)
              {
                shouldBeVisible = false;
              }

              // Hidden columns are also removed from the settings dialog so the user cannot show
              // them again.
              if (!shouldBeVisible)
              {
                column.Visible = false;
                column.ExcludeFromSettingsDialog = true;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// ResetLocalization
    /// </summary>
    /// <param name="extendedGrid"></param>
    public void ResetLocalization(object extendedGrid)
    {
      using (Tracer.TraceMethod(this, extendedGrid))
      {
        this.ResetLocalization(extendedGrid, 0);
      }
    }

    /// <summary>
    /// ResetLocalization
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="bandIndex"></param>
    public void ResetLocalization(object extendedGrid, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, bandIndex))
      {
        // A non-ExtendedGrid argument, or a grid whose row type cannot be determined, is left
        // unchanged.
        var grid = extendedGrid as ExtendedGrid;
        if (grid == null)
        {
          return;
        }

        var type = DetermineType(grid);

        if (type != null)
        {
          this.ResetLocalization(extendedGrid, type, bandIndex);
        }
      }
    }

    /// <summary>
    /// ResetLocalization
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    public void ResetLocalization(object extendedGrid, Type dataSourceType)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType))
      {
        this.ResetLocalization(extendedGrid, dataSourceType, 0);
      }
    }

    /// <summary>
    /// ResetLocalization
    /// </summary>
    /// <param name="extendedGrid"></param>
    /// <param name="dataSourceType"></param>
    /// <param name="bandIndex"></param>
    public void ResetLocalization(object extendedGrid, Type dataSourceType, int bandIndex)
    {
      using (Tracer.TraceMethod(this, extendedGrid, dataSourceType, bandIndex))
      {
        var grid = extendedGrid as ExtendedGrid;

        if (grid == null)
        {
          return;
        }
        if (dataSourceType == null)
        {
          return;
        }

        // Only the given band is relocalized; captions of other bands are untouched.
        IList<GridColumn> columns = grid.GetColumns(bandIndex);
        foreach (GridColumn column in columns)
        {
          PropertyInfo propertyInfo = dataSourceType.GetProperty(column.Key);
          if (propertyInfo != null)
          {
            object[] propertyAttributes = propertyInfo.GetCustomAttributes(typeof(LocalizationAttribute), true);
            // Captions are rebuilt only for properties with exactly one LocalizationAttribute;
            // others keep their current caption.
            if (propertyAttributes.Length == 1)
            {
              var localizations = propertyAttributes.Cast<LocalizationAttribute>().Where(localization => localization != null);
              foreach (LocalizationAttribute localization in localizations)
              {
                // Same lookup order as FormatGrid: ResourceEntry, then ResourceEntry + "_Text".
                if (!string.IsNullOrEmpty(localization.ResourceEntry))
                {
                  string fieldResource = this.ResourceDataManager.Get<string>(localization.ResourceEntry, localization.ResourceHandlerKey);
                  if (string.IsNullOrEmpty(fieldResource))
                  {
                    fieldResource = this.ResourceDataManager.Get<string>(localization.ResourceEntry + "_Text", localization.ResourceHandlerKey);
                  }

                  // Unlike FormatGrid, the resolved text is passed through the token replacer,
                  // with null as the second argument, before it becomes the caption.
                  fieldResource = this.TokenReplacer.ReplaceTokens(fieldResource, null);
                  column.Caption = fieldResource;
                }
                else
                {
                  // Fallback chain: column key, then "TypeName.Key", then "TypeName.Key_Text",
                  // followed by the same token replacement.
                  string fieldResource = this.ResourceDataManager.Get<string>(column.Key, localization.ResourceHandlerKey);
                  if (string.IsNullOrEmpty(fieldResource))
                  {
                    fieldResource = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key), localization.ResourceHandlerKey);
                  }

                  if (string.IsNullOrEmpty(fieldResource))
                  {
                    fieldResource = this.ResourceDataManager.Get<string>(string.Format("{0}.{1}", dataSourceType.Name, column.Key) + "_Text", localization.ResourceHandlerKey);
                  }

                  fieldResource = this.TokenReplacer.ReplaceTokens(fieldResource, null);
                  column.Caption = fieldResource;
                }
              }
            }
          }
        }
      }
    }

    #endregion
  }
}
