/*
 * Wraps two native objects from saubi32.dll, a user-info object and a workflow-action object, on
 * top of UBIObject, which supplies the handle hObj, the isDisposed flag and defaultBufferSize.
 * Each getter passes hObj to its native export. Any exception thrown during the call becomes a
 * UBIRTException, and any return code other than ERR_OK becomes a UBIRCException carrying that
 * code and the object's own ErrText. String getters fill a StringBuilder of defaultBufferSize
 * characters and may retry once with the length the native side reports. Dispose releases the
 * handle only once, and the finalizers call it too.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
namespace Com.Quavilin.UBI
{
/// <summary>
/// Status codes returned by the native exports. ERR_OK (0) is the only value the wrappers accept as
/// success; every other member, whether in the low range or the ERROR_ range, is raised as a
/// UBIRCException.
/// </summary>
public enum UBIReturnCode{
	ERR_OK	=	0,									// everything is ok
	ERR_UNSPECIFIEDFAILURE = 1 , 
	ERR_OUT_OF_MEMORY = 2 , 
	ERR_NOT_YET_IMPLEMENTED = 3 , 
	ERR_PROGRAM_EXCEPTION = 4 , 
	ERR_INVALID_HANDLE = 5 , 
	ERR_INVALID_PARAMETER = 6 , 
	ERR_PROP_GET_FAILED = 7 , 
	ERR_PROP_SET_FAILED = 8 , 
	ERR_METHOD_FAILED = 9 , 
	ERR_ACCESS_DENIED = 10 , 
	ERR_DOC_ACCESS_FAILED = 11 , 
	ERR_UNEXPECTED_FNC_CALL = 12 , 
	ERR_INDEX_OUT_OF_RANGE = 13 , 
	ERR_INV_COLL_TYPE = 14 , 
	ERR_FILE_NOT_EXISTS = 15 , 
	ERR_FILE_STILL_EXISTS = 16 , 
	ERR_CREATE_OBJECT = 17 , 
	ERR_NOT_LOGGED_IN = 18 , 
	ERR_NOT_SUPPORTED = 19 , 
	ERR_WRONG_OBJECT_TYPE = 20 , 
	ERROR_AccessDocFailed  = 1115 ,
	ERROR_KeyNotOk = 1222 ,
	ERROR_InsertIndex = 1012 ,
	ERROR_NoDDCFound = 1102 ,
	ERROR_UniqueKeyexists = 1123 ,
	ERROR_CannotConvert  = 1065 ,
	ERROR_QueryFailed = 1310 ,
	ERROR_ODBC_INVALID_PARM = 1250 ,
	ERROR_DbUpdateFailed = 1048 ,
	ERROR_InsertRetrieval = 1013 ,
	ERROR_NoIndexData = 1104 ,
	ERROR_InvalidDoc = 1101 ,
	ERROR_ReplacingBitmaps = 1457 ,
	ERROR_Invalid_Handle = 1453 ,
	ERROR_DefaultprofileBad = 1389 ,
	ERROR_SignatureDidNotVerify = 1289 ,
	ERROR_CannotCreateSignature = 1287 ,
	ERROR_WriteDocData = 1053 ,
	ERROR_CreateRevisionFailed = 1049 ,
	ERROR_CannotWriteDocHeader = 1037 ,
	ERROR_CreateDocFailed = 1010 ,
	ERROR_GatewayConnectFailed = 1298 ,
	ERROR_RepositoryConnectFailed = 1311 ,
	ERROR_BrokerAccessDenied = 1466 ,
	ERROR_DocsvrAccessDenied = 1467 ,
	ERROR_DescrNotFound = 1458 , 
	ERROR_OutOfMedia = 1454 ,
	ERROR_HashPreferred = 1460 ,
	ERROR_CreateDocFailedEx =1435 ,
	ERROR_EventFailed = 1451 ,
	ERROR_ThumbnailGen = 1125 ,
	ERROR_CannotSendBarcode = 1426 ,
	ERROR_Serializing = 1452,
	ERROR_BrokerUpdateStapel = 1468 ,
	ERROR_XREVISE = 1472 ,
	ERROR_InvalidSYSINDEXSTATE = 1469
}

/// <summary>
/// User-info wrapper around a native handle. Its getters read the user's full name, login name,
/// numeric ID and rights string.
/// </summary>
public class UserInfo  : UBIObject
{
	/// <summary>
	/// Each import binds by exact export name with the cdecl convention and ANSI strings. Buffer
	/// exports get a StringBuilder plus its capacity in maxLng, and report a length in effLng,
	/// which the wrappers use as the size needed.
	/// </summary>
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
  		CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_releaseObject(IntPtr hObj);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_setLogMode(IntPtr hObj, int logMode);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_ErrNo(IntPtr hObj);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_ErrText(IntPtr hObj, 
		[Out] System.Text.StringBuilder errText, int maxLng, out int effLng);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_getFullName(IntPtr hObj, 
  		[Out, MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder fullname, int maxLng, out int effLng);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_getName(IntPtr hObj, 
  		[Out, MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder namestr, int maxLng, out int effLng);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_getID(IntPtr hObj, out int ID);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIUsrInfo_getRights(IntPtr hObj, 
  		[Out] System.Text.StringBuilder rights, int maxLng, out int effLng);
	
	/// <summary>
	/// Internal, so only code in this assembly can wrap a handle. The handle is handed unchanged to
	/// UBIObject.
	/// </summary>
	internal UserInfo (IntPtr handle) : base (handle) {}
	
	/// <summary>
	/// The finalizer releases the native object when Dispose was never called. Because of the
	/// isDisposed guard, a release that already happened is not repeated.
	/// </summary>
	~UserInfo()
   	{
		Dispose();
	}
	
	/// <summary>
	/// Passes logMode to the native object unchanged. No value is returned; a non-OK code throws.
	/// </summary>
	public void SetLogMode(int logMode){
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIUsrInfo_setLogMode( hObj, logMode );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
	}
	
	/// <summary>
	/// Returns the native code as is, with no check and no exception. This makes it usable after a
	/// failure has already been reported.
	/// </summary>
	public UBIReturnCode ErrNo(){
		return UBIUsrInfo_ErrNo(hObj);
	}
	
	/// <summary>
	/// Fetches the native error text for this handle. GetFullName, GetName, GetRights and every
	/// failed call use the same buffer pattern.
	/// </summary>
	public string ErrText(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIUsrInfo_ErrText(hObj, b, buff, out retLen);
			// The retry runs only when both conditions hold: the reported length exceeds the
			// buffer and the code is not ERR_OK. For example, with a first buffer of 256 and a
			// reported length of 300, the second call gets a 300-character buffer. If the first
			// call returned ERR_OK, the text is taken as written even when retLen is larger.
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIUsrInfo_ErrText(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		// When the error text itself cannot be read, the exception message is the name of the
		// return code.
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,retCode.ToString());
		return b.ToString();
	}
	
	/// <summary>
	/// Returns the user's full name. Its text is read into a buffer that can be retried once, as in
	/// ErrText.
	/// </summary>
	public string GetFullName(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIUsrInfo_getFullName(hObj, b, buff, out retLen);
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIUsrInfo_getFullName(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return b.ToString();
	}
	
	/// <summary>
	/// Returns the user's name through the same one-retry buffer pattern.
	/// </summary>
	public string GetName(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIUsrInfo_getName(hObj, b, buff, out retLen);
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIUsrInfo_getName(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return b.ToString();
	}
	
	/// <summary>
	/// retVal starts at 0, but it is returned only when the native call reports ERR_OK. On any
	/// other code the call throws instead of returning 0.
	/// </summary>
	public int GetID(){
		int retVal = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIUsrInfo_getID( hObj, out retVal );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return retVal;
	}
	
	/// <summary>
	/// Returns the rights as the raw string the native side writes. No parsing is done.
	/// </summary>
	public string GetRights(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIUsrInfo_getRights(hObj, b, buff, out retLen);
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIUsrInfo_getRights(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return b.ToString();
	}
	
	/// <summary>
	/// Releases the native object once and then sets isDisposed, so later calls and the finalizer
	/// do nothing. The release's return code is not checked, and any exception it throws is
	/// swallowed, so disposing never throws.
	/// </summary>
	public override void Dispose()
	{
		if(!isDisposed){
			try{
				UBIUsrInfo_releaseObject(hObj);
			}catch{}
			isDisposed = true;
		}
	}
}

/// <summary>
/// Workflow-action wrapper. It reads the action's transition, action value, enabled flag and menu
/// text, using the same call and error conventions as UserInfo.
/// </summary>
public class WfAction : UBIObject
{
	/// <summary>
	/// Same binding rules as the UserInfo imports. Each export takes the action handle first.
	/// </summary>
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
  		CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_releaseObject(IntPtr hObj);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_setLogMode(IntPtr hObj, int logMode);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_ErrNo(IntPtr hObj);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_ErrText(IntPtr hObj, 
		[Out] System.Text.StringBuilder errText, int maxLng, out int effLng);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_getTransition(IntPtr hObj, out int subId);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_getWfAction(IntPtr hObj, out int wfAction);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_getEnabled(IntPtr hObj, out int enabled);
	[DllImport("saubi32.dll", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true,
      	CallingConvention=CallingConvention.Cdecl)]static extern UBIReturnCode UBIWFAct_getMenuStr(IntPtr hObj,  
  		[Out] System.Text.StringBuilder menuStr, int maxLng, out int effLng);
	
	/// <summary>
	/// Internal constructor; the handle is passed unchanged to UBIObject.
	/// </summary>
	internal WfAction (IntPtr handle) : base (handle) {}
	
	/// <summary>
	/// Finalizer that releases the native action if Dispose was not called.
	/// </summary>
	~WfAction()
   	{
		Dispose();
	}
	
	/// <summary>
	/// Sets the native log mode for this action. A non-OK code throws with the action's error text.
	/// </summary>
	public void SetLogMode(int logMode){
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIWFAct_setLogMode( hObj, logMode );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
	}
	
	/// <summary>
	/// Returns the action's last native code without checking it or throwing.
	/// </summary>
	public UBIReturnCode ErrNo(){
		return UBIWFAct_ErrNo(hObj);
	}
	
	/// <summary>
	/// Reads the action's error text. The buffer is retried once, only when a larger length comes
	/// back together with a non-OK code.
	/// </summary>
	public string ErrText(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIWFAct_ErrText(hObj, b, buff, out retLen);
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIWFAct_ErrText(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,retCode.ToString());
		return b.ToString();
	}
	
	/// <summary>
	/// Returns the transition value that the native export writes to its subId parameter. It throws
	/// instead of returning when the code is not ERR_OK.
	/// </summary>
	public int GetTransition(){
		int retVal = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIWFAct_getTransition( hObj, out retVal );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return retVal;
	}
	
	/// <summary>
	/// Returns the integer that UBIWFAct_getWfAction writes, passed through without interpretation.
	/// </summary>
	public int GetWfAction(){
		int retVal = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIWFAct_getWfAction( hObj, out retVal );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return retVal;
	}
	
	/// <summary>
	/// Reads the enabled flag as an int from the native side.
	/// </summary>
	public bool GetEnabled(){
		int retVal = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
  			retCode = UBIWFAct_getEnabled( hObj, out retVal );
		}
		catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		// Only exactly 1 counts as enabled. A value of 0, 2 or -1 all yield false.
		return (retVal == 1);
	}
	
	/// <summary>
	/// Returns the action's menu text, using the one-retry buffer pattern.
	/// </summary>
	public string GetMenuStr(){
		int buff = defaultBufferSize;
		System.Text.StringBuilder b = new System.Text.StringBuilder(buff);
		int retLen = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try{
			retCode = UBIWFAct_getMenuStr(hObj, b, buff, out retLen);
			if(retLen > buff && retCode != UBIReturnCode.ERR_OK){
				buff = retLen;
				b = new System.Text.StringBuilder(buff);
				retCode = UBIWFAct_getMenuStr(hObj, b, buff, out retLen);
			}
		}catch(Exception ex){
			throw new UBIRTException(ex.ToString());
		}
		if(retCode != UBIReturnCode.ERR_OK)
			throw new UBIRCException(retCode,ErrText());
		return b.ToString();
	}
	
	/// <summary>
	/// Releases the action handle at most once, ignoring both the return code and any exception.
	/// </summary>
	public override void Dispose()
	{
		if(!isDisposed){
			try{
				UBIWFAct_releaseObject(hObj);
			}catch{}
			isDisposed = true;
		}
	}
}
}
