/*
 * Wraps a native collection handle so managed callers can count, read, append and remove items of
 * four kinds, each operation being one call into saubi32.dll through Platform Invoke. Every public
 * method follows the same pattern. The native call runs inside a try block, and any managed
 * exception thrown there becomes a UBIRTException carrying only that exception's text. Any return
 * code other than ERR_OK becomes a UBIRCException whose message is fetched from the same handle
 * through ErrText. The handle hObj and the isDisposed flag come from the UBIObject base, and
 * Dispose releases the handle once, whether it is called directly or from the finalizer.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;


namespace Com.Quavilin.UBI
{

    /// <summary>
    /// All operations act on the base class's hObj; Dispose releases the handle but does not change
    /// hObj, so calls made after Dispose still pass that handle to the library.
    /// </summary>
    public class UBICollection: UBIObject
    {
        #region internal call dll methods
        /// <summary>
        /// Dispose is the only caller, and it ignores the returned code.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_releaseObject(IntPtr hObj);
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_setLogMode(IntPtr hObj, int logMode);
        /// <summary>
        /// Returns the code itself rather than through an out parameter, which is why ErrNo can
        /// hand it back without any checking.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_ErrNo(IntPtr hObj);
        /// <summary>
        /// Fills errText with at most maxLng characters and reports in effLng the length the full
        /// text needs; ErrText uses effLng to decide whether to call again with a larger buffer.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_ErrText(IntPtr hObj, [Out] StringBuilder errText, Int32 maxLng, out Int32 effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIColl_getCount", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_getCount(IntPtr hObj, out Int32 count);

        /// <summary>
        /// Booleans cross the boundary as Int32 in both directions, so callers see and pass ints
        /// rather than bool.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_getItemBool", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_getItemBool(IntPtr hObj, Int32 index, out Int32 item);
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_getItemInt32", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_getItemInt32(IntPtr hObj, Int32 index, out Int32 item);
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_getItemString", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_getItemString(IntPtr hObj, Int32 index, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder item, Int32 maxLng, out Int32 effLng);
        /// <summary>
        /// The item comes back as a raw native pointer, not wrapped in a managed object.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_getItemObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_getItemObject(IntPtr hObj, Int32 index, out IntPtr item);


        [DllImport("saubi32.dll", EntryPoint = "UBIColl_addItemBool", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_addItemBool(IntPtr hObj, Int32 item);
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_addItemInt32", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_addItemInt32(IntPtr hObj, Int32 item);
        /// <summary>
        /// With CharSet.Ansi the managed string is converted to an ANSI character string for the
        /// call.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_addItemString", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_addItemString(IntPtr hObj, string item);
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_addItemObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_addItemObject(IntPtr hObj, IntPtr item);


        /// <summary>
        /// The wrapper does no index check of its own; any rejection of the index comes back as a
        /// return code.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIColl_delItem", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        static extern UBIReturnCode UBIColl_delItem(IntPtr hObj, Int32 index);
        #endregion


        /// <summary>
        /// Internal, so collections are only built inside this assembly from a handle that is
        /// already at hand.
        /// </summary>
        internal UBICollection(IntPtr handle)
            : base(handle)
        {
        }
        /// <summary>
        /// Covers callers that never dispose: the handle is released here, and if Dispose already
        /// ran, the isDisposed flag makes this call do nothing.
        /// </summary>
        ~UBICollection()
        {
            Dispose();
        }

        #region public methods
        /// <summary>
        /// logMode is passed through unchanged; its meaning is up to the native library.
        /// </summary>
        public void SetLogMode(int logMode)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_setLogMode(hObj, logMode);
            }
            catch (System.Exception ex)
            {
              // ex.ToString() keeps the type, message and stack trace as text, but the original
              // exception is not attached as an inner exception, so only the string survives.
              throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        /// <summary>
        /// Reads the error code recorded on this handle and returns it as is, even when it is not
        /// ERR_OK; nothing is thrown for it.
        /// </summary>
        public UBIReturnCode ErrNo()
        {
            return UBIColl_ErrNo(hObj);
        }

        public string ErrText()
        {
            int sbSize = defaultBufferSize, ln = 0;
            StringBuilder sb = new StringBuilder(sbSize);
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_ErrText(hObj, sb, sbSize, out ln);
                // The retry runs only when the native call both failed and reported a needed
                // length larger than the buffer. For example, with a 256-character buffer and
                // effLng of 300, a second call is made with a 300-character buffer. A call that
                // returned ERR_OK is never retried, whatever effLng says.
                if ((ln > sbSize) && (errorCode != UBIReturnCode.ERR_OK))
                {
                    sbSize = ln;
                    sb = new StringBuilder(sbSize);
                    errorCode = UBIColl_ErrText(hObj, sb, sbSize, out ln);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            // A failure here is reported with the return code as its text.
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, errorCode.ToString());

            return sb.ToString();
        }


        /// <summary>
        /// The library is asked each time, since no item state is cached on the managed side; count
        /// is returned only after ERR_OK.
        /// </summary>
        public int GetCount()
        {
            Int32 count = 0;
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_getCount(hObj, out count);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
            return count;
        }

        /// <summary>
        /// Returns the native Int32 unchanged, with no mapping to bool, so any nonzero value stored
        /// by the library comes back as it is.
        /// </summary>
        public int GetItemBool(int index)
        {
            Int32 item = 0;
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_getItemBool(hObj, index, out item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
            return item;
        }

        public int GetItemInt32(int index)
        {
            Int32 item = 0;
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_getItemInt32(hObj, index, out item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
            return item;
        }

        /// <summary>
        /// Same two-step buffer scheme as ErrText: the first call uses defaultBufferSize, and a
        /// second call with the same index is made only if the first failed and asked for more
        /// room.
        /// </summary>
        public string GetItemString(int index)
        {
            int sbSize = defaultBufferSize, ln = 0;
            StringBuilder sb = new StringBuilder(sbSize);
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {

                errorCode = UBIColl_getItemString(hObj, index, sb, sbSize, out ln);
                if ((ln > sbSize) && (errorCode != UBIReturnCode.ERR_OK))
                {
                    sbSize = ln;
                    sb = new StringBuilder(sbSize);
                    errorCode = UBIColl_getItemString(hObj, index, sb, sbSize, out ln);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());

            return sb.ToString();
        }

        /// <summary>
        /// The pointer is returned bare and is not wrapped in a UBIObject subclass here, so the
        /// caller decides how to use it.
        /// </summary>
        public IntPtr GetItemObject(int index)
        {
            IntPtr item = IntPtr.Zero;
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_getItemObject(hObj, index, out item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
            return item;
        }

        /// <summary>
        /// item is forwarded as an Int32, so the value passed in reaches the library unchanged
        /// rather than being turned into 0 or 1.
        /// </summary>
        public void AddItemBool(int item)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_addItemBool(hObj, item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        public void AddItemInt32(int item)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_addItemInt32(hObj, item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        public void AddItemString(string item)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_addItemString(hObj, item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        /// <summary>
        /// Takes a raw handle, the same form that GetItemObject returns.
        /// </summary>
        public void AddItemObject(IntPtr item)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_addItemObject(hObj, item);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        /// <summary>
        /// No managed state is kept about items, so nothing needs updating here after removal;
        /// later GetCount calls ask the library again.
        /// </summary>
        public void DelItem(int index)
        {
            UBIReturnCode errorCode = UBIReturnCode.ERR_OK;

            try
            {
                errorCode = UBIColl_delItem(hObj, index);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (errorCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(errorCode, ErrText());
        }

        /// <summary>
        /// Overrides the base Dispose without calling it, so releasing the handle happens only
        /// here.
        /// </summary>
        public override void Dispose()
        {
            if (!isDisposed)
            {
                try
                {
                    // Exceptions from the release call are swallowed and its return code is
                    // discarded, so Dispose never throws.
                    UBIColl_releaseObject(hObj);

                }
                catch
                {
                    //do nothing
                }
                // Set even when the release failed, so a second Dispose or the finalizer never
                // releases the handle again.
                isDisposed = true;
            }
        }
        #endregion
    }

    /// <summary>
    /// Common base type, so one handler can catch both failures reported by the library and
    /// failures thrown during the interop call.
    /// </summary>
    public class UBIException : Exception
    {
        public UBIException(string reason)
            : base(reason)
        {
        }
    }

    /// <summary>
    /// Carries the library's return code, so callers can branch on ErrorCode instead of parsing the
    /// message.
    /// </summary>
    public class UBIRCException : UBIException
    {
        private UBIReturnCode m_errorcode;

        public UBIRCException(UBIReturnCode errorcode, string reason)
            : base(reason)
        {
            m_errorcode = errorcode;
        }

        public UBIReturnCode ErrorCode
        {
            get
            {
                return m_errorcode;
            }
        }

    }

    /// <summary>
    /// Raised when the interop call itself throws; there is no return code in that case, so only
    /// the text is kept.
    /// </summary>
    public class UBIRTException : UBIException
    {
        public UBIRTException(string reason)
            : base(reason)
        {
        }
    }
}
