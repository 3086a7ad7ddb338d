/*
 * Holds a report list in memory as a fixed number of columns with headers, plus rows of typed
 * values filled cell by cell. InitializeDataColumns fixes the column count (1 to 100). Headers are
 * placed by position and kept sorted by it. Values must be added in column order: column 0 starts
 * a new row, and higher columns write into the last row. ColumnHeaders and ColumnValues expose the
 * headers and rows that the export service writes out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Microparts;



namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
  /// <summary>
  ///   Dms report list model
  /// </summary>
  [MicropartItem(typeof (IDmsReportListModel))]
  public sealed class DmsReportListModel : IDmsReportListModel
  {
    #region Public properties (interface: 'IDmsReportListModel')

    /// <summary>
    ///   The column headers (without data)
    /// </summary>
    /// <returns>The headers (without data)</returns>
    public IEnumerable<ReportListColumnHeader> ColumnHeaders
    {
      // Headers come out in ascending Position order, because AddColumnHeader re-sorts the list
      // after every add.
      [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
      get { return DataColumnHeaders.AsEnumerable(); }
    }

    /// <summary>
    ///   The column values
    /// </summary>
    /// <returns>The values rows</returns>
    public IEnumerable<ReportListColumnValue[]> ColumnValues
    {
      // Rows come out in the order column 0 created them.
      [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
      get { return DataRows.AsEnumerable(); }
    }

    #endregion

    #region Interface implementation (interface: 'IDmsReportListModel')

    /// <summary>
    // Setup
    /// </summary>
    /// <param name = "numberOfColumns">Number of columns</param>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    public void InitializeDataColumns(int numberOfColumns)
    {
      // Accepts 1 to MaxNumberOfDataColumns, e.g. 0 or 101 throw.
      if( (numberOfColumns <= 0) || (numberOfColumns > MaxNumberOfDataColumns) )
      {
        throw new DmsAppComponentsBusinessException("Invalid number of columns");
      }

      DataColumnCount = numberOfColumns;
      // Only allocates a list if none exists yet. Headers added earlier are kept.
      InstantiateDataHeadersList(numberOfColumns);
    }

    /// <summary>
    ///   Add a new header for a new column, the headers are kept ordered by position
    /// </summary>
    /// <param name = "position">The header position</param>
    /// <param name = "caption">The caption string</param>
    /// <param name = "typeOfData">The type of data</param>
    /// <param name = "tag">Then tag object</param>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    public void AddColumnHeader(int position, string caption, Type typeOfData = null, object tag = null)
    {
      ReportListColumnHeader hdr = new ReportListColumnHeader
                                     {
                                       Position = position,
                                       Title = caption,
                                       DataType = typeOfData,
                                       Tag = tag
                                     };
      // The list is replaced by a newly sorted copy after each add. OrderBy is stable, so headers
      // with equal positions keep their insertion order.
      DataColumnHeaders.Add(hdr);
      DataColumnHeaders = DataColumnHeaders.OrderBy( columndHdr => columndHdr.Position ).ToList();
    }

    /// <summary>
    // Setup a header for a column at index ... if there is no header it will be created
    /// </summary>
    /// <param name = "columnIndex">The column's index</param>
    /// <param name = "columnTitle">The column's title</param>
    /// <param name = "typeOfData">The type of data</param>
    /// <param name = "tag">Then tag object</param>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    public void SetColumnHeader(int columnIndex, string columnTitle, Type typeOfData = null, object tag = null)
    {
      // The index must lie in 0 to DataColumnCount−1.
      GuardColumnIndex(columnIndex);
      
      // A header is looked up by its position, so headers may be set in any order. For example,
      // with headers at 0 and 1, index 2 is not
      // found, gets added, and is then found by the second lookup.
      ReportListColumnHeader hdr = GetColumnHeaderForIndex(columnIndex);
      if( hdr == null )
      {
        AddColumnHeader(columnIndex, columnTitle, typeOfData, tag);
        hdr = GetColumnHeaderForIndex(columnIndex);
      }

      if( hdr != null )
      {
        // Only Title and DataType are updated on an existing header. Its Tag keeps the value it
        // was created with.
        hdr.Title = columnTitle;
        hdr.DataType = typeOfData;
      }
      else
      {
        throw new DmsAppComponentsBusinessException("NO column-header element");
      }
    }

    /// <summary>
    // Add Data for a column at index ... if there is no data-row it will be created
    /// </summary>
    /// <param name = "columnIndex">The column's index</param>
    /// <param name = "data">The column's data</param>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    public void AddColumnValue<TData>(int columnIndex, TData data)
    {
      // Calls must follow the row order. A nonzero index before any column-0 call makes Last() on
      // the empty row list throw InvalidOperationException.
      GuardColumnIndex(columnIndex);

      ReportListColumnValue[] dataRow = GetCurrentDataRow(columnIndex);
      if( dataRow != null )
      {
        // For example, with 3 columns, the calls (0,"a"), (1,5), (2,x), (0,"b") give two rows: the
        // first full, and the second holding only column 0.
        FillDataColumnInDataRow(dataRow, columnIndex, data);
      }
      else
      {
        throw new DmsAppComponentsBusinessException(string.Format(CultureInfo.CurrentCulture, "NO current data-row! ({0})", columnIndex));
      }
    }
    #endregion

    #region Private properties

    /// <summary>
    ///   The number of columns 
    /// </summary>
    /// <returns>int: number-of-columns</returns>
    private int DataColumnCount
    {
      get
      {
        // Zero means no count was set. The header count is then used and cached, but while there
        // are no headers it stays 0 and is recomputed on each access.
        if( _dataColumnCount == 0 )
        {
          if( DataColumnHeaders != null )
          {
            _dataColumnCount = DataColumnHeaders.Count;
          }
          else
          {
            throw new DmsAppComponentsBusinessException("cannot access DataColumnCount -> NO headers!");
          }
        }
        return _dataColumnCount;
      }
      set { _dataColumnCount = value; }
    }

    /// <summary>
    ///   The data column headers
    /// </summary>
    /// <returns>The headers (without data)</returns>
    private IList<ReportListColumnHeader> DataColumnHeaders
    {
      get
      {
        // Created on first access, so this getter never returns null.
        if( _dataColumnHeaders == null )
        {
          _dataColumnHeaders = new List<ReportListColumnHeader>();
        }

        return _dataColumnHeaders;
      }
      set { _dataColumnHeaders = value; }
    }

    /// <summary>
    ///   The data column-value rows
    /// </summary>
    /// <returns>The values with data</returns>
    private IList<ReportListColumnValue[]> DataRows
    {
      get
      {
        if( _dataRows == null )
        {
          _dataRows = new List<ReportListColumnValue[]>();
        }

        return _dataRows;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    ///   Guard column index for 'column-index' out of range
    /// </summary>
    /// <param name = "columnIndex">The index</param>
    private void GuardColumnIndex(int columnIndex)
    {
      if( (columnIndex < 0) || (columnIndex >= DataColumnCount) )
      {
        throw new DmsAppComponentsBusinessException("invalid column-index!");
      }
    }

    /// <summary>
    ///   Instantiate data list with known number of elements
    /// </summary>
    /// <param name = "numberOfColumns">The number of column headers to be instantiated (empty)</param>
    private void InstantiateDataHeadersList(int numberOfColumns)
    {
      // The column count only presets the capacity. No headers are created here.
      if( _dataColumnHeaders == null )
      {
        _dataColumnHeaders = new List<ReportListColumnHeader>(numberOfColumns);
      }
    }

    /// <summary>
    ///   Find column Header instance, if any
    /// </summary>
    /// <param name = "columnIndex">The column's index</param>
    /// <returns>found or <null></returns>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    private ReportListColumnHeader GetColumnHeaderForIndex(int columnIndex)
    {
      ReportListColumnHeader hdr = null;
      // SingleOrDefault gives null when no header has this position, and throws when more than one has it.
      if( DataColumnHeaders.Count > 0 )
      {
        hdr = DataColumnHeaders
          .SingleOrDefault(columnHdr => columnHdr.Position == columnIndex);
      }
      return hdr;
    }

    /// <summary>
    ///   Find last Data instance, if any
    /// </summary>
    /// <param name = "columnIndex">The column's index</param>
    /// <returns>found or <null></returns>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    private ReportListColumnValue[] GetCurrentDataRow(int columnIndex)
    {
      ReportListColumnValue[] dataRow;
      // Column 0 always appends a new row array sized DataColumnCount. Cells that are never filled
      // stay null.
      if( columnIndex == 0 )
      {
        dataRow = new ReportListColumnValue[DataColumnCount];
        DataRows.Add(dataRow);
      }
      else
      {
        dataRow = DataRows.Last();
      }

      return dataRow;
    }

    /// <summary>
    ///   Fill Data for a column at index
    /// </summary>
    /// <param name = "currentDataRow">instance of current data-value</param>
    /// <param name = "columnIndex">The column's index</param>
    /// <param name = "data">The data to be stored for the column</param>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "out of responsibility")]
    private void FillDataColumnInDataRow<TData>(ReportListColumnValue[] currentDataRow, int columnIndex, TData data)
    {
      if( currentDataRow == null )
        throw new ArgumentNullException("currentDataRow", "currentDataRow is <null>");

      // Writing the same column twice in one row reuses the cell, and the last write wins.
      if( currentDataRow[columnIndex] == null )
      {
        currentDataRow[columnIndex] = new ReportListColumnValue
                                        {
                                          Position = columnIndex,
                                          Value = data,
                                          ValueType = typeof (TData)
                                        };
      }
      else
      {
        currentDataRow[columnIndex].Position = columnIndex;
        currentDataRow[columnIndex].Value = data;
        currentDataRow[columnIndex].ValueType = typeof (TData);
      }
    }

    #endregion

    #region Private variables

    /// <summary>
    /// Upper bound checked by InitializeDataColumns.
    /// </summary>
    private const int MaxNumberOfDataColumns = 100;

      /// <summary>
      /// Zero means no count was set yet. DataColumnCount then falls back to the number of headers.
      /// </summary>
      private int _dataColumnCount;
      private IList<ReportListColumnHeader> _dataColumnHeaders;
      private IList<ReportListColumnValue[]> _dataRows;

    #endregion
  }
}
