/*
 * Wraps one native access-list entry handle so .NET code can read and change its expiry date,
 * name, full name, ID, rights and restrictions, and then call Save. Every method follows the same
 * pattern. It calls one native export with the inherited handle hObj and turns any managed
 * exception from that call into UBIRTException. A non-OK return code becomes UBIRCException with
 * the message that ErrText reads back for the same handle. The string getters share a two-try
 * buffer scheme that starts at defaultBufferSize. Dispose, or the finalizer, releases the handle
 * at most once.
 */
namespace Com.Quavilin.UBI
{
	using System;
	using System.Runtime.InteropServices;
    /// <summary>
    /// The only constructor is internal and takes an existing handle, so callers outside the
    /// assembly cannot create entries. They receive ACLMember objects from other wrapper code that
    /// already holds a native handle.
    /// </summary>
    public class ACLMember : UBIObject
	{
		/* UBIACLM_releaseObject */
		[DllImport("saubi32.dll", EntryPoint = "UBIACLM_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIACLM_releaseObject(IntPtr hObj);

        /* UBIACLM_setLogMode */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_setLogMode(IntPtr hObj, int logMode);

        /* UBIACLM_ErrNo */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_ErrNo(IntPtr hObj);

        /* UBIACLM_ErrText */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_ErrText(IntPtr hObj, [Out] System.Text.StringBuilder errText, int maxLng, out int effLng);

        /* UBIACLM_getExpiryDate */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getExpiryDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getExpiryDate(IntPtr hObj, [Out] System.Text.StringBuilder expiryDate, int maxLng, out int effLng);

        /* UBIACLM_setExpiryDate */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_setExpiryDate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_setExpiryDate(IntPtr hObj, string expiryDate);

        /* UBIACLM_getFullName */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getFullName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getFullName(IntPtr hObj, [Out] System.Text.StringBuilder fullName, int maxLng, out int effLng);

        /* UBIACLM_getID */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getID", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getID(IntPtr hObj, out int id);

        /* UBIACLM_getName */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getName(IntPtr hObj, [Out] System.Text.StringBuilder name, int maxLng, out int effLng);

        /* UBIACLM_getRights */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getRights", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getRights(IntPtr hObj, [Out] System.Text.StringBuilder rights, int maxLng, out int effLng);

        /* UBIACLM_setRights */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_setRights", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_setRights(IntPtr hObj, string rights);

        /* UBIACLM_getRestrictions */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_getRestrictions", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_getRestrictions(IntPtr hObj, [Out] System.Text.StringBuilder restrictions, int maxLng, out int effLng);

        /* UBIACLM_setRestrictions */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_setRestrictions", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_setRestrictions(IntPtr hObj, string restrictions);

        /* UBIACLM_Save */
        [DllImport("saubi32.dll", EntryPoint = "UBIACLM_Save", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIACLM_Save(IntPtr hObj);

        /// <summary>
        /// The instance takes ownership of the handle, because Dispose later passes it to
        /// UBIACLM_releaseObject. A given handle should therefore be wrapped by only one instance.
        /// </summary>
        internal ACLMember(IntPtr handle) : base(handle)
		{
		}

        /// <summary>
        /// Runs on the finalizer thread when the caller never called Dispose. The isDisposed check
        /// inside Dispose keeps the handle from being released a second time.
        /// </summary>
        ~ACLMember()
		{
			Dispose();
		}

        /// <summary>
        /// The log mode integer is passed through unchanged. Its meaning is decided by the native
        /// library, not by this wrapper.
        /// </summary>
        public void SetLogMode(int logMode)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				rc = UBIACLM_setLogMode (hObj, logMode);
			}
			catch (System.Exception e)
			{
				// A managed failure of the call itself, such as the DLL or the export not being
				// found, is flattened into the exception's text. No return code is examined on
				// this path.
				throw new UBIRTException(e.ToString());
			}

			// A non-OK code is raised together with this entry's error text, which ErrText fetches
			// immediately after the failing call.
			if (rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc, ErrText());
		}

        /// <summary>
        /// Returns the native error number directly, without the try/catch used elsewhere. A load
        /// or marshalling failure here therefore surfaces as the raw .NET exception rather than as
        /// UBIRTException.
        /// </summary>
        public UBIReturnCode ErrNo()
        {
            return UBIACLM_ErrNo(hObj);
        }

        /// <summary>
        /// Reads the current error message for this handle. Every other method uses it to build the
        /// message of UBIRCException.
        /// </summary>
        public string ErrText()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_ErrText(hObj, buffer, bufSize, out size);
                // The native call reports the length it needs in size. A second call, with a
                // buffer of exactly that length, is made only when that length exceeds the buffer
                // and the call also returned an error. For example, if the starting size were 256
                // and 300 came back with an error code, the retry uses a 300-character buffer.
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_ErrText(hObj, buffer, bufSize, out size);
                }                    
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, rc.ToString());

            // The StringBuilder holds what the native side wrote, so the returned string ends
            // wherever the native text ended, not at the buffer's capacity.
            return buffer.ToString();
        }

        public string GetExpiryDate()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Uses the same two-try sizing as ErrText. If the retry also fails, or a first
                // failure did not report a larger size, that code is what gets raised below.
                rc = UBIACLM_getExpiryDate(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_getExpiryDate(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// The date string is marshalled as ANSI text and passed on unchanged. No format is checked
        /// here, so an unacceptable value shows up only as a non-OK code and therefore as
        /// UBIRCException.
        /// </summary>
        public void SetExpiryDate(string expiryDate)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_setExpiryDate (hObj, expiryDate);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        public string GetFullName()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Uses the same two-try buffer sizing as the other string getters.
                rc = UBIACLM_getFullName(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_getFullName(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// The ID comes back through an out parameter. On a non-OK code the method throws instead
        /// of returning the initial 0.
        /// </summary>
        public int GetID()
        {
            int id = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_getID (hObj, out id);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return id;
        }

        public string GetName()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Uses the same two-try buffer sizing as the other string getters.
                rc = UBIACLM_getName(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_getName(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        public string GetRights()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Uses the same two-try buffer sizing. The rights text is returned exactly as the
                // native side formats it.
                rc = UBIACLM_getRights(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_getRights(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// The rights string is passed as ANSI text without any parsing. Its format is whatever the
        /// native library accepts, so a value read with GetRights can be sent back unchanged.
        /// </summary>
        public void SetRights(string rights)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_setRights (hObj, rights);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        public string GetRestrictions()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Uses the same two-try buffer sizing as the other string getters.
                rc = UBIACLM_getRestrictions(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIACLM_getRestrictions(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// Passes the restrictions text through unchanged. Rejection by the native side arrives
        /// only as a non-OK code.
        /// </summary>
        public void SetRestrictions(string restrictions)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_setRestrictions (hObj, restrictions);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Asks the native library to persist this entry. Failure is reported in the same way as
        /// for the setters, as UBIRCException with the current error text.
        /// </summary>
        public void Save()
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIACLM_Save (hObj);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Overrides the base disposal so that this entry's own native release export is used.
        /// </summary>
        override public void Dispose()
		{
			if (!isDisposed)
			{
				try
				{
					// The release return code is discarded and any exception is swallowed, so
					// Dispose never throws. This matters because the finalizer also calls it.
					UBIACLM_releaseObject (hObj);
				}
                catch
                {
                }
                // Set even when the release call threw, so a failed release is never attempted
                // again.
                isDisposed = true;
			}
		}
	}
}
