/*
 * Wraps one native application handle and exposes the native application calls as methods,
 * forwarding that handle with each call. The handle comes from a static creation call that runs
 * inside the base constructor call, so the object exists only if creation succeeded. Every method
 * follows one path: a managed exception raised by the native call becomes UBIRTException, and a
 * non-OK return code becomes UBIRCException carrying the text fetched through ErrText. Text
 * results use a two-pass buffer: a StringBuilder of defaultBufferSize first, then one retry sized
 * to the length the native side reports when it fails. Name lists are copied out of UBICollection
 * into string arrays, while the shorter overloads forward fixed defaults: an empty string, iniType
 * 0 and userId -1.
 */
using System;

namespace Com.Quavilin.UBI
{
   /*!
	<summary>An application-wide object, one instance must be available to be able to use UBI.
	</summary>
	<p>
	This object has been designed in order to behave like the Java wrapper. So calls on this object
	 can be performed from any thread, the Application object will take care that all calls will be
	 redirected to the UBIserver thread, no matter from which client thread those calls are performed.
	 That simplifies building multi threaded clients.
	</p>
    */
	public	partial	class	Application	:	UBIObject
	{
		/// <summary>
		/// Static because it must run inside the base(...) call, before any instance or hObj
		/// exists; it either returns the handle from the native call or throws, so the constructor
		/// never completes after a failed creation.
		/// </summary>
		private	static	IntPtr	create()
		{
			IntPtr result = IntPtr.Zero;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;

			try {
				// Any managed exception from the call itself, such as a failure to load the
				// library or to find the entry point, is caught below and rethrown as
				// UBIRTException with the full exception text.
				rc = UBIApp_createObject(out result);
			}
			catch(Exception exc) {
				throw new UBIRTException(exc.ToString());
			}

			// A fixed message is used here instead of ErrText, because ErrText needs the hObj of a
			// constructed instance and none exists yet.
			if (rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc, "unnable to create Application object");

			return result;
		}

		/// <summary>
		///  Constructor, so an instance of this object is available.
		/// </summary>
		public Application() : base(Application.create())
		{
		}

		/// <summary>
		/// When the garbage collector finalizes an instance, the finalizer calls Dispose on it.
		/// </summary>
		~Application()
		{
			Dispose();
		}

   /// <summary>
   ///  sets the log mode to be used when creating logfiles.
   /// </summary>
   /// <param name="logMode">
   ///  Parameter to set the log mode, refer to UBILogModes for possible values.
   /// </param>
		public void SetLogMode (int logMode)
	{
		// rc starts as ERR_OK but is always replaced by the native result; if the call throws, the
		// catch block rethrows before rc is read.
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// logMode is not validated here; a value the native side rejects comes back as a
			// non-OK code and is raised as UBIRCException.
			rc = UBIApp_setLogMode(hObj, 
 logMode
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		// ErrText is fetched right after the failing call, so per the ErrNo remark the text
		// describes this failure before another call on the same thread replaces it.
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

	/// <summary>
	///  Returns the last nr of the last UBI call in the calling thread.
	/// </summary>
	/// <remarks>
	///  Only the last call performed from the <i>same thread</i> is of concern here;
	/// if you have two threads issuing commands then you will
	/// have to turn on synchronisation in order to get the correct return codes!
	/// </remarks>
	public UBIReturnCode 
	ErrNo ()
	{
		// Unlike the other methods, this call has no try/catch and does not throw on a non-OK
		// code; the code is returned as is and a marshalling exception propagates unwrapped.
		return UBIApp_ErrNo (
		 hObj 
		);
	}

	/// <summary>
	///  Returns a textual representation of the last UBI error/state that occured in the Java Wrapper or UBIclient DLL.
	/// </summary>
	public 
		string 
	ErrText ()
	{
		// First pass uses the default capacity; the native call reports in reqLength how many
		// characters the full text needs.
		int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			rc = UBIApp_ErrText (hObj, 
 sBuilder 
, bufferLength, out reqLength);
			// A second pass is needed only when the call failed and the text did not fit. For
			// example, with a 256-character buffer and reqLength 600, bDone is false and the call
			// is repeated with capacity 600; with reqLength 40 or rc ERR_OK the first result
			// stands.
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				// The retry happens at most once; if the second call still fails, rc stays non-OK
				// and is raised below instead of looping.
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_ErrText (hObj, 
 sBuilder 
, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, "unable to retrieve error text");
 		// On success the builder holds the text the native side wrote into it, from the first or
 		// the resized pass.
 		return sBuilder.ToString() ;
	}			

	/// <summary>
	/// starts a section in which the client is an active thread.
	/// </summary>
	/// <remarks>
	///  A unsuccessful ThreadEnter call results in an exception.
	/// </remarks>
	public void ThreadEnter (
	string 	sourceFile 
	, int 	sourceLine 
	)
	{
		// Starts an active-thread section; the matching ThreadLeave ends it, so callers pair the
		// two on the same thread.
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// sourceFile and sourceLine are forwarded unchanged as identification of the caller's
			// position for the native side.
			rc = UBIApp_ThreadEnter(hObj, 
 sourceFile 
, sourceLine );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

  /// <summary>
	///  returns when the client has left the active thread section.
  /// </summary>
  /// <remarks>
	/// An unsuccessful ThreadLeave call results in an exception.
	/// </remarks>
	public void ThreadLeave ()
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Only the handle is passed, so the section closed is the one opened by the preceding
			// ThreadEnter of this thread.
			rc = UBIApp_ThreadLeave(hObj);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  retrieves an instance of the global ACL collection
		/// </summary>
		/// <returns>
		///  The collection of ACLs.
		/// </returns>
	public 
		Collection<ACL> 
	GetACLs ()
	{
		// Assigned only through the out parameter; it is read only after the code check confirms
		// success.
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			rc = UBIApp_getACLs (hObj, 
 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// The native handle is wrapped as is in Collection<ACL>; no items are read at this point.
		return new Collection<ACL> (hCollection);
  	}			

		/// <summary>
		///  Adds a new ACL
		/// </summary>
		public void AddACL(
		 string aclName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Only registers the name; use CreateACL to obtain an ACL object that can be edited
			// afterwards.
			rc = UBIApp_AddACL(hObj,
		 aclName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Creates a new ACL for further editing
		/// </summary>
		/// <param name="aclName">
		///  name of the ACL
		/// </param>
		/// <param name="aclDescription">
		///  description of the new ACL
		/// </param>
		public ACL	CreateACL (
		string 	aclName 
		, 
		string 	aclDescription 
		)
		{
		IntPtr	hObject;
		UBIReturnCode rc;
		try {
			// Unlike AddACL, this call also passes a description and returns a handle for the new
			// ACL through hObject.
			rc = UBIApp_CreateACL (hObj, 
 aclName 
, aclDescription, out hObject );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// The returned ACL wraps the native handle; it is built only after rc was checked, so it
		// never wraps a handle from a failed call.
		return new ACL (hObject);
		}

		/// <summary>
		///  Creates a user group.
		/// </summary>
		/// <remarks>
		///  If the user group exists already the call will just return.
		/// </remarks>
		/// <param name="grpName">
		///  Name of the user group
		/// </param>
		/// <param name="usrName">
		///  User to add to the requested group upon creation
		/// </param>
		public void AddGroup (string 	grpName 
		,
		string 	usrName )
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Both names are forwarded in one call, so creating the group and adding the user
			// succeed or fail together as a single return code.
			rc = UBIApp_AddGroup(hObj, grpName 
, usrName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Creates a user group.
		/// </summary>
		/// <remarks>
		/// If the user group exists already the call will just
		/// return.
		/// </remarks>
		/// <param name="grpName">
		///  Name of the user group
		/// </param>
		public void AddGroup (string 	grpName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Same native call as the two-argument overload, with an empty string in place of the
			// user name.
			rc = UBIApp_AddGroup(hObj, grpName 
, "" );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Creates a user location.
		/// </summary>
		/// <remarks>
		/// If the user location exists already the call will just
		/// return.
		/// </remarks>
		/// <param name="locName">
		///  Name of the user location
		/// </param>
		public void AddLocation (
		 string locName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The name is forwarded unchanged; an existing location is not an error per the
			// remark, so only real failures raise UBIRCException.
			rc = UBIApp_AddLocation(hObj,
		 locName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Creates a user role.
		/// </summary>
		/// <remarks>
		/// If the user role exists already the call will just
		/// return.
		/// </remarks>
		/// <param name="rolName">
		///  Name of the user role
		/// </param>
		public void AddRole (
		 string rolName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Same single-name pattern as AddLocation, forwarding the role name unchanged.
			rc = UBIApp_AddRole(hObj,
		 rolName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Creates a user
		/// </summary>
		/// <remarks>
		///  If the user exists already the call will just return.
		/// </remarks>
		/// <param name="usrName">
		///  name of the user
		/// </param>
		public void AddUser (
		 string usrName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Same single-name pattern, forwarding the user name; DeleteUser is the matching
			// removal call.
			rc = UBIApp_AddUser(hObj,
		 usrName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  retrieves the current automatic mode
		/// </summary>
		public
		int	GetAutomaticMode ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// result is preset to 0 but replaced by the native value; it is returned only when rc
			// is ERR_OK.
			rc = UBIApp_getAutomaticMode (hObj, out result);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result;
	}

	/// <summary>
	///  the mode how to automatically scan new document indexes.
	/// </summary>
	public void SetAutomaticMode (
	 int autoMode 
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The mode number is forwarded without any range check; rejection comes back as a
			// return code.
			rc = UBIApp_setAutomaticMode(hObj,
		 autoMode 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

	/// <summary>
	///  returns the current autoNextIndex flag
	/// </summary>
	public bool 
	GetAutoNextIndex ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// The native flag arrives as an int through the out parameter.
			rc = UBIApp_getAutoNextIndex (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// Only exactly 1 maps to true; 0, 2 or -1 all read as false.
		return result == 1;
	}

	/// <summary>
	///  the mode how to process the autoNextIndex flag.
	/// </summary>
	public void SetAutoNextIndex (
	 bool 	autoNextIndex
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The bool is sent as 1 or 0, the same encoding the getter tests with result == 1.
			rc = UBIApp_setAutoNextIndex(hObj,
		 autoNextIndex ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

	/// <summary>
	///  starts a transaction set in a session
	/// </summary>
	public 
		string 
	BeginTransaction ()
	{
		// Same two-pass buffer protocol as ErrText; the returned string is whatever text the
		// native side writes for the started transaction.
		int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			rc = UBIApp_BeginTransaction (hObj, 
 sBuilder 
, bufferLength, out reqLength);
			// Retries once with reqLength capacity only when the call failed and reported a need
			// larger than the buffer.
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_BeginTransaction (hObj, 
 sBuilder 
, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
 		// The text from the successful pass is returned to the caller unchanged.
 		return sBuilder.ToString() ;
	}			

	/// <summary>
	///  returns the current clearDisplay flag
	/// </summary>
	public bool 
	GetClearDisplay ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Read through an int out parameter and turned into bool by comparing with 1.
			rc = UBIApp_getClearDisplay (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result == 1;
	}

	/// <summary>
	///  the mode how to process the clearDisplay flag.
	/// </summary>
	public void SetClearDisplay (
	 bool 	clear
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// true becomes 1 and false becomes 0 before the call.
			rc = UBIApp_setClearDisplay(hObj,
		 clear ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  retrieves the names to the local database of the selected client or all clients
		///  if client name is an empty string
		/// </summary>
		/// <param name="clientName">
		///  the name of the client to retrieve the database names from
		/// </param>
		public string[] GetClientDBNames (
		string 	clientName 
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// clientName is forwarded unchanged and the native side returns a collection handle of
			// database names.
			rc = UBIApp_getClientDBNames (hObj, clientName,
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 // The names are copied into a plain string array, so the caller gets a managed array
		 // instead of the collection object.
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            // Example: a count of 3 yields an array of length 3 filled from items 0, 1 and 2; a
            // count of 0 yields an empty array, not null.
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  retrieves the names to the local database of all clients
		/// </summary>
		public string[] GetClientDBNames (
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// An empty string is passed in place of the client name, matching a call of the
			// one-argument overload with "".
			rc = UBIApp_getClientDBNames (hObj, "",
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 // Same copy loop as the one-argument overload, turning the collection into a string
		 // array.
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  retrieves the client kind from client
		/// </summary>
		/// <param name="ddcName">
		///  the name of the DDC to retrieve the client kind from
		/// </param>
		public
		int	GetClientKind (
		 string 	ddcName
		)
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// ddcName is forwarded as the lookup key and the kind comes back as a raw int,
			// returned without mapping.
			rc = UBIApp_getClientKind (hObj, ddcName,
		 out result 
 );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result;
	}

		/// <summary>
		///  retrieves the names of the defined masks from the ddc of client specified.
		/// </summary>
		/// <param name="clientName">
		///  the name of the client to retrieve the mask names from
		/// </param>
		public string[] GetClientMaskNames (
		string 	clientName 
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// Same collection-to-array pattern as GetClientDBNames, here with mask names for the
			// given client.
			rc = UBIApp_getClientMaskNames (hObj, clientName,
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 // Each item is read with GetItemString by index, so the array order follows the
		 // collection order.
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  retrieves the names of the defined masks from the ddc of all clients.
		/// </summary>
		public string[] GetClientMaskNames (
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// Forwards an empty client name, the same value the one-argument overload passes when
			// given "".
			rc = UBIApp_getClientMaskNames (hObj, "",
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  retrieves the names of all clients
		/// </summary>
		public string[] GetClients (
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// No filter argument; the native side fills one collection with every client name.
			rc = UBIApp_getClients (hObj,
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 // Copied into an array of exactly GetCount() entries, in collection order.
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  Closes all documents belonging to the window with the specified id.
		///  windowid an empty string means "this appl instance"
		/// </summary>
		public void CloseAll (
		 string windowId 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// windowId is forwarded as given, so an empty string selects the case described in the
			// summary.
			rc = UBIApp_CloseAll(hObj,
		 windowId 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Closes all documents belonging to this appliction instance.
		/// </summary>
		public void CloseAll (
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Equivalent to CloseAll("").
			rc = UBIApp_CloseAll(hObj,
		 "" );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  retrieves the current color compression on the client side.
		/// </summary>
		public
		int	GetColorCompression ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// The compression type comes back as a raw int and is returned without interpretation.
			rc = UBIApp_getColorCompression (hObj, out result);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result;
	}

	/// <summary>
	///  the mode for the client side color compression
	/// </summary>
	/// <remarks>
	///  Changes the current color compression type and sets the compression levels.
	///  After changing the type of the compression the compression levels
	///  are initialized with the minimal compression level and the maximal compression level.
	/// </remarks>
	public void SetColorCompression (
	 int colCompr 
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Per the remark, changing the type also resets the compression levels, so set the
			// quality with SetColorQuality after this call, not before.
			rc = UBIApp_setColorCompression(hObj,
		 colCompr 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

	/// <summary>
	///  retrieves the current setting of the quality level of the color compression
	/// </summary>
	/// <remarks>
	///  Returns the current setting of the quality level of the color compression.
	///  If the quality level is set to
	///  COLC_MIN_COMPR , the image data will be compressed to the minimum size without
	///  concerning the image quality. If the quality level is set to
	///  COLC_MAX_COMPR , you will guarantee the best image quality the compression
	///  algorithm can provide.
	/// </remarks>
	public
	int	GetColorQuality ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Returned as the raw level the native side reports.
			rc = UBIApp_getColorQuality (hObj, out result);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result;
	}

	/// <summary>
	///  Set the quality level of the client side color compression.
	/// </summary>
	/// <remarks>
	///  The function allows to set the color quality level in the range between
	///   COLC_MIN_COMPR (0) and COLC_MAX_COMPR (100).
	///  If the quality level is set to
	///  COLC_MIN_COMPR , the image data will be compressed to the minimum size without
	///  concerning the image quality. If the quality level is set to
	///  COLC_MAX_COMPR , you will guarantee the best image quality the compression
	///  algorithm can provide.
	/// </remarks>
	public void SetColorQuality (
	 int colQuality 
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The level is not clamped to the 0..100 range here; an out-of-range value is left to
			// the native side and surfaces only as a return code.
			rc = UBIApp_setColorQuality(hObj,
		 colQuality 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  Creates an Adhoc Workflow process and returns the object used to access programmatically the processing functions.
		///  The processing functions are described in the class AdhocWfProcess.
		/// </summary>
		public AdhocWfProcess	CreateAdhocWorkflow ()
	{
		IntPtr hObject;
		UBIReturnCode rc;
		try {
			// The native side creates the process and hands back its handle in hObject.
			rc = UBIApp_CreateAdhocWorkflow (hObj, out hObject);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
			// Wrapped only after rc is confirmed OK, so an AdhocWfProcess never holds a handle
			// from a failed call.
			return new AdhocWfProcess(hObject);
	}

		/// <summary>
		///  Creates an Adhoc Workflow step and returns the object used
		///  to access programmatically the processing functions. The processing functions
		///  are described in the class AdhocWfStep.
		/// </summary>
		public AdhocWfStep	CreateAdhocWorkflowStep ()
	{
		IntPtr hObject;
		UBIReturnCode rc;
		try {
			// Same create-and-wrap pattern, producing a step instead of a process.
			rc = UBIApp_CreateAdhocWorkflowStep (hObj, out hObject);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
			return new AdhocWfStep(hObject);
	}

	/// <summary>
	///  Creates a new cursor instance.
	/// </summary>
	/// <remarks>
	///  The cursor object is initialized with the specified database instace and
	///  it refers to the default ddc that is set with UBIApp_setDocDefinition().
	///  The preset DDC is the one specified with the parameter -ddc in command line.
	/// </remarks>
	public Cursor	CreateCursor ( string dbName )
	{
		IntPtr hObject;
		UBIReturnCode rc;
		try {
			// dbName selects the database; the DDC used is whichever one is currently set, so call
			// SetDocDefinition first to change it.
			rc = UBIApp_CreateCursor (hObj, dbName, out hObject);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
			// The Cursor wraps the handle returned by the native call.
			return new Cursor(hObject);
	}

		/// <summary>
		///  Creates a Document object
		/// </summary>
		public Document	CreateDoc ()
	{
		IntPtr hObject;
		UBIReturnCode rc;
		try {
			// Creates a native document and wraps its handle in a Document once rc is ERR_OK.
			rc = UBIApp_CreateDoc (hObj, out hObject);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
			return new Document(hObject);
		}

	/// <summary>
	///  returns the current ServerStatus object
	/// </summary>
	/// <remarks>
	///  <p>	
	///  Refer to DMServerStatus for possible values.
	///  </p>
	///  <p>
	///  The caller has to dispose this object when it is not needed any more.
	///  </p>
	/// </remarks>
	/// <param name="server">
	///  parameter to retrieve information from the server or client side.
	///  Refer to DMServerStatus for possible values.
	/// </param>
	public ServerStatus 
	CurrentServerStatus (
	 int server 
	)
	{
		IntPtr	hServerStatus;
		UBIReturnCode rc;
		try {
			// server is forwarded as the DMServerStatus selector without checking it here.
			rc = UBIApp_CurrentServerStatus (hObj, 
 server 
, out hServerStatus 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// A new ServerStatus is built on every call; per the remark the caller disposes it.
		return new ServerStatus (hServerStatus);
	}

	/// <summary>
	///  returns the authenticated valid user.
	///  <p>
	///  The caller has to dispose this object when it is not needed any more.
	///  </p>
	/// </summary>
	public User 
	GetCurrentUser ()
	{
		IntPtr	hUser;
		UBIReturnCode rc;
		try {
			// The native side returns a handle to the authenticated user.
			rc = UBIApp_getCurrentUser (hObj, 
 out hUser 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// A fresh User wrapper is created per call, which the caller disposes.
		return new User (hUser);
	}

		/// <summary>
		///  retrieve the list of overall databases.
		/// </summary>
		public string[] GetDatabases (
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// Same collection-to-array pattern, with no filter argument.
			rc = UBIApp_getDatabases (hObj,
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	
		 // The result is a managed string array of every database name, empty if the collection
		 // has none.
		 UBICollection myResult = new UBICollection(hCollection);
	    	string[] names = new string[myResult.GetCount()];
            for (int i = 0; i < myResult.GetCount(); i++) {
                names[i] = myResult.GetItemString(i);
            }
            return names;
		}

		/// <summary>
		///  retrieves the global DDC fields.
		/// </summary>
		/// <remarks>
		///  the caller has to dispose this object when it is not needed anymore.
		/// </remarks>
		/// <param name="dbName">
		///  name of the database
		/// </param>
		public Collection<DDCField>	GetDDCFields(
		string 	dbName 
		)
		{
		IntPtr	hCollection;
		UBIReturnCode rc;
		try {
			// dbName selects the database whose DDC fields are returned as one collection handle.
			rc = UBIApp_getDDCFields (hObj, dbName,
		 out hCollection 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// Wrapped in Collection<DDCField>, which the caller disposes according to the remark.
		return new Collection<DDCField> (hCollection);
		}

		/// <summary>
		///  Removes an existing ACL
		/// </summary>
		public void DeleteACL(
		 string aclName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Counterpart of AddACL and CreateACL: removes by name, and failures arrive as a
			// return code.
			rc = UBIApp_DeleteACL(hObj,
		 aclName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Removes an existing group.
		/// </summary>
		public void DeleteGroup(
		 string grpName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Removes the group by name; counterpart of both AddGroup overloads.
			rc = UBIApp_DeleteGroup(hObj,
		 grpName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Removes an existing location
		/// </summary>
		public void DeleteLocation(
		 string locName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Removes the location by name; counterpart of AddLocation.
			rc = UBIApp_DeleteLocation(hObj,
		 locName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Removes an existing role
		/// </summary>
		public void DeleteRole(
		 string rolName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Removes the role by name; counterpart of AddRole.
			rc = UBIApp_DeleteRole(hObj,
		 rolName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  Removes an existing user
		/// </summary>
		public void DeleteUser(
		 string usrName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Removes the user by name; counterpart of AddUser.
			rc = UBIApp_DeleteUser(hObj,
		 usrName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  returns the current directJPEG flag
		/// </summary>
		public bool 
	GetDirectJPEG ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Flag read as an int and compared with 1 below.
			rc = UBIApp_getDirectJPEG (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// Only 1 counts as true.
		return result == 1;
	}

	/// <summary>
	///  the mode how to process a image transfer.
	/// </summary>
	public void SetDirectJPEG (
	 bool	 direct
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Encoded as 1 or 0 for the native side.
			rc = UBIApp_setDirectJPEG(hObj,
		 direct ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  Opens the default dialog box for external resource input
		///  the user can open a directory and select its content. After the dialog has
		///  been closed the list of file names representing the selected files with their
		///  pathnames is returned. In the filenames are separated with a comma.
		///  This function also can be used to perform a file selection with the <b>UBIresource</b> 
		///  class
		/// </summary>
		public
		string 	DirOpenDlg ( 
		string 	defaultPath )
	{
		int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			// defaultPath is forwarded as the starting location of the dialog; the selected paths
			// come back as one comma-separated string.
			rc = UBIApp_DirOpenDlg (hObj, defaultPath, 
 sBuilder 
, bufferLength, out reqLength);
			// Same rule as ErrText: the resize happens only after a failed call whose reqLength
			// exceeds the current capacity.
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_DirOpenDlg (hObj, defaultPath, 
 sBuilder 
, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
 		// The comma-separated selection is returned as a single string; splitting is left to the
 		// caller.
 		return sBuilder.ToString() ;
	}				

	/// <summary>
	///  Opens the default dialog box for external resource input
	///  the user can open a directory and select its content. After the dialog has
	///  been closed the list of file names representing the selected files with their
	///  pathnames is returned. In the filenames are separated with a comma.
	///  This function also can be used to perform a file selection with the <b>UBIresource</b> 
	///  class
	/// </summary>
		public
		string 	DirOpenDlg (
		)
	{
		int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			// Forwards an empty string as defaultPath, matching a call of the one-argument
			// overload with "".
			rc = UBIApp_DirOpenDlg (hObj, "", 
 sBuilder 
, bufferLength, out reqLength);
			// Same single retry with reqLength capacity.
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_DirOpenDlg (hObj, "", 
 sBuilder 
, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
 		return sBuilder.ToString() ;
	}				

	/// <summary>
	///  returns the current disableStructWindow flag
	/// </summary>
	public bool 
	GetDisableStructWindow ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Read as an int and turned into bool by the == 1 test.
			rc = UBIApp_getDisableStructWindow (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result == 1;
	}

	/// <summary>
	///  the mode how to process the disableStructWindow flag.
	/// </summary>
	public void SetDisableStructWindow (
	 bool 	noStruct
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// noStruct true is sent as 1, false as 0.
			rc = UBIApp_setDisableStructWindow(hObj,
		 noStruct ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  deletes a ini section with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section to be deleted
		/// </param>
		/// <param name="iniType">
		///  iniType parameter to decide whether or not the ini file is a user specific ini
		///  file or common to all users
		/// </param>
		/// <param name="userId">
		///  specific user id: if set to -1 the current user is assumed else the valid user with that id
		/// </param>
		public void DeleteSection (
		 string 	section 
		, int 	iniType 
		, int 	userId 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// section, iniType and userId are forwarded unchanged; per the parameter docs, userId
			// -1 selects the current user.
			rc = UBIApp_DeleteSection(hObj,
		 section 
, iniType, userId 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  deletes a ini section with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section to be deleted
		/// </param>
		/// <param name="iniType">
		///  iniType parameter to decide whether or not the ini file is a user specific ini
		///  file or common to all users
		/// </param>
		public void DeleteSection (
		 string 	section 
		, int 	iniType 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Fixes userId at -1, the current user, and forwards the given iniType.
			rc = UBIApp_DeleteSection(hObj,
		 section 
, iniType, -1  );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  deletes a ini section with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section to be deleted
		/// </param>
		public void DeleteSection (
		 string 	section 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Fixes iniType at 0 and userId at -1, so this equals DeleteSection(section, 0, -1).
			rc = UBIApp_DeleteSection(hObj,
		 section 
, 0, -1  );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  deletes a ini entry with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section the key belongs to
		/// </param>
		/// <param name="key">
		///  the name of the key to be deleted
		/// </param>
		/// <param name="iniType">
		///  iniType parameter to decide whether or not the ini file is a user specific ini
		///  file or common to all users
		/// </param>
		/// <param name="userId">
		///  specific user id: if set to -1 the current user is assumed else the valid user with that id
		/// </param>
		public void DeleteString (
		 string 	section 
		, 
		string 	key 
		, int 	iniType 
		, int 	userId 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Removes a single key; section and key are both forwarded along with iniType and
			// userId.
			rc = UBIApp_DeleteString(hObj,
		 section 
, key, iniType, userId 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  deletes a ini entry with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section the key belongs to
		/// </param>
		/// <param name="key">
		///  the name of the key to be deleted
		/// </param>
		/// <param name="iniType">
		///  iniType parameter to decide whether or not the ini file is a user specific ini
		///  file or common to all users
		/// </param>
		public void DeleteString (
		 string 	section 
		, 
		string 	key 
		, int 	iniType 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Equals DeleteString(section, key, iniType, -1).
			rc = UBIApp_DeleteString(hObj,
		 section 
, key, iniType, -1  );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  deletes a ini entry with the user context depending on the ini type
		/// </summary>
		/// <param name="section">
		///  the name of the section the key belongs to
		/// </param>
		/// <param name="key">
		///  the name of the key to be deleted
		/// </param>
		public void DeleteString (
		 string 	section 
		, 
		string 	key 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Equals DeleteString(section, key, 0, -1), the same defaults as the one-argument
			// DeleteSection.
			rc = UBIApp_DeleteString(hObj,
		 section 
, key, 0, -1  );
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  retrieves the name of the default document definition context for a client instance
		/// </summary>
		/// <remarks>
		///  A client is automatically created with the first process immediately using the UBI classes
		///  respectively the first call immediately made from within the process. 
		///  A client instance represents the indexes, masks
		///  and application and user configuration envirenement of a DDC.
		///  <p>
		///  Depending on the command line argument -ddc the default DDC selection is
		///  determined on the login screen for a client application. Usually this option
		///  is automatically set when clicking on an application button on the dialog pane.
		///  If there is no DDC selection for a DDC standard <b>UBIapp.ddc</b> is used.
		///  </p>
		///  <p>
		///  The client instance represents the processing state of an independend UBI client.
		///  For example every client instance has its own open document, current db and ddc
		///  attributsm and so the different clients cannot influence each other. The only way
		///  to influence each other is to have more than on instance of UBI within one process.
		///  </p>
		/// </remarks>
		public string GetDocDefinition ()
	{
        int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			// Same two-pass buffer protocol as ErrText, returning the current DDC name.
			rc = UBIApp_getDocDefinition (hObj, sBuilder, bufferLength, out reqLength);
			// Example: a failed first call reporting reqLength 300 against a smaller capacity
			// triggers one retry with a 300-character builder.
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_getDocDefinition (hObj, sBuilder, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
 		return sBuilder.ToString() ;
	}				

		/// <summary>
		///  selects the document definition context of the client.
		/// </summary>
		/// <param name="ddcName">
		///  the name of the document definintion file name
		/// </param>
		public void SetDocDefinition (
		 string 	ddcName 
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The selected DDC becomes the one later CreateCursor calls refer to, according to the
			// CreateCursor remark.
			rc = UBIApp_setDocDefinition(hObj,
		 ddcName 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

	/// <summary>
	///  checks for pending UBI events and executes them if any.
	/// </summary>
	/// <remarks>
	///  UBI Events can occur when you are for example in the middle of a display operation and
	///  the user clicks on an existing field in the window containing your display. The result is that
	///  the active display operation is initiated at the user side and you get immediately a callback to
	///  the fieldChanged function of ddoHook.
	///  <p>
	///  DoEvents is polling for
	///  UBI events. All events that myght have occured are processed by UBI.
	///  </p>
	/// </remarks>
	public void
	DoEvents ()
	{
		UBIReturnCode rc;
  		try{
  			// Processes pending events inside this call, so hook callbacks such as fieldChanged
  			// can run before it returns.
  			rc = UBIApp_DoEvents (hObj);
  		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return;
  	}			

	/// <summary>
	///  returns the current double mode
	/// </summary>
	/// <remarks>
	///  <p>
	///  Refer to UBIDoubleMode
	///  for possible values
	///  </p>
	///  <p>
	///  Note that retrieval of the doublemode with bitwise AND of the doublemode
	///  argument with DBL_MASK in the actual Java appllication.
	///  </p>
	/// </remarks>
	public
	int	GetDoubleMode ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// The value is returned unmasked, so it may carry bits beyond the mode itself; apply
			// DBL_MASK as the remark describes.
			rc = UBIApp_getDoubleMode (hObj, out result);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result;
	}

	/// <summary>
	///  changes the double mode.
	/// </summary>
	public void SetDoubleMode (
	 int dblMode 
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// The mode is forwarded unchanged, including any extra bits the caller sets.
			rc = UBIApp_setDoubleMode(hObj,
		 dblMode 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  retrieves the effective user ids for which an application really can process any
		///  request.
		/// </summary>
		/// <remarks>
		///  The effective user ids are the valid user id's for which an application can
		///  process any requested job. That means for each specified user ids the user rights are checked
		///  if the requested user is allowed to process the request for the given user.
		///  <p>
		///  If in the UBI configuration file <b>userid</b> isn't defined then this property
		///  has the default value the predefined user database userid "<i>sapadm</i>".
		///  In this case UBIserver is always in a single user mode.
		///  </p>
		/// </remarks>
		public string GetEffectiveUserIds()
	{
        int bufferLength = defaultBufferSize;
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(bufferLength);
        int reqLength = 0;
		UBIReturnCode rc;
		bool	bDone;
		try {
			// Same buffer protocol; the ids come back as one string, not as a collection.
			rc = UBIApp_getEffectiveUserIds (hObj, sBuilder, bufferLength, out reqLength);
			bDone =  (reqLength <= bufferLength)  || (rc == UBIReturnCode.ERR_OK) ;
			if (!bDone) {
				bufferLength = reqLength;
				sBuilder = new System.Text.StringBuilder(bufferLength);
				rc = UBIApp_getEffectiveUserIds (hObj, sBuilder, bufferLength, out reqLength);
			}
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
 		return sBuilder.ToString() ;
	}				

	/// <summary>
	///  returns the current emulDuplexScan flag
	/// </summary>
	public bool 
	GetEmulDuplexScan ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Read as an int and returned as true only when it is exactly 1.
			rc = UBIApp_getEmulDuplexScan (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result == 1;
	}

	/// <summary>
	///  the mode how to process the emulDuplexScan flag.
	/// </summary>
	public void SetEmulDuplexScan (
	 bool 	emulDouble
	)
	{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// emulDouble true is sent as 1, false as 0.
			rc = UBIApp_setEmulDuplexScan(hObj,
		 emulDouble ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
	}

		/// <summary>
		///  returns the current errorsEnabled flag
		/// </summary>
		public bool 
	GetErrorsEnabled ()
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// Flag read back from the native side; only 1 means enabled.
			rc = UBIApp_getErrorsEnabled (hObj, 
 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		return result == 1;
	}

		/// <summary>
		///  sets the errorsEnabled flag of UBI. If errorsEnabled is set to false the function
		///  will suppress any displayed message box so that the program doesn't stop waiting
		///  for the user acknowledgement.
		/// </summary>
		public void SetErrorsEnabled (
		bool 	enabled
		)
		{
		UBIReturnCode rc = UBIReturnCode.ERR_OK;

		try {
			// Sending 0 suppresses message boxes per the summary, so failures then arrive only as
			// UBIRCException from these wrappers.
			rc = UBIApp_setErrorsEnabled(hObj,
		 enabled ?1:0 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}

		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		}

		/// <summary>
		///  returns whether or not feature issupported.
		/// </summary>
		/// <param name="feature">
		///  the feature to query
		/// </param>
		public bool 
	GetFeatureEnabled (
		string 	feature 
		)
	{
		int result = 0;
		UBIReturnCode rc;
		try {
			// feature is forwarded as the lookup name; an unknown name is judged by the native
			// side and reaches the caller as a return code.
			rc = UBIApp_getFeatureEnabled (hObj, feature,
		 out result 
);
		}
		catch(Exception exc) {
			throw new UBIRTException(exc.ToString());
		}
		if (rc != UBIReturnCode.ERR_OK)
			throw new UBIRCException(rc, ErrText());
		// The answer is true only for exactly 1; any other value means not supported.
		return result == 1;
	}
	}
}
