/*
 * Wraps a native link object so managed callers can read and change its description and unique ID,
 * set its log mode and read the library's last error. Every method follows the same path: call the
 * saubi32 export with the inherited hObj handle, rewrap any managed exception from the call as
 * UBIRTException, and turn a return code other than ERR_OK into UBIRCException whose message comes
 * from ErrText. String getters fill a StringBuilder of defaultBufferSize and may retry once with a
 * larger one. Dispose releases the native object at most once, and the finalizer calls it if the
 * caller did not.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
	/// <summary>
	/// Link instances are created only inside this assembly, since the constructor is internal;
	/// hObj, isDisposed and defaultBufferSize are inherited.
	/// </summary>
	public class Link : UBIObject
	{
		//
		// API function imports
		//
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_releaseObject (IntPtr hObj);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_setLogMode (IntPtr hObj, int logMode);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_ErrNo(IntPtr hObj);

		/// <summary>
		/// The caller passes a StringBuilder and its capacity as maxLng, and the code reads effLng
		/// as the length the text actually needs.
		/// </summary>
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_ErrText (IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_getDescription (IntPtr hObj, [Out] StringBuilder descr, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_setDescription (IntPtr hObj, string descr);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_getUID (IntPtr hObj, [Out] StringBuilder uid, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILink_setUID (IntPtr hObj, string uid);

		// Constructor
		internal Link (IntPtr handle) : base (handle)
		{
		}

		// Destructor
		~Link ()
		{
			// Runs when the object is collected without an explicit Dispose; the isDisposed check
			// makes this a no-op if Dispose already ran.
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
				errCode = UBILink_setLogMode (hObj, logMode);
			}
			catch(Exception except) {
				// Failures of the interop call itself, such as a missing DLL or entry point,
				// become UBIRTException carrying the full ToString text, so callers see one type
				// for runtime faults.
				throw new UBIRTException(except.ToString ());
			}

			// The library's own text explains the code; if ErrText fails too, its UBIRCException
			// with the fixed message is thrown instead of this one.
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get error number of last processed function which did not return UBIReturnCode.ERR_OK
/// </summary>
/// <returns>error number as UBIReturnCode</returns>
		public UBIReturnCode ErrNo ()
		{
			// There is no try/catch here, unlike the other methods, so an interop exception
			// reaches the caller unwrapped.
			return UBILink_ErrNo(hObj);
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
				errCode = UBILink_ErrText (hObj, sb, len, out effLen);

				// Retries only when the call failed and also reported a length larger than the
				// buffer. For example, effLen 500 against a smaller buffer allocates a
				// 500-character builder and calls once more. A second failure falls through to the
				// throw below.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILink_ErrText (hObj, sb, len, out effLen);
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
/// get the description of the link
/// </summary>
/// <returns>the description</returns>
		public string GetDescription ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILink_getDescription (hObj, sb, len, out effLen);

				// This uses the same single retry as ErrText; a failure whose effLen is not above
				// len skips the retry and is thrown below.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILink_getDescription (hObj, sb, len, out effLen);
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
/// set the description of the link
/// </summary>
/// <param name="descr">the description</param>
		public void SetDescription (string descr)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILink_setDescription (hObj, descr);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the unique identifier of the link
/// </summary>
/// <returns>the unique identifier</returns>
		public string GetUID ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILink_getUID (hObj, sb, len, out effLen);

				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILink_getUID (hObj, sb, len, out effLen);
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
/// set the unique identifier of the link
/// </summary>
/// <param name="uid">the uniquie identifier</param>
		public void SetUID (string uid)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				// CharSet.Ansi marshals the string in the system ANSI code page, so characters
				// outside it do not reach the library unchanged.
				errCode = UBILink_setUID (hObj, uid);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

		/// <summary>
		/// UBIObject.Dispose()
		/// release memory for current Link object
		/// </summary>
		public override void Dispose ()
		{
			// The flag is set even if the release throws, so this method attempts release at most
			// once. Exceptions are swallowed because this also runs from the finalizer, where an
			// escaping exception would end the process.
			if (!isDisposed) {
				try {
					UBILink_releaseObject (hObj);
				} catch { 	// do nothing
				}
				isDisposed = true;
			}
		}
	}
}
