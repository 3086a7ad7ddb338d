/*
 * Wraps one native application session, held in the hObj handle inherited from UBIObject, and
 * forwards each public method to an exported function of saubi32.dll through P/Invoke. Every
 * method has the same shape: call the native function inside a try, turn any managed exception
 * from the call or its marshaling into UBIRTException, then turn any return code other than ERR_OK
 * into UBIRCException carrying that code and ErrText(). String results come back in a
 * StringBuilder sized by defaultBufferSize, with one retry in a larger buffer when the native side
 * reports that it needs more room. Calls that return a handle wrap it in Collection<User> or
 * Cursor, and Dispose releases the session handle once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Resources;

namespace Com.Quavilin.UBI
{
	///<summary>
	/// The Application object encapsulates the application (or session) that determines 
	/// the available resources and users, how data is structured, 
	/// and how the application appears and behaves.
	///</summary>
    public partial class Application : UBIObject
    {

		///<summary>
		/// The UserImport-method imports user information forthcoming from given path.
		///</summary>
		///<returns>none</returns>
		///<param name="path">The ini file.</param>
		///<param name="mode">how droppable users are handled</param>
		public void UserImport(string path, int mode)
		{
			// Starts at ERR_OK so the check after the try has a defined value. Any exception in
			// the call leaves the method through the catch, so that check never sees the initial
			// value.
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			// Covers managed failures of the P/Invoke call itself, such as DllNotFoundException,
			// EntryPointNotFoundException or marshaling errors. All of these surface as
			// UBIRTException.
			try
			{
				ret = UBIApp_UserImport(hObj, path, mode);
			}
			catch (Exception e)
			{
				// Exception.ToString() includes the type, the message and the stack trace, so the
				// original failure stays readable inside the wrapper exception.
				throw new UBIRTException(e.ToString());
			}

			// A native failure is reported separately from a managed one. UBIRCException carries
			// the raw code together with ErrText() for this object.
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// imports user information forthcoming from given path with the default mode
		/// </summary>
		/// <param name="path">The ini file.</param>
		/// <returns>none</returns>
		public void UserImport(string path)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// This overload always passes mode 2 and otherwise behaves the same as
				// UserImport(path, mode).
				ret = UBIApp_UserImport(hObj, path, 2);
			}

			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}


		///<summary>
		/// The GetUserName-method fills the buffer with the name of the actual user
		///</summary>
		///<returns>the name of the user</returns>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// user = app.GetUserName();
		/// </code>
		/// </example>
		public string GetUserName()
		{
			// The first attempt uses the shared default capacity. A larger buffer is allocated
			// only if the native call asks for one.
			int maxLng = defaultBufferSize;
			StringBuilder usrName = new StringBuilder(maxLng);
			// Receives the length the native side reports. It is compared against maxLng to decide
			// whether to retry.
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// First attempt. usrName is filled in place through the [Out] marshaling of the
				// StringBuilder.
				ret = UBIApp_getUserName(hObj, usrName, maxLng, out initialLng);
				// A retry happens only when the call failed and the reported length exceeds the
				// buffer. For example, with maxLng 256 and a failing call that reports 300, a
				// 300-character builder is allocated and the call repeated. A successful call that
				// reports 300, or a failure that reports 200, does not retry.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					// The reported length becomes the new capacity and the size passed on the
					// second call.
					maxLng = initialLng;
					usrName = new StringBuilder(maxLng);
					// This second result replaces ret. There is no third attempt, so if this call
					// still fails, the check below throws.
					ret = UBIApp_getUserName(hObj, usrName, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns whatever the native side wrote into the builder that was used last.
			return (usrName.ToString());
		}

		///<summary>
		/// The GetUser-method returns all available users for the given application.
		///</summary>
		///<returns>all users </returns>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// Collection&lt;User&gt; users = app.GetUsers();
		/// </code>
		/// </example>
		public Collection<User> GetUsers()
		{
			// new IntPtr() is IntPtr.Zero, which is the value the handle holds until the out
			// parameter sets it.
			IntPtr  hUsers = new IntPtr();
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The native side allocates the user list and writes its handle into hUsers.
				ret = UBIApp_getUsers(hObj, out hUsers);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			// The handle is wrapped only after success. If this throws, no Collection is created
			// for the returned handle.
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Collection<User> wraps the handle in a UBICollection. Its indexer builds a User from
			// each item handle on every access.
			return new Collection<User>(hUsers); 
		}

		///<summary>
		/// The GetVersion-method fills the buffer with the  from application.
		///</summary>
		///<returns>Version String</returns>
		public string GetVersion()
		{
			// Uses the same two-step buffer scheme as GetUserName: default capacity first, then
			// the reported size.
			int maxLng = defaultBufferSize;
			StringBuilder version = new StringBuilder(maxLng);
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// First attempt, filling version through [Out] marshaling.
				ret = UBIApp_getVersion(hObj, version, maxLng, out initialLng);
				// Same rule as the other string getters: the call is retried only when it failed
				// and the reported length is larger than the buffer.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					maxLng = initialLng;
					version = new StringBuilder(maxLng);
					// This second result decides whether the method throws or returns.
					ret = UBIApp_getVersion(hObj, version, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns the text from whichever builder was used last.
			return (version.ToString());
		}

		///<summary>
		/// returns actual windows State: StartMinim | VERSTECKT | GROESSER
		///</summary>
		///<returns>window state</returns>
		public int GetWindowState()
		{
			// Stays 0 only until the out parameter is written. The native result is returned as a
			// raw int.
			int windowState = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The native call writes the state directly into windowState.
				ret = UBIApp_getWindowState(hObj, out windowState);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returned unchanged. Callers compare it against the state flags themselves.
			return (windowState);
		}

		/// <summary>
		/// The WorkingSet method sets the working set in the application.
		/// </summary>
		/// <param name="queryMask">Set of queries</param>
		/// <param name="indexMask">Set of indexes</param>
		/// <param name="ddcName">Name of the ddc node</param>
		/// <param name="protoMask">Set of message protocols</param>
		///<returns>none</returns>
		///<example>
		///<code>
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// app.WorkingSet( "Q100", "X001" );
		///</code>
		///</example>
		public void WorkingSet(string queryMask, string indexMask, string ddcName, string protoMask)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Passes all four masks unchanged; null strings are passed on to the native side
				// as given.
				ret = UBIApp_WorkingSet(hObj, queryMask, indexMask, ddcName, protoMask);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// The WorkingSet method sets the working set in the application.
		/// </summary>
		/// <param name="queryMask">Set of queries</param>
		/// <param name="indexMask">Set of indexes</param>
		/// <param name="ddcName">Name of the ddc node</param>
		///<returns>none</returns>
		///<example>
		///<code>
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// app.WorkingSet( "Q100", "X001" );
		///</code>
		///</example>
		public void WorkingSet(string queryMask, string indexMask, string ddcName)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// protoMask is sent as an empty string.
				ret = UBIApp_WorkingSet(hObj, queryMask, indexMask, ddcName, "");
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// The WorkingSet method sets the working set in the application.
		/// </summary>
		/// <param name="queryMask">Set of queries</param>
		/// <param name="indexMask">Set of indexes</param>
		///<returns>none</returns>
		///<example>
		///<code>
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// app.WorkingSet( "Q100", "X001" );
		///</code>
		///</example>
		public void WorkingSet(string queryMask, string indexMask)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// ddcName and protoMask are sent as empty strings.
				ret = UBIApp_WorkingSet(hObj, queryMask, indexMask, "", "");
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// The WorkingSet method sets the working set in the application.
		/// </summary>
		/// <param name="queryMask">Set of queries</param>
		///<returns>none</returns>
		///<example>
		///<code>
		/// Application app = new Application();
		/// ret = app.Login( "Job", "WRK", "EXT", "Id/Pw" );
		/// app.WorkingSet( "Q100", "X001" );
		///</code>
		///</example>
		public void WorkingSet(string queryMask)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Only queryMask is given; the other three masks are sent as empty strings.
				ret = UBIApp_WorkingSet(hObj, queryMask, "", "", "");
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// The WorkingSetClear-method deletes all available elements in the individual masks of the working set 
		/// </summary>
		/// <param name="maskType">MASK_QUERY | MASK_INDEX | MASK_DDC | MASK_PROTO | MASK_ALL </param>
		/// <returns> none </returns>
		/// <example>
		/// method is used just in standalone mode
		/// </example>
		public void WorkingSetClear(int maskType)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// maskType goes through without validation, so any int reaches the native call and
				// an unknown value is reported only through the return code.
				ret = UBIApp_WorkingSetClear(hObj, maskType);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Sends a message to the event logging service.
		/// </summary>
		/// <param name="title">Short description of the application that fires the event</param>
		/// <param name="note">Entry to be written to the log file</param>
		/// <param name="logType">Type of message BEO-WriteNTEvent (MSG_INFORMATION|MSG_WARNING|MSG_ERROR) </param>
		public void WriteEventLog(string title, string note, int logType)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// All three arguments are forwarded unchanged.
				ret = UBIApp_WriteEventLog(hObj, title, note, logType);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// Sends a message to the event logging service.
		/// </summary>
		/// <param name="title">Short description of the application that fires the event</param>
		/// <param name="note">Entry to be written to the log file</param>
		public void WriteEventLog(string title, string note)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The log type is fixed at 6 for this overload.
				ret = UBIApp_WriteEventLog(hObj, title, note, 6);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// Stores a message in the log file.
		/// 
		/// To write to the log file, the application must be in the production mode.  If your application does not find the log file, 
		/// it takes the message as return code (I_UBI_NOLOGMSG) and displays a window.
		/// </summary>
		/// <param name="note">Entry to be written to the log file</param>
		/// <param name="logType">Type BEO-WriteLogMessage (MSG_INFORMATION|MSG_WARNING|MSG_ERROR) </param>
		public void WriteLog(string note, int logType)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Note and log type are forwarded unchanged. A non-OK code, including one for a
				// missing log file, becomes UBIRCException.
				ret = UBIApp_WriteLog(hObj, note, logType);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// Stores a message in the log file.
		/// 
		/// To write to the log file, the application must be in the production mode.  If your application does not find the log file, 
		/// it takes the message as return code (I_UBI_NOLOGMSG) and displays a window.
		/// </summary>
		/// <param name="note">Entry to be written to the log file</param>
		public void WriteLog(string note)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The log type is fixed at 6 for this overload.
				ret = UBIApp_WriteLog(hObj, note, 6);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// Sets a log message into the actual log file
		/// </summary>
		public void Log(string title, string message, int logLevel)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Forwards the level unchanged, with no range check.
				ret = UBIApp_Log(hObj, title, message, logLevel);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Sets a log message into the actual log file
		/// </summary>
		public void Log(string title, string message)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The level is fixed at 5 for this overload.
				ret = UBIApp_Log(hObj, title, message, 5);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// WriteString writes an INI-entry and its contents into the <tt>UBI.INI</tt> or 
		/// into the <tt>user-&lt;userid&gt;.INI</tt> if a userId is given.
		/// </summary>
		/// <param name="section">Section within adressed INI</param>
		/// <param name="key">Key which value will be overwritten</param>
		/// <param name="value">New value</param>
		/// <param name="iniType">defines the type of ini file (Global, User, UserTemp)</param>
		/// <param name="userId">UserId is necessary for iniType of type User or UserTemp.</param>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int, int)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="Application.WriteString(string, string, string, int)"/>
		/// <seealso cref="Application.WriteString(string, string, string)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <example>
		/// <code language="cs">
		/// view.WriteString( "IMAGES", "FORMAT",   "DXF", (int)IniType.USER,-1 );
		/// </code>
		/// </example>
		public void WriteString(string section, string key, string value, int iniType, int userId)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Forwards all five values; userId selects the user's file when iniType calls for
				// one.
				ret = UBIApp_WriteString(hObj, section, key, value, iniType, userId);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// WriteString writes an INI-entry and its contents into the <tt>UBI.INI</tt> or 
		/// into the <tt>user-&lt;userid&gt;.INI</tt> if a userId is given.
		/// </summary>
		/// <param name="section">Section within adressed INI</param>
		/// <param name="key">Key which value will be overwritten</param>
		/// <param name="value">New value</param>
		/// <param name="iniType">defines the type of ini file (Global, User, UserTemp)</param>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int)"/>
		/// <seealso cref="Application.WriteString(string, string, string, int, int)"/>
		/// <seealso cref="Application.WriteString(string, string, string)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int)"/>
		/// <example>
		/// <code language="cs">
		/// view.WriteString( "IMAGES", "FORMAT",   "DXF", (int)IniType.USER );
		/// </code>
		/// </example>
		public void WriteString(string section, string key, string value, int iniType)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// userId is fixed at -1, so only iniType selects the target.
				ret = UBIApp_WriteString(hObj, section, key, value, iniType, -1);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

		}

		/// <summary>
		/// WriteString writes an INI-entry and its contents into the global <tt>UBI.INI</tt> 
		/// </summary>
		/// <param name="section">Section within adressed INI</param>
		/// <param name="key">Key which value will be overwritten</param>
		/// <param name="value">New valu</param>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int)"/>
		/// <seealso cref="Application.WriteString(string, string, string, int, int)"/>
		/// <seealso cref="Application.WriteString(string, string, string, int)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <seealso cref="FormView.WriteString(string, string, string, int)"/>
		/// <seealso cref="FormView.ReadString(string, string, System.Text.StringBuilder)"/>
		/// <example>
		/// <code language="cs">
		/// view.WriteString( "IMAGES", "FORMAT",   "DXF" );
		/// </code>
		/// </example>
		public void WriteString(string section, string key, string value)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Passes iniType 0 and userId -1, the values this overload uses for the global
				// file.
				ret = UBIApp_WriteString(hObj, section, key, value, 0, -1);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}


		///<summary>
		///<p>CreateFolder creates a new Folder-Object as tree node on the server.</p>
		///An array of UBIMetaKey objects is transferred to UBI.SYSTEM.
		///<p>The data parameter is deprecated and is to be set to NULL.</p> 
		///For each fixed column ( CONT_ID, CONT_DOCTYPE, CONT_FOLIO, CONT_FILE, CONT_STORE, CONT_EXT )
		///and each additional column defined in the server for the UBI.SYSTEM table, 
		///an entry should exist that has been assigned the appropriate values.
		///</summary>
		///<returns>Folder's id on CONT_ID</returns>
		///<param name="DocObj">hDocObj UBIObject handle of Document</param>
		///<param name="parentId">Id of parent folder (CONT_ID, e.g. FLD:ECM or DOC:456</param>
		///<param name="folderName">Name (content) of the new folder</param>
		///<param name="nodeType">Type of the Node (TREE_NODE_FOLDER), may be overwritten by node BSP2</param>
		///<param name="beforeChildId">node inserted positionally before this child folder or document, default parentId to create  new folder at end of list of children.</param>
		///<param name="className">name of actived type</param>
		/// <seealso cref="Application.SaveFolder(string, string, string, bool)"/>
		/// <seealso cref="Application.DeleteFolder(string, string)"/>
		/// <seealso cref="Application.GetFolderFromPath(string, string, string)"/>
		/// <seealso cref="Application.GetParent(string, string)"/>
		/// <seealso cref="Application.UpdateFolder(Document)"/>
		/// <seealso cref="Application.MoveFolder(string, string, string, string)"/>
		/// <seealso cref="Application.CopyFolder(string, string, string, string)"/>
		/// <seealso cref="Application.GetFolderChildren(string, string, int, string)"/>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// 	
		/// string id	= "";
		/// UBIMetaKey[] keys = new UBIMetaKey[1];
		///
		///		
		/// 	/// file an objects in the tree
		/// 	
		/// keys[0].name   = Metainfo.UBI_META_CONT_ID;
		/// keys[0].type   = Metainfo.UBI_TYPE_SHORTSTR;
		/// keys[0].value  = "Report";
		/// keys[0].length = "Report".Length;
		/// 
		/// id = app.CreateFolder( "FLD:ROOT", keys, "" );
		/// 
		/// keys[0].name = UBIMetaKey::UBI_META_CONT_ID;
		/// id = app.CreateFolder( id, keys, "" );
		/// app.CreateDocument( id, keys, "" );
		///		
		/// keys[0].value = "All Orders";
		/// keys[0].length = keys[0].value.Length;
		/// 	/// create folder and sub folder attach doument
		/// int idx1 = app.CreateFolder( FLDROOTID, keys, "" );
		/// int idx2 = app.CreateFolder( idx1, NIL, NIL ) );
		/// app.CreateDocument( idx1, keys, "" );
		/// 	/// create folder and attach doument to this folder
		/// int idx3 = app.CreateFolder( idx2 );
		/// 
		///app.SaveFolder(idx3);
		///app.Logout( 1 );
		/// </code>
		/// </example>
		public string CreateFolder(Document DocObj, string parentId, string folderName, string nodeType, string beforeChildId, string className)
		{
			// The new folder id is read from this builder, starting at the default capacity.
			int maxLng = defaultBufferSize;
			StringBuilder folderId = new StringBuilder(maxLng);
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// DocObj.hObj is read inside the try. A null DocObj therefore raises a
				// NullReferenceException that reaches the caller as UBIRTException, not as a
				// native code.
				ret = UBIApp_CreateFolder(hObj, DocObj.hObj, parentId, folderName, nodeType, beforeChildId, className, folderId, maxLng, out initialLng);
				// Retries only on a failed call whose reported id length exceeds the buffer, the
				// same rule as the other string outputs.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					maxLng = initialLng;
					folderId = new StringBuilder(maxLng);
					// Repeats the call with identical arguments and a builder sized to the
					// reported length.
					ret = UBIApp_CreateFolder(hObj, DocObj.hObj, parentId, folderName, nodeType, beforeChildId, className, folderId, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			// After the last attempt, a non-OK code means no id is returned and UBIRCException is
			// thrown.
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns the id the native side wrote for the new node.
			return (folderId.ToString());
		}

		///<summary>
		/// Tells UBI::CMServer to include the files given in the ZIP within a new ZIP File with given File Name on Server side
		/// Currently following rights are checked : 
		/// <ul>
		/// <li>db 	system 	append 		(access rights checked in query only, maybe FolderRights should be also checked)</li>
		///	<li>db	system	write</li>
		///	<li>system 	node 	update</li>
		///	<li>system 	node 	insert</li>
		///	<li>content	0	insert</li>
		///	<li>content 	0	append</li>
		///	<li>content	1	insert</li>
		///	<li>content 	1	append</li>
		///	<li>each file type of ZIP, e.g content 	2 	insert		(new feature, default in admin: off this is not required)</li>
		///</ul>
		///
		///A directory tree is expected in the ZIP file, that content itself with inner ZIPs including documents in their right locations.  
		///Each directory consists one inner-zip file, that defines its type of CONT_STORE and files of the document content for each
		///CONT_FOLIO. Files are going to be stored at their first content location, if a document exists at this location stored  
		///content is going to be deleted before. Stored files within the inner-zip will be split into their cont_folios in the store.
		///The system key is taken from the defined keys of the inner-zip directory node. This is adding more flexibility compared to
		///UBI40 import routines. Deprecated might be the defined alternate URL ( that behaves the same like locations ).			
		/// </summary>
		/// <param name="tableFn">with UBI_DbViewDirs, UBI_DbQueryDirs</param>
		/// <param name="folderId">unique Id of store folder path</param>
		/// <param name="fn">zip to be stored</param>
		/// <param name="saveAsZip">true: save all files to ZIP-Format or false: Original Files</param>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// app.SaveFolder( "UBI_DbViewDirs", "c:/temp/import.zip" );
		/// 
		/// </code>
		/// </example>
		public void SaveFolder(string tableFn, string folderId, string fn, bool saveAsZip)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The bool becomes 1 for true and 0 for false, the int flag the native function
				// takes.
				ret = UBIApp_SaveFolder(hObj, tableFn, folderId, fn, saveAsZip == true ? 1 : 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			// A failed save is reported only through the return code.
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

      
		}

		///<summary>
		/// Deletes a folder with given id from the document management system, also all objects referring to 
		/// this folder and trees below this entry are going to be deleted. 
		/// Note: associated documents will not be deleted so far, maybe there are other tree entries pointing to it.
		/// Note 2: Folder table will be overwritten with table names given in parameter
		///</summary>
		///<returns>none</returns>
		/// <param name="tableName">in which the folder is saved, e.g. "system_folder"</param>
		///<param name="folderId">unique folder id</param>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// app.DeleteFolder( "UBI_DbViewDirs", "FLD:ECM" );
		/// </code>
		/// </example>
		public void DeleteFolder(string tableName, string folderId)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Both strings are forwarded unchanged.
				ret = UBIApp_DeleteFolder(hObj, tableName, folderId);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

      
		}

		///<summary>
		/// Retrieves metadata of an existing tree node with given path and its children as defined in the uObject. 
		/// </summary>
		/// <param name="tableName">in which the folder node is stored, e.g. "system_folder"</param>
		/// <param name="rootId">id of parent node, e.g. "DOC:ECM"</param>
		/// <param name="path">relative path on client side (will be overwritten with complete path from ancestor to node on server side</param>
		/// <returns>of target folder</returns>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// string folderId = app.GetFolderFromPath( "UBI_DbViewDirs", "DOC:ECM","QS/S" );
		/// </code>
		/// </example>
		public string GetFolderFromPath(string tableName, string rootId, string path)
		{
			// The resolved folder id is read from this builder, using the same two-step sizing as
			// the other string getters.
			int maxLng = defaultBufferSize;
			StringBuilder folderId = new StringBuilder(maxLng);
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// path is marked LPTStr in the import, while tableName and rootId marshal as Ansi.
				ret = UBIApp_GetFolderFromPath(hObj, tableName, rootId, path, folderId, maxLng, out initialLng);
				// Retries only when the call failed and reported a length larger than the current
				// buffer.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					maxLng = initialLng;
					folderId = new StringBuilder(maxLng);
					// The second attempt decides the outcome; there is no further retry.
					ret = UBIApp_GetFolderFromPath(hObj, tableName, rootId, path, folderId, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns the resolved id written by the native side.
			return (folderId.ToString());
		}

		///<summary>
		/// returns unique Id of parent node
		/// </summary>
		/// <param name="tableName">in which the folder node is stored, e.g. "system_folder"</param>
		///<param name="folderId">unique folder id</param>
		/// <example>
		/// <code language="cs">
		/// 	
		///   		/// file an objects in the tree
		/// 
		/// UBIMetaKey[] keys = new UBIMetaKey[1];
		/// keys[0].name   = Metainfo.UBI_META_CONT_ID;
		/// keys[0].type   = Metainfo.UBI_TYPE_SHORTSTR;
		/// keys[0].value  = "Report";
		/// keys[0].length = "Report".Length;
		/// 	
		/// string id = app.CreateFolder( "FLD:ECM", keys, "" );
		/// 
		/// keys[0].name = Metainfo.UBI_META_CONT_ID;
		/// id = app.CreateFolder( id, keys, "" );
		/// app.CreateDocument( id, keys, "" );
		///		
		/// 	/// create folder and sub folder attach doument
		/// keys[0].value = "All Orders";
		/// keys[0].length = keys[0].value.Length;
		/// string id1 = app.CreateFolder( "FLD:ECM", keys, "" );
		/// string id2 = app.CreateFolder( id1, NIL, NIL ) );
		/// string id3 = app.CreateDocument( id1, keys, "" );
		///		
		/// string parentid = app.GetParent( UBIF.UBI_DbViewDirs.name, id3 );
		/// </code>
		/// </example>
		public string GetParent(string tableName, string folderId)
		{
			// Starts with the default capacity for the parent id.
			int maxLng = defaultBufferSize;
			StringBuilder parentId = new StringBuilder(maxLng);
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// First attempt. The parent id is written into parentId.
				ret = UBIApp_GetParent(hObj, tableName, folderId, parentId, maxLng, out initialLng);
				// Same retry rule: a failure together with a reported length greater than maxLng.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					maxLng = initialLng;
					parentId = new StringBuilder(maxLng);
					// Repeats the lookup with the larger buffer; its code is the one checked
					// below.
					ret = UBIApp_GetParent(hObj, tableName, folderId, parentId, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns the parent id text.
			return (parentId.ToString());
		}

		///<summary>
		///<p>UpdateFolder updates a new Folder-Object in the UBI.SYSTEM table.</p>
		///An Array of UBIMetaKeys are transferred to the UBI.SYSTEM table.
		///<p>The data parameter is deprecated and is to be set to NULL. </p>
		///<p>For each fixed column ( CONT_ID, CONT_DOCTYPE, CONT_FOLIO, CONT_FILE, CONT_STORE, CONT_EXT )
		///and each additional column defined in the server for the UBI.SYSTEM table, 
		///an entry should exist that has been assigned the appropriate values.</p>
		///</summary>
		///<returns>none</returns>
		///<param name="hDocObj">UBIObject handle of Document</param>
		/// <example>
		/// <code language="cs">
		/// 	
		/// string id ="";
		/// UBIMetaKey[] keys = new UBIMetaKey[1];
		/// 	
		/// 	/// file an objects in the tree
		/// keys[0].name   = UBIMetaKey::UBI_META_CONT_ID;
		/// keys[0].type   = UBIMetaKey::UBI_TYPE_SHORTSTR;
		/// keys[0].value  = "Report";
		/// keys[0].length = "Report".Length;
		/// 	
		/// id = app.CreateFolder( UBIF.ROOTFLDID, keys, "" );
		/// 	
		/// keys[0].name = UBIMetaKey::UBI_META_CONT_ID;
		/// id = app.CreateFolder( id, keys, "" );
		/// app.CreateDocument( id, keys, "" );
		///		
		///keys[0].value = "All Orders";
		///keys[0].length = keys[0].value.length();
		/// 	
		/// int idx1 = app.CreateFolder( UBIF.ROOTFLDID, keys, "" );
		/// 	
		/// int idx2 = app.CreateFolder( idx1, NIL, NIL );
		/// int idx3 = app.CreateDocument( idx1, keys, "" );
		///		
		/// 	/// move and update
		/// keys[0].name =  UBIMetaKey::UBI_META_CONT_ID;
		/// keys[0].value = "ECM";
		/// keys[0].length = keys[0].value.length();
		/// id = docApp.CreateFolder();	
		///		
		/// app.MoveFolder( idx1, "ECM" );
		/// app.UpdateFolder( idx1, keys, "" );
		/// app.SaveFolder( idx1 );
		/// 	/// delete objects in the folders
		/// app.DeleteFolder( idx2);
		/// 	/// disconnect and free UBIObjects
		/// app.Logout();
		/// </code>
		/// </example>
		public void UpdateFolder(Document hDocObj)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Only the two native handles cross the boundary. A null hDocObj fails inside the
				// try and surfaces as UBIRTException.
				ret = UBIApp_UpdateFolder(hObj, hDocObj.hObj);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

      
		}

		///<summary>
		/// Moves a folder within the directory tree. 
		/// If the new parent folder is the current folder's parent folder, then the folder is moved by its metadata given in UBIObject.
		/// If the given parent folder is another one, then the folder and its associated documents are moved to the new location as well.
		/// </summary>
		/// <param name="tableName">in which the folder node is stored, e.g. "system_folder"</param>
		/// <param name="folderId">unique folder id</param>
		///<param name="newParentId">parent folder, where you want to move to</param>
		///<param name="beforeChildId">node inserted positionally before this child folder or document, default folderId</param>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// app.MoveFolder( "UBI_DbViewDirs", "FLD:ECM", "FLD:ROOT" ";
		/// </code>
		/// </example>
		public void MoveFolder(string tableName, string folderId, string newParentId, string beforeChildId)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// Forwards the table, the folder, the new parent and the sibling position
				// unchanged.
				ret = UBIApp_MoveFolder(hObj, tableName, folderId, newParentId, beforeChildId);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

      
		}

		///<summary>
		/// Copies a folder and all trees and/or documents beneath to another folder location.
		/// </summary>
		/// <param name="tableName">in which the folder node is stored, e.g. "system_folder"</param>
		/// <param name="folderId">unique folder id of copy source</param>
		///<param name="newParentId">target: unique folder id of copy target</param>
		///<param name="beforeChildId">node inserted positionally before this child folder or document, default newParentId to create new folder/tree at end of list of children.</param>
		///<returns>Id of new folder</returns>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// string id = app.CopyFolder( "UBI_DbViewDirs", "FLD:ECM","FLD:ROOT" );
		/// </code>
		/// </example>
		public string CopyFolder(string tableName, string folderId, string newParentId, string beforeChildId)
		{
			// The copy's id is returned through this builder, sized like the other string outputs.
			int maxLng = defaultBufferSize;
			StringBuilder newFolderId = new StringBuilder(maxLng);
			int initialLng = 0;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// First attempt. newFolderId receives the id of the copy.
				ret = UBIApp_CopyFolder(hObj, tableName, folderId, newParentId, beforeChildId, newFolderId, maxLng, out initialLng);
				// The copy is retried only when the call failed and reported a length above
				// maxLng.
				if ( !(initialLng <= maxLng || ret == UBIReturnCode.ERR_OK) )
				{
					maxLng = initialLng;
					newFolderId = new StringBuilder(maxLng);
					// Repeats the copy call with identical arguments and the larger buffer.
					ret = UBIApp_CopyFolder(hObj, tableName, folderId, newParentId, beforeChildId, newFolderId, maxLng, out initialLng);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// Returns the id of the new top-level copy.
			return (newFolderId.ToString());
		}

		///<summary>
		/// Gets metadata of a given folders childs.
		/// </summary>
		/// <param name="tableName">in which the folder node is stored, e.g. "system_folder"</param>
		///<param name="folderId">unique folder id</param>
		///<param name="depth">0 for just children. For a full tree beneath folder use MAX_LENGTH</param>
		///<param name="conditions">usefull for querying subfolders, and subdocuments e.g. NODE_TYPE=8 gives you only the folders</param>
		///<returns>folder as cursor</returns>
		/// <example>
		/// <code language="cs">
		/// Application app = new Application();
		/// Cursor cursor = app.GetFolderChildren( "UBI_DbViewDirs", "FLD:ECM", 0, "NODE_TYPE=" + Metainfo.NODE_DOC );
		/// while (crs != null)
		/// {
		/// Collection&lt;KeyInfo&gt; keyinfos = cursor.GetKeyInfos();
		/// foreach( KeyInfo info in keyinfos )
		///	{
		/// 	System.Console.WriteLine("Folderselect " );
		/// 	System.Console.WriteLine( " - Meta: " + info.name );
		/// 	cursor = crs.Fetch();
		///}
		/// </code>
		/// </example>
		public Cursor GetFolderChildren(string tableName, string folderId, int depth, string conditions)
		{
			// Starts as IntPtr.Zero until the native call writes the cursor handle.
			IntPtr hCursor = new IntPtr();
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// depth and conditions are forwarded unchanged; the native side interprets the
				// filter string.
				ret = UBIApp_GetFolderChildren(hObj, tableName, folderId, depth, conditions, out hCursor);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}

			if (ret != UBIReturnCode.ERR_OK) 
				throw new UBIRCException(ret, ErrText());

			// Cursor wraps the native handle, and the caller pages through the results from there.
			return new Cursor( hCursor ); 
		}


		/// <summary>
		/// Destructor of UBIApp object.
		/// </summary>
		public override void Dispose() {
			// The isDisposed flag keeps a second Dispose call from releasing the same handle
			// twice.
			if (!isDisposed) 
			{
				try 
				{
					// The returned code is ignored, and any exception from the release is
					// swallowed by the empty catch, so Dispose itself never throws.
					UBIApp_releaseObject(hObj);
				}
				catch {};
				// Set even when the release failed, so no later call attempts the release again.
				isDisposed = true;
			}
		}
    }
}
