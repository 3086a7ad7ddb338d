/*
 * Wraps one native user object handle from saubi32.dll and exposes its properties as typed get and
 * set methods. Every public method follows the same path. It calls the native entry point with
 * hObj and turns any managed exception raised during that call into UBIRTException. It turns any
 * return code other than ERR_OK into UBIRCException, carrying that code and the text fetched
 * through ErrText. String getters pass a StringBuilder of defaultBufferSize characters and may
 * retry once with a larger one, and integer flags become bool by comparing with 1. Handles
 * returned for groups, passwords, location and schema data are wrapped in other wrapper types,
 * while the user handle itself is released once by Dispose or the finalizer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
	/// <summary>
	/// Instances can only be created inside this assembly from an existing handle; all methods
	/// share hObj, defaultBufferSize and isDisposed, which come from UBIObject.
	/// </summary>
	public class User : UBIObject
	{

		/// <summary>
		/// All imports below bind by exact name to cdecl exports of saubi32.dll and report their
		/// status as a UBIReturnCode result; this one frees the native user object and is called
		/// only from Dispose.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_releaseObject(IntPtr hObj);

		/// <summary>
		/// The log mode travels as a plain int; the wrapper attaches no meaning to its values and
		/// does no range check.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setLogMode(IntPtr hObj, int logMode);

		/// <summary>
		/// Gives the last recorded error code on this handle as the function result itself rather
		/// than through an out parameter.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_ErrNo(IntPtr hObj);

		/// <summary>
		/// Shape shared by every text getter: the caller supplies a buffer and its capacity in
		/// maxLng, and the native side reports a length in effLng that the managed code compares
		/// with that capacity.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_ErrText(IntPtr hObj, [Out()] StringBuilder errText, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getACL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getACL(IntPtr hObj, [Out()] StringBuilder ACL, int maxLng, out int effLng);

		/// <summary>
		/// ACL and lang carry no MarshalAs attribute and so follow CharSet.Ansi, while string
		/// parameters marked LPTStr follow that attribute for their own marshalling instead of the
		/// CharSet setting.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setACL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setACL(IntPtr hObj, string ACL);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_AddGroup", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_AddGroup(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string groupName);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getComMedium", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getComMedium(IntPtr hObj, out int medium);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setComMedium", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setComMedium(IntPtr hObj, int medium);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getDescription", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getDescription(IntPtr hObj, [Out()] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder descr, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setDescription", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setDescription(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string descr);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getDFPresent", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getDFPresent(IntPtr hObj, out int present);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setDFPresent", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setDFPresent(IntPtr hObj, int present);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getDFSubstitute", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getDFSubstitute(IntPtr hObj, out int proxyID);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setDFSubstitute", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setDFSubstitute(IntPtr hObj, int substitute);
        
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getEMail", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getEMail(IntPtr hObj, [Out()] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder addr, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setEMail", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setEMail(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string addr);
		
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getFullname", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getFullname(IntPtr hObj, [Out()] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder name, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setFullname", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setFullname(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string addr);

		/// <summary>
		/// Groups, and likewise last passwords below, come back as a separate native handle that
		/// the wrapper hands to UBICollection.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getGroups", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getGroups(IntPtr hObj, out IntPtr hGroups);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getID", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getID(IntPtr hObj, out int usrID);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getLanguage", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getLanguage(IntPtr hObj, [Out()] StringBuilder lang, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setLanguage", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setLanguage(IntPtr hObj, string lang);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getLastPasswords", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getLastPasswords(IntPtr hObj, out IntPtr hPwds);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getLDAPSynchr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getLDAPSynchr(IntPtr hObj, out int synch);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setLDAPSynchr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setLDAPSynchr(IntPtr hObj, int synch);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getLocation", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getLocation(IntPtr hObj, out IntPtr hLoc);

		/// <summary>
		/// The location is passed as the raw handle taken from a Location wrapper.
		/// </summary>
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setLocation", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setLocation(IntPtr hObj, IntPtr hLoc);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getName(IntPtr hObj, [Out()] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder name, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setName(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string name);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getOSSynchr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getOSSynchr(IntPtr hObj,  out int synch);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setOSSynchr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setOSSynchr(IntPtr hObj, int synch);
		
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getLockedOut", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getLockedOut(IntPtr hObj,  out int synch);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setLockedOut", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setLockedOut(IntPtr hObj, int synch);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getObjectKind", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getObjectKind(IntPtr hObj, out int kind);  

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getOrgLevel", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getOrgLevel(IntPtr hObj, out int level);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getParentOrgUnit", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getParentOrgUnit(IntPtr hObj,[Out()]  StringBuilder orgUnitName, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getPassword", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getPassword(IntPtr hObj, [Out()] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder pwd, int maxLng, out int effLng);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setPassword", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setPassword(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string pwd);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getPasswordRequired", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getPasswordRequired(IntPtr hObj, out int reqd);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_setPasswordRequired", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_setPasswordRequired(IntPtr hObj, int reqd);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_RemoveGroup", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_RemoveGroup(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string groupName);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_Save", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_Save(IntPtr hObj);
		
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getSchemaData", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getSchemaData(IntPtr hObj,out IntPtr hDoc);

		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getSysClient", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getSysClient(IntPtr hObj,out int clientID);
		
		[DllImport("saubi32.dll", EntryPoint = "UBIUsr_getSysClientName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBIUsr_getSysClientName(IntPtr hObj,[Out()] StringBuilder name,int maxLng, out int effLng);

		/// <summary>
		/// The handle is obtained elsewhere in the assembly and handed to UBIObject; this wrapper
		/// releases it in Dispose, so wrapping the same handle in two User objects would lead to
		/// two release calls.
		/// </summary>
		internal User(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Runs on the finalizer thread when the object was never disposed; the isDisposed check in
		/// Dispose keeps the native release to a single call whichever path gets there first.
		/// </summary>
		~User()
		{
			Dispose();
		}

		/// <summary>
		/// Every public wrapper below has this shape. Only the native call sits inside try, so a
		/// missing DLL, a missing entry point or a marshalling failure surfaces as UBIRTException
		/// rather than as its original type.
		/// </summary>
		public void SetLogMode(int logMode)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIUsr_setLogMode(this.hObj, logMode);
			}
			catch (Exception ex)
			{
				// The message is built from ex.ToString(), so it holds the original exception
				// type, message and stack trace as plain text.
				throw new UBIRTException(ex.ToString());
			}

			// A non-OK code is raised together with the handle's own error text, which costs one
			// more native call through ErrText.
			if (ret != UBIReturnCode.ERR_OK)
			throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Returns the raw code without throwing, even when it is not ERR_OK, so the error state
		/// can be read without going through the exception path.
		/// </summary>
		public UBIReturnCode ErrNo()
		{
			return UBIUsr_ErrNo(hObj);
		}

		/// <summary>
		/// Every other method calls this right after a failing native call, before anything else is
		/// done on the handle, so the text read here belongs to that failure.
		/// </summary>
		public string ErrText()
		{
			// The first attempt of every text getter uses the same capacity, taken from
			// defaultBufferSize in UBIObject.
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;

			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_ErrText(hObj, ret, bufferSize, out effLng);
				// A retry happens only when the first call failed and effLng exceeds the capacity
				// offered. With a capacity of 256 and effLng 300, a 300-character builder replaces
				// the old one and the call runs once more. A successful first call is kept as is,
				// and a second failure is not retried again.
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					// The second call overwrites both result and effLng; if it fails too, the code
					// falls through to the status check below and is raised.
					result = UBIUsr_ErrText(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, result.ToString());
			// The marshalled text ends at the terminator the native side wrote, so unused builder
			// capacity does not appear in the returned string.
			return ret.ToString();
		}

		/// <summary>
		/// Returns the access list as the single string the native side produces; nothing on the
		/// managed side parses it. Buffer handling is the same one-retry scheme as ErrText.
		/// </summary>
		public string GetACL()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getACL(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getACL(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The string is forwarded unchanged; no format check or parsing happens before the native
		/// call.
		/// </summary>
		public void SetACL(string ACL)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setACL(hObj, ACL);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// The group is identified by name; whether that name is accepted is decided only by the
		/// native call, and a refusal arrives as UBIRCException.
		/// </summary>
		public void AddGroup(string groupName)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_AddGroup(hObj, groupName);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// The medium is returned as the raw integer from the native side, with no mapping to named
		/// values.
		/// </summary>
		public int GetComMedium()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getComMedium(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret;
		}

		/// <summary>
		/// The integer is forwarded without any range check on the managed side.
		/// </summary>
		public void SetComMedium(int medium)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setComMedium(hObj, medium);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Same buffer handling as ErrText: one call with defaultBufferSize and at most one retry
		/// sized to effLng.
		/// </summary>
		public string GetDescription()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getDescription(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getDescription(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The text is forwarded unchanged; empty or overly long values are judged only by the
		/// native call.
		/// </summary>
		public void SetDescription(string descr)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setDescription(hObj, descr);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Only a native value of exactly 1 maps to true; 0 and any other value, such as 2 or -1,
		/// map to false.
		/// </summary>
		public bool GetDFPresent()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getDFPresent(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return (ret == 1);
		}

		/// <summary>
		/// true is sent as 1 and false as 0, the same values GetDFPresent compares against when
		/// reading back.
		/// </summary>
		public void SetDFPresent(bool present)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setDFPresent(hObj, present?1:0);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// The value comes from the out parameter named proxyID in the import and is returned as a
		/// bare integer; no lookup of a matching object is made.
		/// </summary>
		public int GetDFSubstitute()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getDFSubstitute(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret;
		}

		/// <summary>
		/// The integer is forwarded unchecked; any validation happens only in the native call.
		/// </summary>
		public void SetDFSubstitute(int substitute)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setDFSubstitute(hObj, substitute);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Same buffer handling as ErrText; the address is returned as text without any format
		/// check.
		/// </summary>
		public string GetEMail()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getEMail(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getEMail(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The address is forwarded unchanged, with no managed-side validation.
		/// </summary>
		public void SetEMail(string addr)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setEMail(hObj, addr);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Same buffer handling as ErrText.
		/// </summary>
		public string GetFullname()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getFullname(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getFullname(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// Forwards the given text unchanged to the native full name setter.
		/// </summary>
		public void SetFullname(string addr)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setFullname(hObj, addr);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Reads the group list through a collection handle and copies each item into a managed
		/// string array.
		/// </summary>
		public string[] GetGroups()
		{
			IntPtr hGrps = IntPtr.Zero;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getGroups(hObj, out hGrps);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());

			// The collection is built only after the status check, so a failed call never reaches
			// UBICollection with an unset handle.
			UBICollection coll = new UBICollection(hGrps);
			// Both the array length and the loop bound come from GetCount, which is called again
			// on every iteration; an empty collection yields an empty array, never null.
			string[] ret = new string[coll.GetCount()];
			for (int i = 0; i < coll.GetCount(); i++)
			{
				ret[i] = coll.GetItemString(i);
			}
			return ret;
		}

		/// <summary>
		/// Returns the numeric ID reported by the native side; the initial 0 is only returned if
		/// the call succeeds without writing it.
		/// </summary>
		public int GetID()
		{
			int usrID = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getID(hObj, out usrID);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return usrID;
		}

		/// <summary>
		/// The language is returned as the text the native side writes, with no conversion to a
		/// culture object.
		/// </summary>
		public string GetLanguage()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getLanguage(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getLanguage(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The text is forwarded unchanged under CharSet.Ansi marshalling.
		/// </summary>
		public void SetLanguage(string lang)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setLanguage(hObj, lang);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Built exactly like GetGroups: a collection handle is read after the status check and
		/// copied item by item, so an empty collection gives a zero-length array.
		/// </summary>
		public string[] GetLastPasswords()
		{
			IntPtr hPwds = IntPtr.Zero;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getLastPasswords(hObj, out hPwds);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());

			UBICollection coll = new UBICollection(hPwds);
			string[] ret = new string[coll.GetCount()];
			for (int i = 0; i < coll.GetCount(); i++)
			{
				ret[i] = coll.GetItemString(i);
			}
			return ret;
		}

		/// <summary>
		/// Only a native value of 1 means true; every other value reads as false.
		/// </summary>
		public bool GetLDAPSynchr()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getLDAPSynchr(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return (ret == 1);
		}

		/// <summary>
		/// The flag travels as 1 or 0.
		/// </summary>
		public void SetLDAPSynchr(bool synch)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setLDAPSynchr(hObj, synch?1:0);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Every call wraps the returned handle in a new Location, so two calls produce two
		/// distinct wrapper objects.
		/// </summary>
		public Location GetLocation()
		{
			IntPtr hLoc = IntPtr.Zero;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getLocation(hObj, out hLoc);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return new Location(hLoc);
		}

		/// <summary>
		/// hLoc.hObj is read inside the try, so a null argument raises NullReferenceException there
		/// and surfaces as UBIRTException rather than ArgumentNullException.
		/// </summary>
		public void SetLocation(Location hLoc)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setLocation(hObj, hLoc.hObj);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Same buffer handling as ErrText.
		/// </summary>
		public string GetName()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getName(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getName(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The name is forwarded unchanged; whether it is accepted is decided only by the native
		/// call.
		/// </summary>
		public void SetName(string name)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setName(hObj, name);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Only a native value of 1 means true.
		/// </summary>
		public bool GetOSSynchr()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getOSSynchr(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return (ret == 1);
		}

		/// <summary>
		/// true is sent as 1 and false as 0.
		/// </summary>
		public void SetOSSynchr(bool synch)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setOSSynchr(hObj, synch ? 1 : 0);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}
		
		/// <summary>
		/// Only a native value of exactly 1 maps to true; any other value reads as not locked out.
		/// </summary>
		public bool GetLockedOut()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getLockedOut(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return (ret == 1);
		}

		/// <summary>
		/// The parameter is named synch but carries the flag for this setter, sent as 1 for true
		/// and 0 for false.
		/// </summary>
		public void SetLockedOut(bool synch)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setLockedOut(hObj, synch ? 1 : 0);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// The kind is returned as the raw integer, with no mapping to named values.
		/// </summary>
		public int GetObjectKind()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getObjectKind(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret;
		}

		/// <summary>
		/// The level is returned as the raw integer reported by the native side.
		/// </summary>
		public int GetOrgLevel()
		{
			int level = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getOrgLevel(hObj, out level);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return level;
		}

		/// <summary>
		/// Returns the parent unit as text rather than as a wrapper object; buffer handling is the
		/// same one-retry scheme as ErrText.
		/// </summary>
		public string GetParentOrgUnit()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getParentOrgUnit(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getParentOrgUnit(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// Returns whatever text the native side places in the buffer, using the same one-retry
		/// buffer handling as ErrText.
		/// </summary>
		public string GetPassword()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getPassword(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getPassword(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// The text is forwarded unchanged; any policy check happens only in the native call, and a
		/// refusal arrives as UBIRCException.
		/// </summary>
		public void SetPassword(string pwd)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setPassword(hObj, pwd);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Only a native value of exactly 1 maps to true.
		/// </summary>
		public bool GetPasswordRequired()
		{
			int ret = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getPasswordRequired(hObj, out ret);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return (ret == 1);
		}
		/// <summary>
		/// true is sent as 1 and false as 0, matching what GetPasswordRequired compares against.
		/// </summary>
		public void SetPasswordRequired(bool reqd)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_setPasswordRequired(hObj, reqd ? 1 : 0);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Counterpart of AddGroup: the group is identified by name, and a refusal arrives as
		/// UBIRCException.
		/// </summary>
		public void RemoveGroup(string groupName)
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_RemoveGroup(hObj, groupName);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// No method in this class calls Save, so invoking it is left entirely to the caller.
		/// </summary>
		public void Save()
		{
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_Save(hObj);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
		}

		/// <summary>
		/// Every call wraps the returned handle in a new Document object.
		/// </summary>
		public Document GetSchemaData()
		{
			IntPtr hDoc = IntPtr.Zero;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getSchemaData(hObj, out hDoc);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return new Document(hDoc);
		}

		/// <summary>
		/// Returns the numeric client value reported by the native side.
		/// </summary>
		public int GetSysClient()
		{
			int clientID = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getSysClient(hObj, out clientID);
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return clientID;
		}

		/// <summary>
		/// Same buffer handling as ErrText.
		/// </summary>
		public string GetSysClientName()
		{
			int bufferSize = defaultBufferSize;
			StringBuilder ret = new StringBuilder(bufferSize);
			int effLng = 0;
			UBIReturnCode result = UBIReturnCode.ERR_OK;
			try
			{
				result = UBIUsr_getSysClientName(hObj, ret, bufferSize, out effLng);
				if (effLng > bufferSize && result != UBIReturnCode.ERR_OK)
				{
					bufferSize = effLng;
					ret = new StringBuilder(bufferSize);
					result = UBIUsr_getSysClientName(hObj, ret, bufferSize, out effLng);
				}
			}
			catch (Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}

			if (result != UBIReturnCode.ERR_OK)
				throw new UBIRCException(result, ErrText());
			return ret.ToString();
		}

		/// <summary>
		/// Overrides the base Dispose and is also reached from the finalizer; the isDisposed flag
		/// makes repeated calls do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!isDisposed)
			{
				try
				{
					// The return code is ignored and any exception is swallowed, so disposal never
					// throws, including when it runs from the finalizer.
					UBIUsr_releaseObject(hObj);
				}
				catch	{}
				// The flag is set even when the release failed, so the release is attempted at
				// most once per wrapper.
				isDisposed = true;
			}
		}
    }
}
