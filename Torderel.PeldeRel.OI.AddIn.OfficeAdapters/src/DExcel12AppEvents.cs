using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Implements the custom event class for the <see cref="Application"/> class.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00024413-0000-0000-C000-000000000046")]
    [ComVisible(true)]
    [GeneratedCode("VSTO", "1.0.0.0")]
    public interface DExcel12AppEvents
    {
        [DispId(1565)]
        void NewWorkbook([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1558)]
        void SheetSelectionChange([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] Range oTarget);

        [DispId(1559)]
        void SheetBeforeDoubleClick([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] Range oTarget, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(1560)]
        void SheetBeforeRightClick([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] Range oTarget, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(1561)]
        void SheetActivate([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet);

        [DispId(1562)]
        void SheetDeactivate([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet);

        [DispId(1563)]
        void SheetCalculate([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet);

        [DispId(1564)]
        void SheetChange([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] Range oTarget);

        [DispId(1567)]
        void WorkbookOpen([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1568)]
        void WorkbookActivate([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1569)]
        void WorkbookDeactivate([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1570)]
        void WorkbookBeforeClose([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(1571)]
        void WorkbookBeforeSave([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.VariantBool)] bool SaveUI, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(1572)]
        void WorkbookBeforePrint([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(1573)]
        void WorkbookNewSheet([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.IDispatch)] object oSheet);

        [DispId(1574)]
        void WorkbookAddinInstall([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1575)]
        void WorkbookAddinUninstall([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb);

        [DispId(1554)]
        void WindowResize([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] Window oWn);

        [DispId(1556)]
        void WindowActivate([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] Window oWn);

        [DispId(1557)]
        void WindowDeactivate([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] Window oWn);

        [DispId(1854)]
        void SheetFollowHyperlink([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] Hyperlink oTarget);

        [DispId(2157)]
        void SheetPivotTableUpdate([In, MarshalAs(UnmanagedType.IDispatch)] object oSheet, [In, MarshalAs(UnmanagedType.Interface)] PivotTable oTarget);

        [DispId(2160)]
        void WorkbookPivotTableCloseConnection([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] PivotTable oTarget);

        [DispId(2161)]
        void WorkbookPivotTableOpenConnection([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] PivotTable oTarget);

        [DispId(2289)]
        void WorkbookSync([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In] MsoSyncEventType SyncType);

        [DispId(2290)]
        void WorkbookBeforeXmlImport([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] XmlMap oMap, [In] string sUrl, [In, MarshalAs(UnmanagedType.VariantBool)] bool IsRefresh, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(2291)]
        void WorkbookAfterXmlImport([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] XmlMap oMap, [In, MarshalAs(UnmanagedType.VariantBool)] bool IsRefresh, [In] XlXmlImportResult Result);

        [DispId(2292)]
        void WorkbookBeforeXmlExport([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] XmlMap oMap, [In] string sUrl, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);

        [DispId(2293)]
        void WorkbookAfterXmlExport([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In, MarshalAs(UnmanagedType.Interface)] XmlMap oMap, [In] string sUrl, [In] XlXmlExportResult Result);

        [DispId(2611)]
        void WorkbookRowsetComplete([In, MarshalAs(UnmanagedType.Interface)] _Workbook oWb, [In] string sDesciption, [In] string sSheet, [In, MarshalAs(UnmanagedType.VariantBool)] bool Success);

        [DispId(2612)]
        void AfterCalculate();
    }
}
