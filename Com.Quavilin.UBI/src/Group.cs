/*
 * Exposes one native group object through managed methods that each make a single P/Invoke call
 * into saubi32 on the handle hObj, which comes from the UBIObject base class. Every call follows
 * the same contract: managed exceptions thrown during the call are wrapped in UBIRTException, and
 * a return code other than ERR_OK becomes a UBIRCException carrying that code plus the text from
 * ErrText. String getters use a caller-sized buffer and retry once at the length the native side
 * reports. List getters turn a returned collection handle into a string array, and handle getters
 * wrap the returned handle in a new Location or Document object. Dispose and the finalizer release
 * the native object at most once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
	/// <summary>
	/// Ein Group-Objekt bietet Zugriff auf die Eigenschaften und Funktionen einer Gruppe.
	/// </summary>
	public class Group : UBIObject
	{
		#region P/Invoke-Methoden
		/// <summary>
		/// All imports use the cdecl convention and ExactSpelling, so each EntryPoint string must
		/// match the exported symbol exactly, with no A/W suffix lookup; SetLastError asks the
		/// marshaller to capture the thread's last Win32 error after the call.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_releaseObject",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_releaseObject(IntPtr hObj);
		[DllImport("saubi32",EntryPoint="UBIGrp_setLogMode",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setLogMode(IntPtr hObj, Int32 logMode);
		/// <summary>
		/// Returns the native object's last error number directly as a UBIReturnCode rather than as
		/// an out parameter, which is why ErrNo can hand the value straight back.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_ErrNo",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_ErrNo(IntPtr hObj);	
		/// <summary>
		/// Text getters share this shape: the caller passes a buffer and its capacity in maxLng,
		/// and the native side reports the length it needs in effLng; the managed getters use
		/// effLng to size a second attempt.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_ErrText",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_ErrText(IntPtr hObj,[Out]StringBuilder errText,Int32 maxLng,out Int32 effLng);
		#endregion
		#region P/Invoke-Methoden Methoden der Gruppe
		[DllImport("saubi32",EntryPoint="UBIGrp_getACL",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getACL(IntPtr hObj,[Out]StringBuilder ACL,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setACL",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setACL(IntPtr hObj,String ACL);
		[DllImport("saubi32",EntryPoint="UBIGrp_AddGroup",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_AddGroup(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String groupName);
		[DllImport("saubi32",EntryPoint="UBIGrp_AddUser",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_AddUser(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String userName);
		[DllImport("saubi32",EntryPoint="UBIGrp_getComMedium",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getComMedium(IntPtr hObj,out Int32 medium);
		[DllImport("saubi32",EntryPoint="UBIGrp_setComMedium",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setComMedium(IntPtr hObj,Int32 medium);
		[DllImport("saubi32",EntryPoint="UBIGrp_getObjectKind",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getObjectKind(IntPtr hObj,out Int32 medium);
		[DllImport("saubi32",EntryPoint="UBIGrp_setObjectKind",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setObjectKind(IntPtr hObj,Int32 medium);
		[DllImport("saubi32",EntryPoint="UBIGrp_getDescription",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getDescription(IntPtr hObj,[Out][MarshalAs(UnmanagedType.LPTStr)]StringBuilder descr,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setDescription",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setDescription(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String descr);
		[DllImport("saubi32",EntryPoint="UBIGrp_getEMail",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getEMail(IntPtr hObj,[Out][MarshalAs(UnmanagedType.LPTStr)]StringBuilder addr,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setEMail",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setEMail(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String addr);
		[DllImport("saubi32",EntryPoint="UBIGrp_getFullname",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getFullname(IntPtr hObj,[Out][MarshalAs(UnmanagedType.LPTStr)]StringBuilder name,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setFullname",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setFullname(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String addr);
		/// <summary>
		/// Yields a handle to a native collection, which GetGroups wraps in UBICollection to read
		/// out the names.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_getGroups",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getGroups(IntPtr hObj,out IntPtr hGroups);
		[DllImport("saubi32",EntryPoint="UBIGrp_getID",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getID(IntPtr hObj,out Int32 usrID);
		/// <summary>
		/// Yields a handle to a native location object; GetLocation wraps it in a new Location
		/// instance on every call.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_getLocation",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getLocation(IntPtr hObj,out IntPtr hLoc);
		/// <summary>
		/// Receives the raw handle of a Location wrapper, taken from its hObj field by SetLocation.
		/// </summary>
		[DllImport("saubi32",EntryPoint="UBIGrp_setLocation",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setLocation(IntPtr hObj,IntPtr hLoc);
		[DllImport("saubi32",EntryPoint="UBIGrp_getName",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getName(IntPtr hObj,[Out][MarshalAs(UnmanagedType.LPTStr)]StringBuilder name,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setName",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setName(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String name);
		[DllImport("saubi32",EntryPoint="UBIGrp_getOSSynchr",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getOSSynchr(IntPtr hObj,out Int32 synch);
		[DllImport("saubi32",EntryPoint="UBIGrp_setOSSynchr",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setOSSynchr(IntPtr hObj,Int32 synch);
		[DllImport("saubi32",EntryPoint="UBIGrp_RemoveGroup",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_RemoveGroup(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String groupName);
		[DllImport("saubi32",EntryPoint="UBIGrp_RemoveUser",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_RemoveUser(IntPtr hObj,[MarshalAs(UnmanagedType.LPTStr)]String userName);
		[DllImport("saubi32",EntryPoint="UBIGrp_getRole",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getRole(IntPtr hObj,[Out]StringBuilder roleName,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_setRole",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_setRole(IntPtr hObj,String roleName);
		[DllImport("saubi32",EntryPoint="UBIGrp_Save",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_Save(IntPtr hObj);
		[DllImport("saubi32",EntryPoint="UBIGrp_getSchemaData",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getSchemaData(IntPtr hObj,out IntPtr hDoc);
		[DllImport("saubi32",EntryPoint="UBIGrp_getSysClient",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getSysClient(IntPtr hObj,out Int32 clientID);
		[DllImport("saubi32",EntryPoint="UBIGrp_getSysClientName",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getSysClientName(IntPtr hObj,[Out]StringBuilder name,Int32 maxLng,out Int32 effLng);
		[DllImport("saubi32",EntryPoint="UBIGrp_getUsers",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention = CallingConvention.Cdecl)]
		private static extern UBIReturnCode UBIGrp_getUsers(IntPtr hObj,out IntPtr hUsers);
		#endregion
		#region K O N S T R U K T O R E N

		/// <summary>
		/// Only code inside the assembly can create a Group, always around a native handle obtained
		/// elsewhere; the base constructor keeps it as hObj, which every method below passes to the
		/// native side.
		/// </summary>
		internal Group(IntPtr handle) 
			: base(handle)
		{
		}
		~Group()
		{
			// Runs Dispose from the finalizer so the native object is released even when the
			// caller never disposes; the isDisposed check in Dispose keeps a second release from
			// happening if Dispose already ran.
			this.Dispose();
		}

		#endregion
		#region Methoden, die den UBI-Fehlerkanal ansteuern

		/// <summary>
		/// Diese Methode dient der Festlegung der Fehlermeldungsprotokollierung.
		/// </summary>
		/// <param name="logMode">Modus der Fehlermeldungsprotokollierung.  Die Konstanten für die Protokollierungsmodi sind in der Klasse UBISystem deklariert. Das Argument kann durch Addition mehrerer Konstanten (ausschließlich der Konstante USE_LOGMODE_EXTERN_ERRCHANNEL) gebildet werden.</param>
		public void SetLogMode(int logMode)
		{
			// rc starts as ERR_OK so the later check is well defined, though the assignment inside
			// try always overwrites it before the check is reached.
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Any managed exception raised while calling, for example when the library or
				// entry point cannot be loaded, is caught below and rethrown as UBIRTException
				// with the full exception text.
				rc=UBIGrp_setLogMode(this.hObj,logMode);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			// A native failure is reported with its code plus the error text read right after the
			// failing call, before any other call on this handle.
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}
        /// <summary>
        /// Diese Methode liefert die Nummer der letzten Fehlermeldung, eine Konstante vom Typ UBIReturnCode.
        /// </summary>
        /// <returns>Enum-Wert, der die Nummer der letzten Fehlermeldung enthält</returns>
        public UBIReturnCode ErrNo()
        {
            // Unlike the other methods, this call is not wrapped in try/catch, so a load or
            // marshalling failure reaches the caller as the raw managed exception instead of
            // UBIRTException.
            return UBIGrp_ErrNo(this.hObj);
        }


		/// <summary>
		/// Diese Methode liefert den Text der letzten Fehlermeldung.
		/// </summary>
		/// <returns>Text der letzten Fehlermeldung als String</returns>
		public String ErrText()
		{
			// Starts with the shared default capacity from the base class; a longer message is
			// handled by the single retry below.
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// The native side fills builder up to buffSize characters and reports in effLng
				// the length the full text needs.
				rc=UBIGrp_ErrText(this.hObj,builder,buffSize,out effLng);
				// Retries only when the text did not fit and the call also failed; if effLng
				// exceeds buffSize but rc is ERR_OK, no retry is made and the text already in
				// builder is returned. For example, with a capacity of 256 and a reported effLng
				// of 300 plus an error code, a 300-character builder is made and the call repeated
				// once.
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					// The second result replaces rc, so only the outcome of this retry decides
					// whether an exception is thrown.
					rc = UBIGrp_ErrText(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,rc.ToString());
			// Returns the builder contents as filled by the last successful call.
			return builder.ToString();
		}
		#endregion
		#region Methoden der Gruppe

		/// <summary>
		/// Diese Methode liefert die Darstellung der Zugriffskontrollinformation als String.
		/// </summary>
		/// <returns>Zugriffskontrollinformation als String</returns>
		public String GetACL()
		{
			// Reads the access control list with the same two-step buffer scheme as ErrText: first
			// with the default capacity, then once more at effLng if the native side reports a
			// larger size together with an error code.
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				rc=UBIGrp_getACL(this.hObj,builder,buffSize,out effLng);
				// Both conditions must hold for the retry; a failure with effLng at or below
				// buffSize goes straight to UBIRCException.
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getACL(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			// The string is returned exactly as the native side wrote it; this wrapper does not
			// parse or check the ACL format.
			return builder.ToString();
		}

		/// <summary>
		/// Übergabe der Zugriffskontrollangaben in Stringrepräsentation. Diese Methode wird typischerweise verwendet, um ein Gruppe-Objekt nach Einspeichern auf der Knowledge Base zu sperren.
		/// </summary>
		/// <param name="ACL">Zugriffskontrollliste</param>
		public void SetACL(String ACL)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Passes the ACL string with the import's Ansi charset and no MarshalAs attribute,
				// unlike the name and description setters, which declare LPTStr explicitly.
				rc=UBIGrp_setACL(this.hObj,ACL);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());			
		}

		/// <summary>
		/// Neue untergeordnete Gruppe in der neuen Gruppe zuweisen (Methode setzt ein neues Group-Objekt voraus).
		/// </summary>
		/// <param name="groupName">Gruppe, die unter der neuen Gruppe eingestuft wird</param>
		public void AddGroup(String groupName)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Hands the subgroup name to the native group; the summary ties this to a newly
				// created group object, and Save must follow for the change to be stored.
				rc=UBIGrp_AddGroup(this.hObj,groupName);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());			
		}

		/// <summary>
		/// Neuen Benutzer der Gruppe zuweisen (Methode setzt ein neues Group-Objekt voraus).
		/// </summary>
		/// <param name="userName">Benutzer, der der neuen Gruppe zugewiesen wird</param>
		public void AddUser(String userName)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Adds one user by name; calling it several times with different names adds
				// several users before a single Save.
				rc=UBIGrp_AddUser(this.hObj,userName);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert das Kommunikationsmedium der Gruppe abhängig vom Typ des betriebenen Knowledge Base Servers und der verwendeten Drittsystemkomponenten.
		/// </summary>
		/// <returns>Knowledge Base Kommunikationsmedium als Int32-Wert</returns>
		public Int32 GetComMedium()
		{
			// The out parameter is always assigned by the call, so the initial 0 is never
			// returned; on failure an exception is thrown instead.
			Int32 medium = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Returns the medium as a raw Int32, without mapping it to any enum here.
				rc=UBIGrp_getComMedium(this.hObj,out medium);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return medium;
		}

		/// <summary>
		/// Festlegung des Kommunikationsmediums für das Repository. (Sollte vor dem Erzeugen einer neuen Gruppe gesetzt werden.)
		/// </summary>
		/// <param name="medium">Knowledge Base-Kommunikationsmedium als Int32-Angabe</param>
		public void SetComMedium(Int32 medium)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// The summary asks for this to be set before a new group is created, so call it
				// before Save on a fresh object.
				rc=UBIGrp_setComMedium(this.hObj,medium);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert den Typ der Gruppe
		/// </summary>
		/// <returns>Wert der Objektart</returns>
		public Int32 GetObjectKind()
		{
			Int32 medium = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Reads the object kind into a local that reuses the name medium; the value is
				// returned unchanged as Int32.
				rc=UBIGrp_getObjectKind(this.hObj,out medium);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return medium;
		}

		/// <summary>
		/// Diese Methode legt den Typ der Gruppe fest. (Sollte vor dem Erzeugen einer neuen Gruppe gesetzt werden.)
		/// </summary>
		/// <param name="medium">Wert der Objektart als Int32-Angabe</param>
		public void SetObjectKind(Int32 medium)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Like SetComMedium, this is meant for a group that has not yet been created, so
				// set it before Save.
				rc=UBIGrp_setObjectKind(this.hObj,medium);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert die Beschreibung der Gruppe als String.
		/// </summary>
		/// <returns>Beschreibung einer Gruppe als String</returns>
		public String GetDescription()
		{
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Same two-step buffer read as GetACL; the description string is marshalled
				// through the LPTStr-declared buffer of the import.
				rc=UBIGrp_getDescription(this.hObj,builder,buffSize,out effLng);
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getDescription(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return builder.ToString();
		}

		/// <summary>
		/// Archivierung der Beschreibung der Gruppe als String. (Merken Sie, die Methode Save muss aufgerufen sein. )
		/// </summary>
		/// <param name="descr">Beschreibung der Gruppe</param>
		public void SetDescription(String descr)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Only changes the in-memory native object; the summary requires Save afterwards
				// to store the description.
				rc=UBIGrp_setDescription(this.hObj,descr);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert die email-Adresse der Gruppe als String.
		/// </summary>
		/// <returns> email-Adresse der Gruppe als String</returns>
		public String GetEMail()
		{
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// E-mail address read with the same single-retry buffer scheme as the other text
				// getters.
				rc=UBIGrp_getEMail(this.hObj,builder,buffSize,out effLng);
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getEMail(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return builder.ToString();
		}
		
		/// <summary>
		/// Archivierung der e-mail-Adresse der Gruppe als String. (Merken Sie, die Methode Save muss aufgerufen sein. )
		/// </summary>
		/// <param name="addr">e-mail-Adresse der Gruppe</param>
		public void SetEMail(String addr)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Like the other setters, the address is stored only after Save; this wrapper does
				// no format check.
				rc=UBIGrp_setEMail(this.hObj,addr);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

        /// <summary>
        /// Diese Methode liefert den vollen Namen der Gruppe als String.
        /// </summary>
        /// <returns>Voller Name einer Gruppe als String</returns>
        public String GetFullname()
        {
            Int32 buffSize = defaultBufferSize;
            StringBuilder builder = new StringBuilder(buffSize);
            Int32 effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Full name read with the same single-retry buffer scheme; the result is returned
                // even when it is empty.
                rc = UBIGrp_getFullname(this.hObj, builder, buffSize, out effLng);
                if ((effLng > buffSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    buffSize = effLng;
                    builder = new StringBuilder(buffSize);
                    rc = UBIGrp_getFullname(this.hObj, builder, buffSize, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return builder.ToString();
        }

        /// <summary>
        /// Archivierung des vollen Namens der Gruppe als String. (Merken Sie, die Methode Save muss aufgerufen sein. )
        /// </summary>
        /// <param name="addr">VollenNameder Gruppe</param>
        public void SetFullname(String addr)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // The parameter is named addr but carries the full name; Save must follow for it
                // to be stored.
                rc = UBIGrp_setFullname(this.hObj, addr);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

		/// <summary>
		/// Diese Methode liefert die der Gruppe untergeordneten Gruppen als Array von Strings.
		/// </summary>
		/// <returns>Untergeordnete Gruppen der Gruppe als String-Array</returns>
		public String[] GetGroups()
		{
			// Stays IntPtr.Zero only if the call throws, in which case the method leaves through
			// the exception and the value is never used.
			IntPtr collection = IntPtr.Zero;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				rc=UBIGrp_getGroups(this.hObj,out collection);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			// The collection is wrapped only after ERR_OK, so UBICollection always receives a
			// handle produced by a successful call.
			UBICollection c = new UBICollection(collection);
			// Sized from the collection count, so an empty subgroup list yields a zero-length
			// array, never null.
			String[] arr = new String[c.GetCount()];
			for(Int32 i=0;i<c.GetCount();i++)
			{
				// Copies each item by index from 0 up to count minus 1; exceptions from
				// UBICollection are not wrapped here and reach the caller as they are.
				arr[i] = c.GetItemString(i);
			}
			return arr;
		}

		/// <summary>
		/// Diese Methode liefert die ID der Gruppe in der Knowledge Base.
		/// </summary>
		/// <returns>Die eindeutige ID der Gruppe in der Knowledge Base.</returns>
		public Int32 GetID()
		{
			Int32 result = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Reads the group's numeric ID into result, which is returned only when rc is
				// ERR_OK.
				rc=UBIGrp_getID(this.hObj,out result);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return result;
		}

		/// <summary>
		/// Diese Methode liefert das Location-Objekt zur Gruppe.
		/// </summary>
		/// <returns>Location-Objekt der Gruppe</returns>
		public Location GetLocation()
		{
			IntPtr handle = IntPtr.Zero;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// On success the handle is turned into a Location on each call, so two calls give
				// two separate wrapper objects.
				rc=UBIGrp_getLocation(this.hObj,out handle);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return new Location(handle);
		}

		/// <summary>
		/// Diese Methode ordnet der Gruppe ein neues Location-Objekt zu.
		/// </summary>
		/// <param name="hLoc">Steuerung auf das Location-Objekt</param>
		public void SetLocation(Location hLoc)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// hLoc.hObj is read inside the try block, so a null hLoc raises a
				// NullReferenceException that is caught and rethrown as UBIRTException.
				rc=UBIGrp_setLocation(this.hObj,hLoc.hObj);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert den Namen der Gruppe als String.
		/// </summary>
		/// <returns>Name einer Gruppe als String</returns>
		public String GetName()
		{
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Group name read with the same single-retry buffer scheme as the other text
				// getters.
				rc=UBIGrp_getName(this.hObj,builder,buffSize,out effLng);
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getName(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return builder.ToString();
		}

		/// <summary>
		/// Setzen des Namens der Gruppe.
		/// </summary>
		/// <param name="name">Name der Gruppe</param>
		public void SetName(String name)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Renames the group on the native object; as with the other setters, storing it
				// depends on Save.
				rc=UBIGrp_setName(this.hObj,name);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert die Information, ob die Gruppe zum Schreibzeitpunkt mit dem Betriebssystem synchronisiert wird oder nicht.
		/// </summary>
		/// <returns>Zustand der Synchronisationsinformation der Gruppe (true, wenn die Synchronisationsinformation gesetzt ist, sonst false)</returns>
		public bool GetOSSynchr()
		{
			// The native flag is an Int32 that is converted to bool on return.
			Int32 s = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				rc=UBIGrp_getOSSynchr(this.hObj,out s);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			// Only the value 1 counts as true; 0 and any other value, for example 2, give false.
			return (s == 1);
		}

		/// <summary>
		/// Diese Methode legt fest, ob die Gruppe zum Schreibzeitpunkt mit dem Betriebssystem synchronisiert werden soll oder nicht.
		/// </summary>
		/// <param name="synch">Information, ob Synchronisation gewünscht wird (true, Synchronisation wird gewünscht. false, Synchronisation wird nicht gewünscht)</param>
		public void SetOSSynchr(bool synch)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Maps true to 1 and false to 0, so GetOSSynchr reads back exactly the bool that
				// was set here.
				rc=UBIGrp_setOSSynchr(this.hObj,(synch == true ? 1 : 0));
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode löscht die angegebene Gruppe aus der Gruppe (Methode setzt ein neues Group-Objekt voraus). Merken Sie: Die Methoden Save muss aufgerufen sein.
		/// </summary>
		/// <param name="groupName">Name der aus der Gruppe zu entfernenden Gruppe</param>
		public void RemoveGroup(String groupName)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Removes one subgroup by name; per the summary, Save must follow for the removal
				// to be stored.
				rc=UBIGrp_RemoveGroup(this.hObj,groupName);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());			
		}
		
		
		/// <summary>
		/// Diese Methode entfernt den angegebenen Benutzer aus der Gruppe (Methode setzt ein neues Group-Objekt voraus). 
		/// </summary>
		/// <remarks>
		/// mehrmaliges Aufrufen mit verschiedenen Angaben möglich
		/// merken: Die Methode "Save" muss vor Beenden des Programms ausgeführt werden.
		/// </remarks>
		/// <param name="userName">Name des Benutzers</param>
		public void RemoveUser(String userName)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Can be called repeatedly for different users; Save must run before the program
				// ends, or the removals are not kept.
				rc=UBIGrp_RemoveUser(this.hObj,userName);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert die Rolle der Gruppe als String.
		/// </summary>
		/// <returns>Rolle der Gruppe als String</returns>
		public String GetRole()
		{
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Role name read with the same single-retry buffer scheme; like SetRole, this
				// import passes the buffer without an LPTStr attribute.
				rc=UBIGrp_getRole(this.hObj,builder,buffSize,out effLng);
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getRole(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return builder.ToString();
		}
		
		/// <summary>
		/// Diese Methode legt die Rolle einer neu anzulegenden Gruppe fest. (Diese Methode ist nützlich wenn später auf das Objekt Rollenbasiert Zugriff zu nehmen ist.) 
		/// </summary>
		/// <param name="roleName">Rollenname der Gruppe</param>
		public void SetRole(String roleName)
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Intended for a group that is about to be created, so that later role-based
				// access can find the object.
				rc=UBIGrp_setRole(this.hObj,roleName);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode archiviert neue Gruppe.
		/// </summary>
		public void Save()
		{
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Writes all pending changes from the setters and the add and remove methods;
				// until this succeeds they exist only on the native object.
				rc=UBIGrp_Save(this.hObj);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
		}

		/// <summary>
		/// Diese Methode liefert die Schemadaten der Gruppe (geerbte Attribute der Gruppe).
		/// Merke: Die Methode ist nicht auf einem Server mit der Login-Variante V1-Login möglich.
		/// </summary>
		/// <returns>Dokument-Objekt</returns>
		public Document GetSchemaData()
		{
			IntPtr handle = IntPtr.Zero;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Fails with a native error code on servers using the V1 login variant, which
				// surfaces here as UBIRCException.
				rc=UBIGrp_getSchemaData(this.hObj,out handle);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			// Wraps the returned handle in a new Document, giving the group's inherited schema
			// attributes.
			return new Document(handle);
		}

		/// <summary>
		/// Diese Methode liefert die ID des Clients zu dem die Gruppe zugeordnet ist.
		/// Merke: Die Methode ist nicht auf einem Server mit der Login-Variante V1-Login möglich.
		/// </summary>
		/// <returns>Eindeutige ID des Client auf der Knowledge Base</returns>
		public Int32 GetSysClient()
		{
			Int32 clientID = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Client ID of the group; like GetSchemaData, this is not available with the V1
				// login variant.
				rc=UBIGrp_getSysClient(this.hObj,out clientID);
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return clientID;
		}

		/// <summary>
		/// Diese Methode liefert den Namen des Clients zu dem die Gruppe zugeordnet ist.
		/// Merke: Die Methode ist nicht auf einem Server mit der Login-Variante V1-Login möglich.
		/// </summary>
		/// <returns>Name des Clients</returns>
		public String GetSysClientName()
		{
			Int32 buffSize = defaultBufferSize;
			StringBuilder builder = new StringBuilder(buffSize);
			Int32 effLng = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{
				// Client name read with the same single-retry buffer scheme as the other text
				// getters.
				rc=UBIGrp_getSysClientName(this.hObj,builder,buffSize,out effLng);
				if((effLng > buffSize)&&(rc != UBIReturnCode.ERR_OK))
				{
					buffSize = effLng;
					builder = new StringBuilder(buffSize);
					rc = UBIGrp_getSysClientName(this.hObj,builder,buffSize,out effLng);
				}
			}
			catch(Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			if(rc != UBIReturnCode.ERR_OK)
				throw new UBIRCException(rc,ErrText());
			return builder.ToString();
		}

        /// <summary>
        /// Diese Methode liefert die der Gruppe zugeordneten Benutzer als Array von Strings.
        /// </summary>
        /// <returns>Benutzer der Gruppe als String-Array</returns>
        public String[] GetUsers()
        {
            IntPtr collection = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIGrp_getUsers(this.hObj, out collection);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Same pattern as GetGroups: the collection handle from a successful call is read out
            // by index into a new array.
            UBICollection c = new UBICollection(collection);
            String[] arr = new String[c.GetCount()];
            // The count is read again on each pass; the loop stays inside the array as long as the
            // count does not change between calls.
            for (Int32 i = 0; i < c.GetCount(); i++)
            {
                arr[i] = c.GetItemString(i);
            }
            return arr;
        }

		#endregion
		
        #region IDispose-Methoden

        /// <summary>
        /// Freigabe der Group-Ressourcen auf dem nativen und dem UBI++ .NET Heap
        /// </summary>
        public override void Dispose()
        {
            // The flag makes repeated calls, from user code and later from the finalizer, release
            // the native object at most once.
            if (!this.isDisposed)
            {
                try
                {
                    // Any managed exception from the release call is discarded, so Dispose never
                    // throws; the native return code is not checked.
                    UBIGrp_releaseObject(this.hObj);
                }
                catch (Exception)
                {
                }
                // Set even when the release attempt threw, so a failed release is never retried.
                this.isDisposed = true;
            }
        }
        #endregion
	}
}
