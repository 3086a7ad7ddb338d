/*
 * Declares a subset of the Excel COM object model so the translation helper can drive it through
 * IDispatch: fonts, cell ranges, sheet collections and workbook collections. Each interface is
 * matched to its COM counterpart by its Guid, and TypeIdentifier lets the runtime treat it as
 * equivalent to another declaration with the same GUID. Members carry DispId values that identify
 * them to dispatch calls, and values of varying type travel as VARIANTs through
 * MarshalAs(UnmanagedType.Struct). A Range reaches cells through its indexer, formatting through
 * Font and sizing through AutoFit. Warning 1591 about missing XML comments is switched off around
 * the declarations.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    /// <summary>
    /// Represents the font object.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "Part of the Office API.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Part of the Office API.")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("0002084D-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface Font
    {
        /// <summary>
        /// Gets or sets if the Font object is bold. Value can be true, false, or null if all cells in the specified text selection are not the same bold value (mixed bold values). Read/write.
        /// </summary>
        [DispId(96)]
        object Bold
        {
            // Bold is typed object because it travels as a VARIANT that can hold true, false or
            // null, and the getter marshals it out in that form.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(96)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

            // The setter passes the value in as a VARIANT, so a plain bool is boxed and converted
            // on the way.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(96)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// Represents a range of cells. Cells include single cell as well as rows, columns or range of cells. Use the Range property of the Worksheet object to return a Range object.
    /// Use Range(arg), where arg is the name of the range, to return a single-cell range.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "Part of the Office API.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Part of the Office API.")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [SuppressMessage("Microsoft.Design", "CA1013:OverloadOperatorEqualityOnOverloadingAddAndSubtract", Justification = "Part of the Office API.")]
    [TypeIdentifier()]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// Gets the Font object that represents the font of the specified object. Read-only Font object.
        /// </summary>
        [DispId(146)]
        Font Font
        {
            // The result is marshaled as an interface pointer and typed as the Font interface
            // above, so a range's bold setting is reached as range.Font.Bold.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(146)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Gets the Range object that represents all the columns on the worksheet. Read-only Range object.
        /// </summary>
        [DispId(241)]
        Range Columns
        {
            // Yields another Range, so members such as AutoFit and Font can be chained onto the
            // result.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(241)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Gets the Range object that represents an entire row of cells. Read-only Range object.
        /// </summary>
        [DispId(247)]
        Range EntireRow
        {
            // Also returns a Range, so a cell's whole row can be formatted through Font or resized
            // with AutoFit.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(247)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId 0 makes this the COM default member. IndexerName exposes the indexer to other
        /// .NET languages as _Default instead of Item.
        /// </summary>
        [DispId(0)]
        [IndexerName("_Default")]
        object this[[In, Optional][MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional][MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            // Both indexes are optional VARIANTs, so numbers, strings or a single argument alone
            // can be passed. The result comes back as a VARIANT boxed in object.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

            // Assignment uses the same dispatch member, with the new value and both indexes passed
            // in as VARIANTs.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In()]
            [param: Optional()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Changes the width of the columns or the height of the rows in the range to achieve the best fit.
        /// </summary>
        /// <returns><para>Returns a Variant value that represents the auto-fit range.</para></returns>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(237)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Part of the Office API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
        object AutoFit();
    }

    /// <summary>
    /// Represents the collection of the sheets in a single worksheet or in all worksheets in the workbook (the Sheets collection includes worksheets and macro sheets).
    /// </summary>
    [Guid("000208D7-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "Part of the interface of the office library.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
    [ComImport()]
    [DefaultMember("_Default")]
    [TypeIdentifier()]
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces", Justification = "Part of the Office API.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(4) makes the marshaller insert the current thread's locale ID as
        /// unmanaged argument 4, after Before, After, Count and Type. All four are optional
        /// VARIANTs, and the new sheet comes back as an untyped IDispatch object.
        /// </summary>
        [LCIDConversion((int)4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(181)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Part of the Office API.")]
        object Add([In, Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional][MarshalAs(UnmanagedType.Struct)] object After, [In, Optional][MarshalAs(UnmanagedType.Struct)] object Count, [In, Optional][MarshalAs(UnmanagedType.Struct)] object Type);
    }

    /// <summary>
    /// An object that represents a collection of all the Workbook objects currently open in Microsoft Excel.
    /// </summary>
    [Guid("000208DB-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "Part of the Office API.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
    [ComImport()]
    [DefaultMember("_Default")]
    [TypeIdentifier()]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Here the locale ID is inserted at position 1, right after Template. Unlike Sheets.Add,
        /// the result is marshaled as an interface pointer and typed as Workbook.
        /// </summary>
        [LCIDConversion(((int)(1)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(181)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Part of the Office API.")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Part of the Office API.")]
        Workbook Add([In, Optional][MarshalAs(UnmanagedType.Struct)] object Template);
    }

#pragma warning restore 1591
}
