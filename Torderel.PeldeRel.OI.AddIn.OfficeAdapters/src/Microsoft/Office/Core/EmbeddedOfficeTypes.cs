/*
 * Declares local COM interop definitions for office document properties and three office
 * enumerations. The TypeIdentifier attribute lets the runtime treat each of them as equivalent to
 * the library type with the same GUID or identifier. DocumentProperties is a collection whose
 * enumerator is marshalled from a COM enumerator, and each DocumentProperty has a Name and a
 * default Value.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// DefaultMember names Value because Value carries DispId 0, the default dispatch member.
    /// </summary>
    [ComImport]
    [DefaultMember("Value")]
    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [TypeIdentifier]
    public interface DocumentProperty
    {
        [DispId(3)]
        string Name
        {
            // LCIDConversion(0) makes the locale id the first unmanaged argument of this accessor.
            [return: MarshalAs(UnmanagedType.BStr)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0)]
        object Value
        {
            // UnmanagedType.Struct marshals the object as a VARIANT, so the value can be a number,
            // boolean, date or string.
            [return: MarshalAs(UnmanagedType.Struct)]
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [LCIDConversion(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    [ComImport]
    [Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    [TypeIdentifier]
    public interface DocumentProperties : IEnumerable
    {
        /// <summary>
        /// The Index argument is passed as a VARIANT, so it can be a property name or a position.
        /// LCIDConversion(1) inserts the locale id after it.
        /// </summary>
        [DispId(0)]
        DocumentProperty this[
            [In][MarshalAs(UnmanagedType.Struct)] object Index
        ]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [LCIDConversion(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(4)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Type takes an MsoDocProperties value. LCIDConversion(5) places the locale id after all
        /// five declared arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [LCIDConversion(5)]
        DocumentProperty Add(
            [In][MarshalAs(UnmanagedType.BStr)]string Name, 
            [In] bool LinkToContent, 
            [In, Optional][MarshalAs(UnmanagedType.Struct)] object Type, 
            [In, Optional][MarshalAs(UnmanagedType.Struct)] object Value, 
            [In, Optional][MarshalAs(UnmanagedType.Struct)] object LinkSource
            );

        /// <summary>
        /// The custom marshaler wraps the COM enumerator as a .NET IEnumerator so that foreach
        /// works. The new modifier hides IEnumerable.GetEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoDocProperties")]
    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoSyncEventType")]
    public enum MsoSyncEventType
    {
        /// <summary>
        /// This is the type of the SyncType argument of the WorkbookSync spreadsheet event.
        /// </summary>
        msoSyncEventDownloadInitiated = 0,
        msoSyncEventDownloadSucceeded = 1,
        msoSyncEventDownloadFailed = 2,
        msoSyncEventUploadInitiated = 3,
        msoSyncEventUploadSucceeded = 4,
        msoSyncEventUploadFailed = 5,
        msoSyncEventDownloadNoChange = 6,
        msoSyncEventOffline = 7
    }

    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState
    {
        /// <summary>
        /// msoTrue is -1 to match VARIANT_BOOL true, while msoCTrue is 1, the C-style true.
        /// </summary>
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }
}
