/*
 * Wraps a native location object so managed callers can read and change its name, postal address,
 * phone number, area and country codes and description, persist those changes with Save, and fetch
 * its schema data as a Document. Each method calls one saubi32 export with the inherited hObj
 * handle. A managed exception from the call becomes UBIRTException, and a return code other than
 * ERR_OK becomes UBIRCException with the message ErrText reads from the same object. String
 * getters start from a defaultBufferSize buffer and retry once if the library reports a larger
 * need, while numeric getters receive their value through an out int. Dispose releases the native
 * object once, and the finalizer calls it as a fallback.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
	/// <summary>
	/// Location instances are created only inside this assembly through the internal constructor,
	/// and all state lives in the native object behind hObj.
	/// </summary>
	public class Location : UBIObject
	{
		#region API function imports

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_releaseObject (IntPtr hObj);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setLogMode (IntPtr hObj, int logMode);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_ErrNo(IntPtr hObj);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_ErrText (IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getAreaCode (IntPtr hObj, [Out] StringBuilder areaCode, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setAreaCode (IntPtr hObj, string areaCode);

		/// <summary>
		/// Numeric exports write their result through an out int and return only a status code.
		/// </summary>
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getCountryCode (IntPtr hObj, out int countryCode);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setCountryCode (IntPtr hObj, int countryCode);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getDescription (IntPtr hObj, [Out] StringBuilder description, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setDescription (IntPtr hObj, string description);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getID (IntPtr hObj, out int ID);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getName (IntPtr hObj, [Out] StringBuilder name, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setName (IntPtr hObj, string name);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getPhoneNumber (IntPtr hObj, [Out] StringBuilder phoneNumber, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setPhoneNumber (IntPtr hObj, string phoneNumber);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getPostalAddress (IntPtr hObj, [Out] StringBuilder postalAddress, int maxLng, out int effLng);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_setPostalAddress (IntPtr hObj, string postalAddress);

		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_Save (IntPtr hObj);

		/// <summary>
		/// On success hDoc receives a native document handle, which GetSchemaData wraps in a
		/// Document.
		/// </summary>
		[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBILoc_getSchemaData(IntPtr hObj, out IntPtr hDoc);

		#endregion

		// Constructor
		internal Location (IntPtr handle) : base (handle)
		{
		}

		// Destructor
		~Location ()
		{
			// If Dispose was already called explicitly, isDisposed makes this call do nothing.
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
				errCode = UBILoc_setLogMode (hObj, logMode);
			}
			catch(Exception except) {
				// Wrapping the exception as text keeps its stack trace in the message but not as
				// an InnerException.
				throw new UBIRTException(except.ToString ());
			}

			// The message comes from the library's last error on this same object; a failing
			// ErrText replaces this exception with its own.
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get error number of last processed function which did not return UBIReturnCode.ERR_OK
/// </summary>
/// <returns>error number as UBIReturnCode</returns>
		public UBIReturnCode ErrNo ()
		{
			// Unlike the other wrappers, this call has no try/catch and no status check, and it
			// returns the library's code as is.
			return UBILoc_ErrNo(hObj);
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
				errCode = UBILoc_ErrText (hObj, sb, len, out effLen);

				// The code grows the buffer only when both conditions hold: the call did not
				// return ERR_OK and effLen exceeds the capacity. For example, effLen 400 against a
				// smaller buffer leads to a 400-character builder and exactly one more call, whose
				// code decides the outcome.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_ErrText (hObj, sb, len, out effLen);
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
/// get the area code
/// </summary>
/// <returns>the area code</returns>
		public string GetAreaCode ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getAreaCode (hObj, sb, len, out effLen);

				// Retries once on a reported shortfall; a second failure becomes UBIRCException
				// below.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_getAreaCode (hObj, sb, len, out effLen);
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
/// set the area code
/// </summary>
/// <param name="areaCode">the area code to set</param>
		public void SetAreaCode (string areaCode)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_setAreaCode (hObj, areaCode);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the country code
/// </summary>
/// <returns>the country code</returns>
		public int GetCountryCode ()
		{
			// Stays 0 only if the call throws, and in that case the method throws before returning
			// it.
			int countryCode = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getCountryCode (hObj, out countryCode);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			// On a failed status the code never returns countryCode, even if the library wrote to
			// it.
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			return countryCode;
		}

/// <summary>
/// set the country code
/// </summary>
/// <param name="countryCode">the country code to set</param>
		public void SetCountryCode (int countryCode)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				// The int goes to the library unchanged; the wrapper does no range check, so any
				// rejection shows up as a non-OK code.
				errCode = UBILoc_setCountryCode (hObj, countryCode);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the description of the location
/// </summary>
/// <returns>the description</returns>
		public string GetDescription ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getDescription (hObj, sb, len, out effLen);

				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_getDescription (hObj, sb, len, out effLen);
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
/// set the description of the location
/// </summary>
/// <param name="description">the description</param>
		public void SetDescription (string description)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_setDescription (hObj, description);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the location identifier
/// </summary>
/// <returns>the location ID</returns>
		public int GetID ()
		{
			// The ID is read-only here; this class imports no setter for it.
			int locId = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getID (hObj, out locId);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			return  locId;
		}

/// <summary>
/// get the location name
/// </summary>
/// <returns>the location name</returns>
		public string GetName ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getName (hObj, sb, len, out effLen);

				// The retry is the same as in GetAreaCode, and the returned string is whatever the
				// final call left in the builder.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_getName (hObj, sb, len, out effLen);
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
/// set the location name
/// </summary>
/// <param name="name">the location name to set</param>
		public void SetName (string name)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_setName (hObj, name);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the phone number
/// </summary>
/// <returns>the phone number</returns>
		public string GetPhoneNumber ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getPhoneNumber (hObj, sb, len, out effLen);

				// Uses the same buffer growth as the other string getters; a phone number longer
				// than defaultBufferSize needs the retry path to come back whole.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_getPhoneNumber (hObj, sb, len, out effLen);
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
/// set the phone number
/// </summary>
/// <param name="phoneNumber">the phone number</param>
		public void SetPhoneNumber (string phoneNumber)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				// The string is marshalled as ANSI; the wrapper applies no format check, so
				// validation, if any, is the library's.
				errCode = UBILoc_setPhoneNumber (hObj, phoneNumber);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// get the postal address
/// </summary>
/// <returns>the postal address</returns>
		public string GetPostalAddress ()
		{
			int len = defaultBufferSize;
			StringBuilder sb = new StringBuilder(len);
			int effLen = 0;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getPostalAddress (hObj, sb, len, out effLen);

				// One retry with the reported length; a success on the first call returns at once,
				// whatever effLen says.
				if ((effLen > len )&& (errCode != UBIReturnCode.ERR_OK)) {
					len = effLen;
					sb = new StringBuilder (len);

					errCode = UBILoc_getPostalAddress (hObj, sb, len, out effLen);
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
/// set the postal address
/// </summary>
/// <param name="postalAddress">the postal address</param>
		public void SetPostalAddress (string postalAddress)
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_setPostalAddress (hObj, postalAddress);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// save the modified properties for locations to the ubi.dat file
/// </summary>
		public void Save ()
		{
			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				// The setters above only change the native object in memory; their values persist
				// only after this call returns ERR_OK.
				errCode = UBILoc_Save (hObj);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());
		}

/// <summary>
/// Get the server schema data of the current location.
/// </summary>
/// <returns>the server schema data as xml document</returns>
		public Document GetSchemaData () {
			// Stays IntPtr.Zero if the call throws, and then no Document is created.
			IntPtr docHandle = IntPtr.Zero;

			UBIReturnCode errCode = UBIReturnCode.ERR_OK;

			try {
				errCode = UBILoc_getSchemaData(hObj, out docHandle);
			}
			catch(Exception except) {
				throw new UBIRTException(except.ToString ());
			}
			
			// On a non-OK code the method throws before wrapping, so a handle the library may have
			// written is not turned into a Document.
			if (errCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException (errCode, ErrText());

			// Every call returns a new Document around the handle the library returned.
			return new Document(docHandle);
		}

		/// <summary>
		/// UBIObject.Dispose()
		/// release memory for current Location object
		/// </summary>
		public override void Dispose ()
		{
			// The release result is ignored, and isDisposed is set either way, so the handle is
			// never released twice through this method.
			if (!isDisposed) {
				try {
					UBILoc_releaseObject (hObj);
				} catch { 	// do nothing
				}
				isDisposed = true;
			}
		}
	}
}
