/*
 * IDmsReportListModel of the app components.
 */
using System.Collections.Generic;
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// A table for the report list: headers as ReportListColumnHeader, and rows as arrays of
    /// ReportListColumnValue.
    /// </summary>
    public interface IDmsReportListModel
    {
        IEnumerable<ReportListColumnHeader> ColumnHeaders { get; }
        IEnumerable<ReportListColumnValue[]> ColumnValues { get; }
        void InitializeDataColumns(int numberOfColumns);
        /// <summary>
        /// AddColumnHeader takes a position and SetColumnHeader a column index; both take an
        /// optional type and tag that are null when left out.
        /// </summary>
        void AddColumnHeader(int position, string caption, Type typeOfData = null, object tag = null);
        void SetColumnHeader(int columnIndex, string columnTitle, Type typeOfData = null, object tag = null);
        /// <summary>
        /// TData is fixed at the call site, so the value keeps its static type up to the
        /// implementation.
        /// </summary>
        void AddColumnValue<TData>(int columnIndex, TData data);
    }
}
