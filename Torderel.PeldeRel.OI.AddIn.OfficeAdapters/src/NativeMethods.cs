/*
 * Declares the interop needed to install a COM message filter: a P/Invoke into ole32 for
 * CoRegisterMessageFilter, the IOleMessageFilter interface it takes, the InterfaceInfo struct
 * passed to incoming-call handling, and enums naming the standard return values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Access native methods from interop class
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Installs newFilter for the calling thread and hands back the previous filter in
        /// oldFilter. The int is an HRESULT where 0 means success, and passing null removes the
        /// current filter.
        /// </summary>
        [DllImport("ole32.dll")]
        internal static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);
    }

    /// <summary>
    /// IOleMessageFilter interface (described in MSDN)
    /// </summary>
    [ComImport, ComConversionLoss, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleMessageFilter
    {
        /// <summary>
        /// With PreserveSig, the raw int reaches COM unchanged and is not turned into an exception.
        /// Here that value is one of the ServerCall codes.
        /// </summary>
        [PreserveSig]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        int HandleInComingCall(
                [In] uint dwCallType,
                [In] IntPtr htaskCaller,
                [In] uint dwTickCount,
                [In][MarshalAs(UnmanagedType.LPArray)] InterfaceInfo[] lpInterfaceInfo);

        /// <summary>
        /// By the COM contract, returning -1 cancels the call, 0 to 99 retries it at once, and 100
        /// or more waits that many milliseconds before retrying.
        /// </summary>
        [PreserveSig]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        int RetryRejectedCall(
                [In] IntPtr htaskCallee,
                [In] uint dwTickCount,
                [In] uint dwRejectType);

        /// <summary>
        /// The return value is one of the PendingMessage codes.
        /// </summary>
        [PreserveSig]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        int MessagePending(
                [In] IntPtr htaskCallee,
                [In] uint dwTickCount,
                [In] uint dwPendingType);
    }

    /// <summary>
    /// Describes the COM interface that is in the IN parameter 
    /// for the HandleIncomingCall
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct InterfaceInfo
    {
        /// <summary>
        /// Pack 4 and sequential layout keep this struct's fields at the offsets of the native
        /// structure.
        /// </summary>
        [MarshalAs(UnmanagedType.IUnknown)]
        public object punk;

        public System.Guid iid;

        public ushort wMethod;
    }

    /// <summary>
    /// Called pending result
    /// </summary>
    public enum PendingMessage
    {
        CancelCall = 0,

        WaitNoProcess = 1,

        WaitDefaultProcess = 2
    }

    /// <summary>
    /// Draw call result
    /// </summary>
    public enum ServerCall
    {
        IsHandled = 0,

        Rejected = 1,

        RetryLater = 2
    }
}
