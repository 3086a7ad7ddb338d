/*
 * Declares the native entry points through which the Application class drives a session with the
 * archive system's native library. Each one is a private static extern bound through P/Invoke, so
 * only members of Application can call them. Every call takes the handle from UBIApp_createObject
 * as hObj and reports its status through a UBIReturnCode. Results come back through out ints, out
 * IntPtr handles or caller-supplied StringBuilder buffers. That handle is the only state the calls
 * share: createObject has to succeed first, and releaseObject ends its use.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Quavilin.UBI
{
    public partial class Application : UBIObject
    {
        #region external function definitions

        /// <summary>
        /// Fills hObj with the native handle that every other declaration here takes as its first
        /// argument. The handle only means something if the returned UBIReturnCode reports success,
        /// so the caller checks the code before storing hObj. Passing an unset or zero IntPtr to
        /// the other calls hands the native side a handle it never created.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_createObject(out IntPtr hObj);

        /// <summary>
        /// Ends the use of a handle from UBIApp_createObject. The IntPtr is passed by value, so the
        /// caller's copy keeps its old value after the call. The caller has to stop using it,
        /// because any later call would pass a handle that has already been released.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_releaseObject(IntPtr hObj);

        /// <summary>
        /// The mode is passed by value as a 32-bit int, the width of a native int under Cdecl. Any
        /// managed enum used for it has to be cast to int before the call.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setLogMode(IntPtr hObj, int logMode);

        /// <summary>
        /// Takes nothing but the handle, so whatever it reports comes back only as the
        /// UBIReturnCode return value. UBIApp_ErrText, below, is the declaration that returns text
        /// instead of a code.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ErrNo(IntPtr hObj);

        /// <summary>
        /// Follows the buffer pattern of every text-returning call in this class. The caller
        /// allocates a StringBuilder, passes its size as maxLng, and afterwards reads the length
        /// reported in effLng. The marshaler gives native code a buffer sized from the builder's
        /// Capacity and copies the ANSI text back on return, so maxLng must not exceed that
        /// capacity. For example, new StringBuilder(256) passed with maxLng 256 matches, while
        /// maxLng 512 with the same builder would let native code write past its buffer.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ErrText(IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

        /// <summary>
        /// Sends a source file name as an ANSI string and a line number as an Int32 along with the
        /// handle. UBIApp_ThreadLeave below takes only the handle, so no location is passed when
        /// leaving.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ThreadEnter(IntPtr hObj, string sourceFile, Int32 sourceLine);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ThreadLeave(IntPtr hObj);

        /// <summary>
        /// Returns the ACL list as an opaque native handle in hACLs rather than as managed data.
        /// Nothing in these declarations reads it, and a value obtained when the return code
        /// signals failure is not a usable handle.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getACLs(IntPtr hObj, out IntPtr hACLs);

        /// <summary>
        /// AddACL only names the entry. UBIApp_CreateACL below also takes a description and returns
        /// a handle to the new ACL in hAcl, so only CreateACL gives the caller an object to work on
        /// afterwards.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddACL(IntPtr hObj, string aclName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateACL(IntPtr hObj, string aclName, string aclDescription, out IntPtr hAcl);

        /// <summary>
        /// Both names are marked LPTStr, which overrides the Ansi CharSet for these parameters; on
        /// the Windows NT family the .NET Framework marshals LPTStr as UTF-16. User and group names
        /// carry this marking throughout the class (AddUser, DeleteUser, DeleteGroup, SearchGroup,
        /// SearchUser, Login). Location and role names stay ANSI. A new declaration taking a user
        /// or group name has to use the same marking to stay consistent with these.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddGroup(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string grpName, [MarshalAs(UnmanagedType.LPTStr)] string usrName);

        /// <summary>
        /// locName travels as an ANSI string converted with the system code page. Characters that
        /// page cannot represent are replaced during marshaling, unlike the LPTStr names of users
        /// and groups.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddLocation(IntPtr hObj, string locName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddRole(IntPtr hObj, string rolName);

        /// <summary>
        /// The user name is the only argument and is marshaled through LPTStr. DeleteUser and
        /// SearchUser take a name in the same form, so a string used here reaches them encoded
        /// identically.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddUser(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string usrName);

        /// <summary>
        /// Starts the property-style pairs that run through the class. The getter returns the value
        /// through an out int, and the matching set call takes it by value. Values stay raw ints on
        /// both sides of the boundary, so a flag read here is whatever integer the native side
        /// wrote, not a converted bool.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getAutomaticMode(IntPtr hObj, out int autoMode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setAutomaticMode(IntPtr hObj, int autoMode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getAutoNextIndex(IntPtr hObj, out int autoNextIndex);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setAutoNextIndex(IntPtr hObj, int autoNextIndex);

        /// <summary>
        /// Writes a transaction string into the caller's buffer. UBIApp_FinishTransaction takes an
        /// ANSI string of the same name, taStr, plus a commit int. The caller therefore turns this
        /// builder into text with ToString and passes that text in when finishing.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_BeginTransaction(IntPtr hObj, [Out] StringBuilder taStr, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getClearDisplay(IntPtr hObj, out int clear);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setClearDisplay(IntPtr hObj, int clear);

        /// <summary>
        /// clientName selects the client whose database names are wanted, and the result is a
        /// native collection handle in hClientDBNames. getClientMaskNames below takes the same
        /// input and returns a mask-name collection instead.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getClientDBNames(IntPtr hObj, string clientName, out IntPtr hClientDBNames);

        /// <summary>
        /// getClientKind and getTableKind both take a ddcName and return an int kind. The kind is a
        /// raw number that the managed side has to interpret.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getClientKind(IntPtr hObj, string ddcName, out int kind);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getClientMaskNames(IntPtr hObj, string clientName, out IntPtr hClientMaskNames);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getClients(IntPtr hObj, out IntPtr hClientNames);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CloseAll(IntPtr hObj, string windowId);

        /// <summary>
        /// getColorCompression/setColorCompression and getColorQuality/setColorQuality are separate
        /// int settings using the getter and setter pattern. None of these declarations checks a
        /// range, so any int the caller supplies reaches the native library as is.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getColorCompression(IntPtr hObj, out int colCompr);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setColorCompression(IntPtr hObj, int colCompr);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getColorQuality(IntPtr hObj, out int colQuality);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setColorQuality(IntPtr hObj, int colQuality);

        /// <summary>
        /// Both adhoc workflow calls take no input besides the handle and return a native object in
        /// hProcess. Any difference between a workflow and a step lies entirely on the native side.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateAdhocWorkflow(IntPtr hObj, out IntPtr hProcess);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateAdhocWorkflowStep(IntPtr hObj, out IntPtr hProcess);

        /// <summary>
        /// Opens a cursor on the database named by dbName and returns it in hCrs. SelectFolder,
        /// SelectQuery, SelectSQL, SelectTray and GetFolderChildren also fill an out parameter
        /// named hCrs.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateCursor(IntPtr hObj, string dbName, out IntPtr hCrs);

        /// <summary>
        /// Returns a document handle in hDoc. CreateFolder and UpdateFolder further down take a
        /// document object as an IntPtr, the same type this call produces.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateDoc(IntPtr hObj, out IntPtr hDoc);

        /// <summary>
        /// status comes back as a raw IntPtr rather than an int. Its contents can only be read
        /// through Marshal methods or code that knows the layout behind the pointer; server selects
        /// which server is asked, as a plain int.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CurrentServerStatus(IntPtr hObj, int server, out IntPtr status);

        /// <summary>
        /// getCurrentUser returns a user handle, as do GetUser, SearchUser and FilterUsers.
        /// getUsers and SelectUser return handles named in the plural. Every one of them is a bare
        /// IntPtr, so the caller has to track which kind of object each one stands for.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getCurrentUser(IntPtr hObj, out IntPtr hUsr);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDatabases(IntPtr hObj, out IntPtr hDBnames);

        /// <summary>
        /// getDDCFields and Fields have the same shape: a dbName in and an hFields handle out.
        /// Swapping one declaration for the other compiles without complaint even though they bind
        /// different native exports.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDDCFields(IntPtr hObj, string dbName, out IntPtr hFields);

        /// <summary>
        /// The delete calls mirror the add calls. DeleteGroup and DeleteUser keep the LPTStr
        /// marking of their add counterparts, while DeleteACL, DeleteLocation and DeleteRole stay
        /// ANSI, so a name is marshaled the same way for deletion as for creation.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteACL(IntPtr hObj, string aclName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteGroup(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string grpName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteLocation(IntPtr hObj, string locName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteRole(IntPtr hObj, string rolName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteUser(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string usrName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDirectJPEG(IntPtr hObj, out int direct);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setDirectJPEG(IntPtr hObj, int direct);

        /// <summary>
        /// DirOpenDlg, FileCreateDlg and FileOpenDlg take a default as an input string and write
        /// the chosen path into the caller's buffer. As with every buffer here, the StringBuilder's
        /// capacity must cover maxLng.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DirOpenDlg(IntPtr hObj, string defaultPath, [Out] StringBuilder path, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDisableStructWindow(IntPtr hObj, out int noStruct);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setDisableStructWindow(IntPtr hObj, int noStruct);

        /// <summary>
        /// DeleteSection, DeleteString, ReadString and WriteString address configuration entries
        /// the same way. Each takes a section, for the string calls a key, then iniType and userId
        /// as ints, always in this order, so one set of values can be reused across the four calls.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteSection(IntPtr hObj, string section, int iniType, int userId);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteString(IntPtr hObj, string section, string key, int iniType, int userId);

        /// <summary>
        /// The getter returns the document definition name through a buffer, and the setter takes a
        /// plain string. IndexMask, ProtoMask, QueryMask, Printer, PrinterDriver, Title and
        /// FullTextOptions follow the same pattern.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDocDefinition(IntPtr hObj, [Out] StringBuilder ddcName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setDocDefinition(IntPtr hObj, string ddcName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DoEvents(IntPtr hObj);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getDoubleMode(IntPtr hObj, out int dblMode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setDoubleMode(IntPtr hObj, int dblMode);

        /// <summary>
        /// The user ids come back as text in a single buffer rather than as an int array. Any
        /// splitting into separate ids happens on the managed side, and the whole list has to fit
        /// within maxLng for one call.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getEffectiveUserIds(IntPtr hObj, [Out] StringBuilder userIds, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getEmulDuplexScan(IntPtr hObj, out int emulDouble);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setEmulDuplexScan(IntPtr hObj, int emulDouble);

        /// <summary>
        /// getErrorsEnabled/setErrorsEnabled exchange the flag as an int. getFeatureEnabled below
        /// returns the same kind of int, but for a feature named by an ANSI string.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getErrorsEnabled(IntPtr hObj, out int enabled);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setErrorsEnabled(IntPtr hObj, int enabled);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getFeatureEnabled(IntPtr hObj, string feature, out int enabled);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Fields(IntPtr hObj, string dbName, out IntPtr hFields);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_FileCreateDlg(IntPtr hObj, string defaultName, [Out] StringBuilder fileName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getFileLoadMode(IntPtr hObj, out int loadMode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setFileLoadMode(IntPtr hObj, int loadMode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_FileOpenDlg(IntPtr hObj, string defaultName, [Out] StringBuilder fileName, int maxLng, out int effLng);

        /// <summary>
        /// Unlike the other buffer calls, both the file name and the returned text are marked
        /// LPTStr, so they cross as UTF-16 on the Windows NT family. The StringBuilder is still
        /// marshaled from its Capacity, so that capacity sets the buffer the native side may fill.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_FileText(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string fileName, [Out] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder fileText, int maxLng, out int effLng);

        /// <summary>
        /// commit is an int rather than a bool, so whatever integer the caller passes reaches the
        /// native side unchanged. taStr is ANSI, the same encoding as the buffer BeginTransaction
        /// fills.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_FinishTransaction(IntPtr hObj, string taStr, int commit);

        /// <summary>
        /// The folder calls identify a folder by a tableName and folderId pair of strings;
        /// DeleteFolder, GetParent, MoveFolder, CopyFolder and GetFolderChildren use the same pair.
        /// setFolderACL attaches an ACL by name, and getIsValidACL can report on that name
        /// beforehand.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setFolderACL(IntPtr hObj, string tableName, string folderId, string aclName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getFolderRights(IntPtr hObj, string tableName, string folderId, [Out] StringBuilder rights, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getFolders(IntPtr hObj, out IntPtr hFolders);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getForms(IntPtr hObj, out IntPtr hForms);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getFullTextOptions(IntPtr hObj, [Out] StringBuilder ftOptions, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setFullTextOptions(IntPtr hObj, string ftOptions);

        /// <summary>
        /// Rights come back as text rather than as a numeric mask, the same form getFolderRights
        /// uses. Comparing rights therefore means comparing strings on the managed side.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetACLRights(IntPtr hObj, string aclName, [Out] StringBuilder rights, int maxLng, out int effLng);

        /// <summary>
        /// Takes a context string and the previous id by value, and returns a new id through an out
        /// int. The variable passed as oldID is never updated, so the caller keeps newID itself.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetUniqueID(IntPtr hObj, string context, int oldID, out int newID);

        /// <summary>
        /// Looks a user up by the int userNr rather than by name. It returns the same kind of user
        /// handle as getCurrentUser and SearchUser.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetUser(IntPtr hObj, int userNr, out IntPtr hUsr);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getGroups(IntPtr hObj, out IntPtr hGrps);

        /// <summary>
        /// ImageNoise/ImageRotation and, further down, ScanNoise/ScanRotation are separate native
        /// settings with identical signatures. Mixing them up compiles and runs but changes the
        /// other value.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getImageNoise(IntPtr hObj, out int noise);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setImageNoise(IntPtr hObj, int noise);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getImageRotation(IntPtr hObj, out int imgRot);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setImageRotation(IntPtr hObj, int imgRot);

        /// <summary>
        /// Index, proto and query masks each have a buffer getter and a string setter.
        /// getIsIndexMask answers for a given mask name through an int. WorkingSet near the end
        /// sets the query mask, index mask, document definition and proto mask in one call.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getIndexMask(IntPtr hObj, [Out] StringBuilder mask, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setIndexMask(IntPtr hObj, string mask);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getIsIndexMask(IntPtr hObj, string mask, out int isIndex);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getIsValidACL(IntPtr hObj, string aclName, out int isValid);

        /// <summary>
        /// getLicensedUsers, getReaderLicenses and getUserCount each return a single count.
        /// GetLicenseCount and SetUsedLicense address a license by the int License. SetUsedLicense
        /// passes Count by value, so it sends a number to the native side instead of reading one.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getLicensedUsers(IntPtr hObj, out int users);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getLoadDocumentVector(IntPtr hObj, out int loadDocVec);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setLoadDocumentVector(IntPtr hObj, int loadDocVec);

        /// <summary>
        /// setupFile is an ANSI path, so a path containing characters outside the system code page
        /// cannot be passed intact.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_LoadScanSetup(IntPtr hObj, string setupFile);

        /// <summary>
        /// Looks text up by the int idNr and writes it into an ANSI buffer. LocalizeString and
        /// LocalizeStringU below look text up by a language string and a key string instead.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_LoadString(IntPtr hObj, int idNr, [Out] StringBuilder value, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_LocalizeString(IntPtr hObj, string sLang, string sKey, [Out] StringBuilder sLocal, int maxLng, out int effLng);

        /// <summary>
        /// Takes the same inputs as LocalizeString, but the output buffer is marked LPTStr. The
        /// localized text therefore arrives as UTF-16 on the Windows NT family and can hold
        /// characters that an ANSI buffer cannot.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_LocalizeStringU(IntPtr hObj, string sLang, string sKey, [Out] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder sLocalU, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getLocations(IntPtr hObj, out IntPtr hLocs);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getLock(IntPtr hObj, out int locked);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setLock(IntPtr hObj, int locked);

        /// <summary>
        /// user and pwd are marked LPTStr, mandant stays ANSI, and type and multi go as ints, all
        /// in this fixed order. UBIApp_ThreadLogin below has the identical signature, so the two
        /// differ only by the export they bind to. Logout and ThreadLogout likewise take only the
        /// handle.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Login(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string user, [MarshalAs(UnmanagedType.LPTStr)] string pwd, int type, int multi, string mandant);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Logout(IntPtr hObj);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ThreadLogin(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string user, [MarshalAs(UnmanagedType.LPTStr)] string pwd, int type, int multi, string mandant);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ThreadLogout(IntPtr hObj);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getMarkDeletions(IntPtr hObj, out int markDel);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setMarkDeletions(IntPtr hObj, int markDel);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_makeDoc(IntPtr hObj, string targetpath, string systemfiles);

        /// <summary>
        /// Returns the masks of dbName as a native collection handle, parallel to Fields, which
        /// returns the fields of a database in the same way.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Masks(IntPtr hObj, string dbName, out IntPtr hMasks);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Menu(IntPtr hObj, string cmd);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getMicroficheDisplay(IntPtr hObj, out int microfiche);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setMicroficheDisplay(IntPtr hObj, int microfiche);

        /// <summary>
        /// Passes the message, a type int and a title, and returns an int in result. The return
        /// code and result are separate values, so a successful call still has to be followed by
        /// reading result.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_MsgBox(IntPtr hObj, string msg, int type, string title, out int result);

        /// <summary>
        /// getOffline/setOffline use the int pair pattern. OfflineDownload, OfflineSynchronize and
        /// OfflineUpload each take the files as one ANSI string, with no array parameter.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getOffline(IntPtr hObj, out int offline);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setOffline(IntPtr hObj, int offline);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_OfflineDownload(IntPtr hObj, string files);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_OfflineSynchronize(IntPtr hObj, string files);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_OfflineUpload(IntPtr hObj, string files);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getPages(IntPtr hObj, out IntPtr hPages);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getPicFormat(IntPtr hObj, out int picFormat);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setPicFormat(IntPtr hObj, int picFormat);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getPrinter(IntPtr hObj, [Out] StringBuilder deviceName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setPrinter(IntPtr hObj, string deviceName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getPrinterDriver(IntPtr hObj, [Out] StringBuilder driverName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setPrinterDriver(IntPtr hObj, string driverName);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getProtoMask(IntPtr hObj, [Out] StringBuilder mask, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setProtoMask(IntPtr hObj, string mask);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getQueryMask(IntPtr hObj, [Out] StringBuilder mask, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setQueryMask(IntPtr hObj, string mask);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getReaderLicenses(IntPtr hObj, out int rdrLics);

        /// <summary>
        /// Reads a configuration value addressed by section, key, iniType and userId; defaultValue
        /// is passed in with them, and the result lands in the caller's buffer. Arguments are
        /// matched purely by position, so swapping section and key, or iniType and userId, compiles
        /// and silently passes the wrong values.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ReadString(IntPtr hObj, string section, string key, string defaultValue, int iniType, int userId, [Out] StringBuilder value, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_RefreshMenu(IntPtr hObj);

        /// <summary>
        /// Takes format, source, dest, dpi, pageSize and a local int. Besides the UBIReturnCode it
        /// returns errDetails through an out int, so a call can report a second, call-specific
        /// number.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_RenderFile(IntPtr hObj, string format, string source, string dest, int dpi, string pageSize, int local, out int errDetails);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SaveConfig(IntPtr hObj);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getScanNoise(IntPtr hObj, out int noise);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setScanNoise(IntPtr hObj, int noise);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getScanRotation(IntPtr hObj, out int scanRot);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setScanRotation(IntPtr hObj, int scanRot);

        /// <summary>
        /// SearchACL, SearchGroup and SearchUser each look an object up by name and return its
        /// handle. Only the group and user variants mark the name LPTStr.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SearchACL(IntPtr hObj, string aclName, out IntPtr hACL);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SearchGroup(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string grpName, out IntPtr hGrp);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SearchUser(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string usrName, out IntPtr hUsr);

        /// <summary>
        /// Only userCondition is marked LPTStr; orgUnits and schemaCondition are ANSI, so
        /// characters outside the code page survive only in the user condition. The result handle
        /// is named hUsr, like the single-user lookups.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_FilterUsers(IntPtr hObj, string orgUnits, [MarshalAs(UnmanagedType.LPTStr)] string userCondition, string schemaCondition, out IntPtr hUsr);

        /// <summary>
        /// GetFavorites returns a member collection handle. AddFavorite names a user through LPTStr
        /// and an org unit through ANSI, so only the first of its two names is marshaled as UTF-16.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetFavorites(IntPtr hObj, out IntPtr hMemberColl);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_AddFavorite(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string usrName, string orgUnitName);

        /// <summary>
        /// SelectDocEx inserts wantEvent between queryMask and conditions. Because arguments are
        /// matched by position, that extra int shifts every later argument, so a call written for
        /// one declaration cannot be pointed at the other. Both write a result UID into the
        /// caller's buffer.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectDoc(IntPtr hObj, string dbName, string queryMask, string conditions, [Out] StringBuilder resultUID, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectDocEx(IntPtr hObj, string dbName, string queryMask, int wantEvent, string conditions, [Out] StringBuilder resultUID, int maxLng, out int effLng);

        /// <summary>
        /// filenameSDL names the input, direct and bUpdate are int flags, and the result is a
        /// cursor handle. SelectQuery takes a dbName with conditions, and SelectSQL adds an SQL
        /// statement and a where string before its cursor output.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectFolder(IntPtr hObj, string filenameSDL, int direct, int bUpdate, out IntPtr hCrs);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectQuery(IntPtr hObj, string dbName, string conditions, out IntPtr hCrs);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectSQL(IntPtr hObj, string dbName, string SQLstatement, string where, out IntPtr hCrs);

        /// <summary>
        /// Selects by tray number and a user name passed as ANSI, unlike the LPTStr user names
        /// elsewhere. A user name that needs UTF-16 therefore cannot be passed intact here.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectTray(IntPtr hObj, int trayNo, string user, out IntPtr hCrs);

        /// <summary>
        /// groups and orgUnits are ints, while acl, rights, filter and title are ANSI strings. The
        /// result is a plural hUsers handle, like getUsers rather than the single-user lookups.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SelectUser(IntPtr hObj, int groups, string acl, string rights, int orgUnits, string filter, string title, out IntPtr hUsers);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getSerialNo(IntPtr hObj, [Out] StringBuilder serNr, int maxLng, out int effLng);

        /// <summary>
        /// ShowIndex, ShowLoad and ShowScan are three independent int settings, each with the
        /// getter and setter pattern.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getShowIndex(IntPtr hObj, out int showIndex);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setShowIndex(IntPtr hObj, int showIndex);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getShowLoad(IntPtr hObj, out int showLoad);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setShowLoad(IntPtr hObj, int showLoad);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getShowScan(IntPtr hObj, out int showScan);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setShowScan(IntPtr hObj, int showScan);

        /// <summary>
        /// License selects the license as an int, and the count comes back through an out int named
        /// Count. SetUsedLicense right below takes the same License but passes Count in by value.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetLicenseCount(IntPtr hObj, int License, out int Count);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SetUsedLicense(IntPtr hObj, int License, int Count);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_showLogin(IntPtr hObj);

        /// <summary>
        /// displKind is passed as an int. getWindowState below returns a state through an out int,
        /// but nothing in these declarations ties the numbering of the two values together.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_ShowWindow(IntPtr hObj, int displKind);

        /// <summary>
        /// StartWait and StopWait both take only the handle and return no data, so pairing them is
        /// left to the caller.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_StartWait(IntPtr hObj);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setStatusLine(IntPtr hObj, string line);

        /// <summary>
        /// Passes a window handle as a raw IntPtr. The marshaler does not keep the owning window
        /// alive, so the handle has to stay valid for as long as the native side may use it.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setParenthWnd(IntPtr hObj, IntPtr hWnd);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_StopWait(IntPtr hObj);

        /// <summary>
        /// Takes server, user, password, container and filter as ANSI strings, then useExisting,
        /// global and createOrgStruct as ints, and groupFilter last. Nothing checks these ten
        /// positional arguments against the native export at compile time, so their order here has
        /// to match it exactly.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SyncLDAP(IntPtr hObj, string serverName, string user, string password, string container, string filter, int useExisting, int global, int createOrgStruct, string groupFilter);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SyncUsers(IntPtr hObj, string name, string type);

        /// <summary>
        /// getSysClient returns the client as an int id, and getSysClientName below returns it as
        /// text in a buffer.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getSysClient(IntPtr hObj, out int clientID);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getSysClientName(IntPtr hObj, [Out] StringBuilder name, int maxLng, out int effLng);

        /// <summary>
        /// Both system calls take an int kind. getSystemFiles adds a filter string and returns a
        /// collection handle, while getSystemPath writes a single path into the buffer.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getSystemFiles(IntPtr hObj, int kind, string filter, out IntPtr hColl);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getSystemPath(IntPtr hObj, int kind, [Out] StringBuilder path, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getTableKind(IntPtr hObj, string ddcName, out int kind);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getTitle(IntPtr hObj, [Out] StringBuilder title, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_setTitle(IntPtr hObj, string title);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getUserCount(IntPtr hObj, out int nrUsers);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getUserID(IntPtr hObj, out int userID);

        /// <summary>
        /// UserExport and UserImport both take path as an ANSI string, and UserImport adds an int
        /// mode.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_UserExport(IntPtr hObj, string path);

        /// <summary>
        /// The output buffer is marked LPTStr, so the full name arrives as UTF-16 on the Windows NT
        /// family, matching how user names are sent in. getUserName below does the same.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getUserFullName(IntPtr hObj, [Out] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder usrFullName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_UserImport(IntPtr hObj, string path, int mode);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getUserName(IntPtr hObj, [Out] [MarshalAs(UnmanagedType.LPTStr)] StringBuilder usrName, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getUsers(IntPtr hObj, out IntPtr hUsrs);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getVersion(IntPtr hObj, [Out] StringBuilder version, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_getWindowState(IntPtr hObj, out int winState);

        /// <summary>
        /// All four masks travel in one call, in the order query mask, index mask, document
        /// definition, proto mask. WorkingSetClear takes a single int maskType instead of names.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_WorkingSet(IntPtr hObj, string queryMask, string indexMask, string ddcName, string protoMask);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_WorkingSetClear(IntPtr hObj, int maskType);

        /// <summary>
        /// WriteEventLog, WriteLog and Log each end with an int type or level. WriteLog carries
        /// only a note, while the other two add a title.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_WriteEventLog(IntPtr hObj, string title, string note, int logType);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_WriteLog(IntPtr hObj, string note, int logType);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_Log(IntPtr hObj, string title, string message, int logLevel);

        /// <summary>
        /// Writes value under section and key with the same iniType and userId arguments as
        /// ReadString. The value is an ANSI string, so configuration text is limited to the system
        /// code page.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_WriteString(IntPtr hObj, string section, string key, string value, int iniType, int userId);

        /// <summary>
        /// Takes a second native handle, DocObj, next to hObj, then the parent id, folder name,
        /// node type, the child to insert before, and a class name; only folderName and className
        /// are LPTStr. The new folder id comes back in the caller's buffer, whose capacity has to
        /// cover maxLng before the call.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CreateFolder(IntPtr hObj, IntPtr DocObj, string parentId, [MarshalAs(UnmanagedType.LPTStr)] string folderName, string nodeType, string beforeChildId, [MarshalAs(UnmanagedType.LPTStr)] string className, [Out] StringBuilder folderId, int maxLng, out int effLng);

        /// <summary>
        /// tableFn and folderId identify the folder, fn names the target, and saveAsZip is an int
        /// flag.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_SaveFolder(IntPtr hObj, string tableFn, string folderId, string fn, int saveAsZip);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_DeleteFolder(IntPtr hObj, string tableName, string folderId);

        /// <summary>
        /// Resolves path below rootId in tableName to a folder id. The path is LPTStr, so names
        /// with characters outside the ANSI code page can be looked up, while the ids on both sides
        /// stay ANSI.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetFolderFromPath(IntPtr hObj, string tableName, string rootId, [MarshalAs(UnmanagedType.LPTStr)] string path, [Out] StringBuilder folderId, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetParent(IntPtr hObj, string tableName, string folderId, [Out] StringBuilder parentId, int maxLng, out int effLng);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_UpdateFolder(IntPtr hObj, IntPtr hDocObj);

        /// <summary>
        /// MoveFolder and CopyFolder take the same tableName, folderId, newParentId and
        /// beforeChildId arguments. Only CopyFolder returns an id, written into a buffer.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_MoveFolder(IntPtr hObj, string tableName, string folderId, string newParentId, string beforeChildId);

        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_CopyFolder(IntPtr hObj, string tableName, string folderId, string newParentId, string beforeChildId, [Out] StringBuilder newFolderId, int maxLng, out int effLng);

        /// <summary>
        /// Takes depth as an int and conditions as an ANSI string, and returns the children as a
        /// cursor handle, the same kind the Select calls produce.
        /// </summary>
        [DllImport("saubi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIApp_GetFolderChildren(IntPtr hObj, string tableName, string folderId, int depth, string conditions, out IntPtr hCrs);

        #endregion
    }
}
