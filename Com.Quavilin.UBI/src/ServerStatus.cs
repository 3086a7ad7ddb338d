/*
 * Wraps a native server-status object so managed callers can read the IP address and number of the
 * server in use and the server's current status, and can set logging. Each method calls one
 * saubi32 export with the inherited hObj handle. A managed exception from the call becomes
 * UBIRTException, and a return code other than ERR_OK becomes UBIRCException with the text ErrText
 * reads. The IP getter uses the growable StringBuilder pattern, and the number getters use out
 * ints. Dispose releases the native object once, and the finalizer calls it if needed.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
	/// <summary>
	/// The object is read-only: apart from SetLogMode, this class imports no setters.
	/// </summary>
	public class ServerStatus : UBIObject
	{
		//
		// API function imports
		//
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_releaseObject (IntPtr hObj);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_setLogMode (IntPtr hObj, int logMode);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_ErrNo(IntPtr hObj);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_ErrText (IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_getIp (IntPtr hObj, [Out] StringBuilder ip, int maxLng, out int effLng);

		/// <summary>
		/// Like the status export below, it returns its value through an out int and uses the
		/// return value only as a status code.
		/// </summary>
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_getServer (IntPtr hObj, out int server);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIServerStatus_getStatus (IntPtr hObj, out int status);

		// Constructor
		internal ServerStatus (IntPtr handle) : base (handle)
		{
		}

		// Destructor
		~ServerStatus ()
		{
			// Calls Dispose during finalization; the isDisposed flag stops a second release after
			// an explicit Dispose.
			Dispose ();
		}

		//
		// Methods
		//

/// <summary>
/// set mode for logging, saLog must be called before!
///    SBI_LOG_OFF  (default)            no logging will be done
///    SBI_LOG_ERROR_ONLY                only error messages are logged
///    SBI_LOG_ALL                       all messages are logged
/// </summary>
/// <param name="logMode">the log mode to set</param>
		public void SetLogMode (int logMode)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBIServerStatus_setLogMode (hObj, logMode);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}

			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get error number of last processed function which did not return UBIReturnCode.ERR_OK
/// </summary>
/// <returns>error number as UBIReturnCode</returns>
		public UBIReturnCode ErrNo ()
		{
			// Returns the library's code unchecked, and it neither wraps nor throws on a non-OK
			// value.
			return UBIServerStatus_ErrNo(hObj);
		}

/// <summary>
/// get error text of last processed function which did not return DUBIReturnCode.ERR_OK
/// </summary>
/// <returns>the error text</returns>
		public string ErrText ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBIServerStatus_ErrText (hObj, sb, len, out effLen);

				// Grows the buffer once, only when the call failed and reported needing more than
				// len characters.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBIServerStatus_ErrText (hObj, sb, len, out effLen);
				}
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			// do not call itself !!! -> Endless loop !!!
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, "error text could not be retrieved");

			return sb.ToString();
		}

/// <summary>
/// get the IP address of the server being used
/// </summary>
/// <returns>the IP address</returns>
		public string GetIp ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBIServerStatus_getIp (hObj, sb, len, out effLen);

				// A long address reported with effLen above the capacity gets one retry with a
				// builder of exactly effLen characters.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBIServerStatus_getIp (hObj, sb, len, out effLen);
				}
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			return sb.ToString();
		}

/// <summary>
/// get the number of the server being used
/// </summary>
/// <returns>the server number</returns>
		public int GetServer ()
		{
			// The value comes back as a raw int; it is not mapped to any enum here.
			int server = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBIServerStatus_getServer (hObj, out server);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			return server;
		}

/// <summary>
/// get the current UBI server status
/// </summary>
/// <returns>the server status</returns>
		public int GetStatus ()
		{
			int status = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				// The status is passed on as the library's raw int, and only the call's return
				// code is checked.
				errCode = UBIServerStatus_getStatus (hObj, out status);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			return status;
		}

		/// <summary>
		/// UBIObject.Dispose()
		/// release memory for current ServerStatus object
		/// </summary>
		public override void Dispose ()
		{
			// The flag is set even if releasing the handle throws, and any exception is swallowed
			// because this also runs from the finalizer.
			if (!isDisposed) {
				try {
					UBIServerStatus_releaseObject (hObj);
				} catch { 	// do nothing
				}
				isDisposed = true;
			}
		}
	}
}
