/*
 * Wraps a native access-control-list object from saubi32.dll in a .NET class, so callers can read
 * and change a list's text, members, description, name, effective rights and restrictions, and
 * substitution flag. UBIObject holds the native handle, the disposed flag and the default text
 * buffer size that every ACL method reuses. Each public ACL method makes one P/Invoke call with
 * that handle. It turns interop exceptions into UBIRTException and any non-OK return code into
 * UBIRCException, whose message ErrText fetches from the same handle. Text results arrive in
 * StringBuilder buffers, which grow once when a failing call reports a longer length, and Dispose
 * releases the handle at most once per wrapper.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI {
    /// <summary>
    /// spooled UBI objects base class
    /// </summary>
    public abstract class UBIObject : IDisposable {

        /// <summary>
        /// returns native C handle
        /// </summary>
        internal readonly IntPtr hObj;

        /// <summary>
        /// Method to dispose UBI wrapper object and release native UBI object handle
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// flag for call of Dispose method, needed as object is either disposed by destructor or by call of Dispose method directly
        /// </summary>
        protected bool     isDisposed      = false;
        /// <summary>
        /// Default buffer size for UBIObject methods
        /// </summary>
        protected int      _bufferSize     = 1024;

        /// <summary>
        /// constructor needs native C handle
        /// </summary>
        /// <param name="h">native C handle</param>
        internal UBIObject ( IntPtr h ) {
            // The handle is stored once here and, being readonly, stays the same for the wrapper's
            // whole life. Every native call in the derived class passes it as its first argument.
            hObj = h;
        }

        /// <summary>
        /// Default buffer size for UBIObject methods
        /// </summary>
        public int defaultBufferSize {
            get {
                // Each text getter reads this as its starting StringBuilder capacity and as the
                // maxLng it passes to the library.
                return _bufferSize;
            }
            set {
                // Zero and negative values are ignored, so the size always stays positive. Setting
                // -5 on a fresh object leaves it at 1024, while setting 256 makes later getters
                // start with a 256-character buffer.
                if ( value > 0 )
                    _bufferSize = value;
            }
        }
    }
    /// <summary>
    /// Class for UBI object ACL API
    /// </summary>
    /// <example>
    /// <code>
    /// class Example {
    ///   static void Main(string[] args) {
    ///     SaUbiSession  session = new SaUbiSession("net.tcp://ubiserver:2011/sUBIServer");
    ///     PDC           pdc     = session.CreatePDC();
    ///     Task          task    = pdc.CreateLiveTask();
    ///     Collection    coll    = task.CreateTaskSet().getCollectionObject();
    ///     ACL           acl     = coll.getACL();
    ///
    ///     try {
    ///       return;
    ///     }
    ///     catch (Exception e) {
    ///       Console.WriteLine( e.Message );
    ///     }
    ///     finally {     
    ///       acl.Dispose();        
    ///       Console.ReadLine();
    ///     }
    ///   }
    /// }
    /// </code>
    /// </example>
    public class ACL : UBIObject {
        /// <summary>
        /// Hands the native object back to the library. Only Dispose calls this, and its return
        /// code is not checked there.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_releaseObject ( IntPtr hObj );

        /// <summary>
        /// Cdecl means the caller pops the arguments, which matches a C export. ExactSpelling makes
        /// the runtime bind to this exact export name without trying A- or W-suffixed variants, and
        /// the same attribute settings repeat on every import below.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_setLogMode ( IntPtr hObj, int logMode );

        /// <summary>
        /// Unlike the other imports, the result of interest is the return value itself rather than
        /// an out parameter or buffer.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_ErrNo ( IntPtr hObj );

        /// <summary>
        /// This is the shape every text getter import shares. The StringBuilder is filled with ANSI
        /// text converted to .NET characters, maxLng tells the library how many characters the
        /// buffer holds, and effLng reports a length that the caller compares with maxLng to decide
        /// on a retry.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_ErrText ( IntPtr hObj, [ System.Runtime.InteropServices.Out ] StringBuilder errText, int maxLng, out int effLng );

        /// <summary>
        /// GetACL uses this with the same buffer, capacity and reported-length protocol as
        /// UBIACL_ErrText.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getACL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getACL ( IntPtr hObj, [ System.Runtime.InteropServices.Out ] StringBuilder acl, int maxLng, out int effLng );

        /// <summary>
        /// The list text is an input string, marshaled as an ANSI C string for the duration of the
        /// call.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_setACL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_setACL ( IntPtr hObj, String acl );

        /// <summary>
        /// The save flag travels as an int, 1 or 0, and newMember receives a handle for the added
        /// entry. AddGroup wraps that handle only after a successful return code.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_addGroup", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_addGroup ( IntPtr hObj, String name, String rights, int save, out IntPtr newMember );

        /// <summary>
        /// Same argument layout as UBIACL_addGroup; the four AddUser overloads call it.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_addUser", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_addUser ( IntPtr hObj, String name, String rights, int save, out IntPtr newMember );

        /// <summary>
        /// Takes only the group name and returns only a code, with no handle or text coming back.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_deleteGroup", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_deleteGroup ( IntPtr hObj, String name );

        /// <summary>
        /// Counterpart of UBIACL_deleteGroup for users, with the same single name argument.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_deleteUser", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_deleteUser ( IntPtr hObj, String name );

        /// <summary>
        /// GetDescription uses this under the grow-once buffer protocol.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getDescription", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getDescription ( IntPtr hObj,
                                                                                            [ System.Runtime.InteropServices.Out ] StringBuilder description, int maxLng,
                                                                                            out int effLng );

        /// <summary>
        /// Input-only counterpart of UBIACL_getDescription.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_setDescription", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_setDescription ( IntPtr hObj, String description );

        /// <summary>
        /// GetEffectiveRights fills this. Like the other text getters, it may report a length
        /// beyond maxLng.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getEffectiveRights", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getEffectiveRights ( IntPtr hObj,
                                                                                            [ System.Runtime.InteropServices.Out ] StringBuilder rights, int maxLng,
                                                                                            out int effLng );

        /// <summary>
        /// GetEffectiveRestrictions fills this with the same buffer protocol.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getEffectiveRestrictions", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getEffectiveRestrictions ( IntPtr hObj,
                                                                                            [ System.Runtime.InteropServices.Out ] StringBuilder restrictions, int maxLng,
                                                                                            out int effLng );

        /// <summary>
        /// Yields a handle to the group entries rather than text, which GetGroups wraps in a
        /// Collection&lt;ACLMember&gt;.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getGroups", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getGroups ( IntPtr hObj, out IntPtr hGrps );

        /// <summary>
        /// GetName uses this with the same buffer protocol.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getName ( IntPtr hObj,
                                                                                            [ System.Runtime.InteropServices.Out ] StringBuilder name, int maxLng,
                                                                                            out int effLng );

        /// <summary>
        /// Takes only the handle, and Save turns its return code into an exception.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_Save", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_Save ( IntPtr hObj );

        /// <summary>
        /// Same shape as UBIACL_getGroups, for user entries.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getUsers", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getUsers ( IntPtr hObj, out IntPtr hUsrs );

        /// <summary>
        /// The flag comes back as an int, and GetAllowSubstitute treats only the value 1 as true.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_getAllowSubstitute", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_getAllowSubstitute ( IntPtr hObj, out int enabled );

        /// <summary>
        /// SetAllowSubstitute always passes 1 or 0 here.
        /// </summary>
        [ System.Runtime.InteropServices.DllImportAttribute( "saubi32.dll", EntryPoint = "UBIACL_setAllowSubstitute", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl ) ]
        static extern                UBIReturnCode            UBIACL_setAllowSubstitute ( IntPtr hObj, int enabled );
        /// <summary>
        /// The constructor is internal, so ACL wrappers are created only inside this assembly, from
        /// a handle the library has already produced. The base constructor stores that handle in
        /// hObj.
        /// </summary>
        internal                     ACL ( IntPtr handle ) :base( handle ) {
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~ ACL() {
            // Runs when the garbage collector finalizes a wrapper. Dispose checks isDisposed, so a
            // wrapper the caller already disposed does not release its handle a second time here.
            Dispose();
        }

        /// <summary>
        /// the LogMode is only of effect if you are using UBI logging, the SetLogMode determines if
        /// you want to log UBI represent..() method calls with respect to input and output objects.
        /// Additional values of the LogMode parameters are [ULOG_UBISDK_*] that determines the UBI SDK level and [ULOG_WTHREAD]
        /// (multithreading mode, each thread is logged into a different log file), [ULOG_OOB] (Out-of-band Logging
        /// to third party tool, such as the DebugView of Windows). Note that you may combine with a bitwise OR.
        /// </summary>
        /// <param name="logMode"> ULOG_NONE,
        /// ULOG_NRET, ULOG_RC, ULOG_UBISDK_NONE, ULOG_UBISDK_ERROR, ULOG_UBISDK_WARNING, ULOG_UBISDK_INFO, ULOG_UBISDK_DEBUG,
        /// ULOG_WTHREAD, ULOG_OOB
        /// </param>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void   SetLogMode ( int logMode ) {
            // The initial value only satisfies definite assignment. If the native call throws, the
            // catch below leaves the method before rc is read.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // logMode is passed unchanged, so any bitwise OR of the logging constants reaches
                // the library as a single integer.
                rc = UBIACL_setLogMode( hObj, logMode );
            }
            catch ( Exception e ) {
                // Any exception raised while reaching the native library, such as a missing DLL or
                // entry point, is rethrown as UBIRTException built from e.ToString(). That string
                // includes the original type, message and stack trace, but the exception object
                // itself is not passed on.
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                // A non-OK code becomes UBIRCException. ErrText then reads the error text the
                // library holds for this handle, and the exception carries the code together with
                // that text.
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// returns the last error code occured on this object.
        /// </summary>
        public UBIReturnCode   ErrNo () {
            // There is no try/catch here, so interop exceptions from this call reach the caller as
            // they are rather than as UBIRTException.
            return  UBIACL_ErrNo( hObj );
        }

        /// <summary>
        /// returns the error text of the last error occured on this object.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string   ErrText () {
            // Each call starts from the current defaultBufferSize, so changing that property
            // affects only later calls.
            int               bufSize    = defaultBufferSize;
            StringBuilder     buffer     = new StringBuilder( bufSize );
            int               effLng     = 0;
            UBIReturnCode     rc         = UBIReturnCode.ERR_OK;
            try {
                // The first attempt uses the default capacity, and effLng receives the length the
                // library reports.
                rc = UBIACL_ErrText( hObj, buffer, bufSize, out effLng );
                // The buffer is regrown only when the reported length exceeds the capacity and the
                // call also failed. Example: a 1024 buffer with a reported length of 1500 and a
                // non-OK code gets a new 1500-character buffer and one repeated call. A reported
                // 1500 with ERR_OK is not retried, and whatever the first buffer holds is
                // returned.
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    // This is the only retry. If the second call fails again, the check below
                    // throws instead of trying a larger buffer.
                    rc      = UBIACL_ErrText( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                // Interop failures in either attempt are wrapped the same way as in SetLogMode.
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                // A failure to fetch the error text is itself reported through UBIRCException,
                // whose message is the name of the returned code.
                throw new UBIRCException( rc, rc.ToString() );
            }
            // Only the characters the library wrote become the result; the builder's spare
            // capacity is not part of it.
            return  buffer.ToString();
        }

        /// <summary>
        /// this method returns the Access Control List (ACL) for this ACL object.
        /// 
        /// An ACL describes, which users are allowed to execute which acl can contain group names. In such case
        /// the string is marked by curly brackets and group members are separated by a colon. Example:
        /// e.g.: ACL := user | group
        ///       user := name | name ":" rights
        ///       group := "{" name { ":" name } "}" | "{" name { ":" name } "}" ":" rights
        ///       rights := UBI right { "," UBI right }.
        /// How the rights are specified, is described below in Class UBIRight.
        /// Substitution
        ///   The substitution flag is stored together with the acl. So it stays for the users / group
        ///   of an ACL. If the flag is set the appropriate users / groups are able to substitute
        ///   image data in a widget (a substitute or self writing label widget). There is no additional
        ///   UBIRight for that.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string  GetACL() {
            // Same grow-once buffer pattern as ErrText, starting from defaultBufferSize
            // characters.
            int               bufSize    = defaultBufferSize;
            StringBuilder     buffer     = new StringBuilder( bufSize );
            int               effLng     = 0;
            UBIReturnCode     rc         = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getACL( hObj, buffer, bufSize, out effLng );
                // Example: suppose the library reports a list text of 3000 characters against a
                // 1024 buffer, along with a non-OK code. The method gets one retry with a
                // 3000-character buffer, and if that retry returns ERR_OK, its text is returned.
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    rc      = UBIACL_getACL( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                // The error text is fetched only after the retry decision, so it belongs to the
                // last of the at most two calls.
                throw new UBIRCException( rc, ErrText() );
            }
            // The library's text is returned without any parsing or validation on the .NET side.
            return  buffer.ToString(  );
        }

        /// <summary>
        /// this method sets the Access Control List (ACL) for this ACL object.
        /// 
        /// An ACL describes, which users are allowed to execute which acl can contain group names. In such case
        /// the string is marked by curly brackets and group members are separated by a colon. Example:
        /// e.g.: ACL := user | group
        ///       user := name | name ":" rights
        ///       group := "{" name { ":" name } "}" | "{" name { ":" name } "}" ":" rights
        ///       rights := UBI right { "," UBI right }.
        /// How the rights are specified, is described below in Class UBIRight.
        /// Substitution
        ///   The substitution flag is stored together with the acl. So it stays for the users / group
        ///   of an ACL. If the flag is set the appropriate users / groups are able to substitute
        ///   image data in a widget (a substitute or self writing label widget). There is no additional
        ///   UBIRight for that.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void    SetACL( string acl ) {
            UBIReturnCode     rc = UBIReturnCode.ERR_OK;
            try {
                // The text goes to the library as given. This wrapper does not check it against
                // the list grammar, so a malformed list shows up only through the returned code.
                rc = UBIACL_setACL( hObj, acl );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                // A rejected list turns into UBIRCException, carrying the library's error text for
                // this handle.
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// this method adds a group to the list of groups of the ACL. 
        /// </summary>
        /// <param name="name">name of group</param>
        /// <param name="rights">rights of group</param>
        /// <param name="save">save new group in server user management</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddGroup( string name, string rights, bool save ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // The bool maps to 1 for true and 0 for false, the integer form the import
                // expects.
                rc = UBIACL_addGroup( hObj, name, rights, save ? 1 : 0, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                // On failure no ACLMember is created, so callers never receive a wrapper around
                // the handle from a failed add.
                throw new UBIRCException( rc, ErrText() );
            }
            // The new entry's handle goes to a fresh ACLMember, and this ACL wrapper keeps no
            // reference to it.
            return  new ACLMember( newMember );
        }

        /// <summary>
        /// this method adds a group to the list of groups of the ACL. 
        /// </summary>
        /// <param name="name">name of group</param>
        /// <param name="save">save new group in server user management</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddGroup( string name, bool save ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Passes an empty rights string rather than null, so the library always receives a
                // string pointer, and the caller's save choice still applies.
                rc = UBIACL_addGroup( hObj, name, "", save ? 1 : 0, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }

        /// <summary>
        /// this method adds a group to the list of groups of the ACL. 
        /// group is saved immediately.
        /// </summary>
        /// <param name="name">name of group</param>
        /// <param name="rights">rights of group</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddGroup( string name, string rights) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // The save argument is fixed at 1, so this overload behaves like AddGroup(name,
                // rights, true).
                rc = UBIACL_addGroup( hObj, name, rights, 1, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }

        /// <summary>
        /// this method adds a group to the list of groups of the ACL. 
        /// P group is saved  immediately.
        /// </summary>
        /// <param name="name">name of group</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddGroup( string name ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Combines both defaults, empty rights and save fixed at 1, the same as
                // AddGroup(name, "", true).
                rc = UBIACL_addGroup( hObj, name, "", 1, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }
        /// <summary>
        /// this method adds an user to the list of users of the ACL. 
        /// </summary>
        /// <param name="name">name of user</param>
        /// <param name="rights">rights of user</param>
        /// <param name="save">save new user in server user management</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddUser( string name, string rights, bool save ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Mirrors the three-argument AddGroup but calls the user import; true becomes 1
                // and false becomes 0.
                rc = UBIACL_addUser( hObj, name, rights, save ? 1 : 0, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // A wrapper is created only after an ERR_OK return, as with the group overloads.
            return  new ACLMember( newMember );
        }
        /// <summary>
        /// this method adds an user to the list of users of the ACL. 
        /// </summary>
        /// <param name="name">name of user</param>
        /// <param name="save">save new user in server user management</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddUser( string name, bool save ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Empty rights string with the caller's save choice, matching AddGroup(name,
                // save).
                rc = UBIACL_addUser( hObj, name, "", save ? 1 : 0, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }
        /// <summary>
        /// this method adds an user to the list of users of the ACL. 
        /// user is saved immediately.
        /// </summary>
        /// <param name="name">name of user</param>
        /// <param name="rights">rights of user</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddUser( String name, String rights ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // save is fixed at 1, equivalent to AddUser(name, rights, true).
                rc = UBIACL_addUser( hObj, name, rights, 1, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }
        /// <summary>
        /// this method adds an user to the list of users of the ACL. 
        /// user is saved immediately.
        /// </summary>
        /// <param name="name">name of user</param>
        /// <returns>newly added ACL member</returns>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public ACLMember AddUser( String name ) {
            IntPtr          newMember = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Equivalent to AddUser(name, "", true): no rights text and an immediate save
                // flag.
                rc = UBIACL_addUser( hObj, name, "", 1, out newMember );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            return  new ACLMember( newMember );
        }

        /// <summary>
        /// this method deletes a group from the group list of the ACL. 
        /// It also deletes the group from the server user management. If the 
        /// group doesn't exist in the group list of the ACL or the user management is unable the delete
        /// the group an error is transmitted. 
        /// </summary>
        /// <param name="name">name of group to delete</param>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void    DeleteGroup( string name ) {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Nothing is returned on success. Any failure, whether in the list or in the
                // server user management, surfaces only as the code converted below.
                rc = UBIACL_deleteGroup( hObj, name );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// this method deletes an user from the user list of the ACL. 
        /// It also deletes the user from the server user management. If the 
        /// user doesn't exist in the user list of the ACL or the user management is unable the delete
        /// the user an error is transmitted. 
        /// </summary>
        /// <param name="name">name of user to delete</param>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void    DeleteUser( string name ) {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Same flow as DeleteGroup, calling the user import.
                rc = UBIACL_deleteUser( hObj, name );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// gets the description of the ACL
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string   GetDescription() {
            // Grow-once buffer pattern shared with ErrText and GetACL.
            int             bufSize    = defaultBufferSize;
            StringBuilder   buffer     = new StringBuilder( bufSize );
            int             effLng     = 0;
            UBIReturnCode   rc         = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getDescription( hObj, buffer, bufSize, out effLng );
                // Retries only when the call failed and reported a length above the current
                // capacity. An oversized length together with ERR_OK is not retried.
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    rc      = UBIACL_getDescription( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // Returns the description text exactly as the library wrote it.
            return  buffer.ToString();
        }
        /// <summary>
        /// set the description of the ACL 
        /// </summary>
        /// <param name="description">description of the ACL</param>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void    SetDescription( string description ) {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The description is sent as an ANSI string, and the wrapper imposes no length
                // limit of its own.
                rc = UBIACL_setDescription( hObj, description );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// gets the UBIRights of all groups / users described in the actual ACL which are resolved.
        /// It combines all rights of one group / user. Given rights in ACL:
        /// e.g.: group1:get,nget;user1:get
        /// user2 is part of group1 and user1 the user. In this case the method
        /// returns the effective rights (in category mode):
        /// user1: any_read
        /// user2: any_read.
        /// 
        /// For more information about the UBIRight specification see Chapter 6.2.
        /// Note that the rights can contain characters which are not allowed to be tranfered
        /// via JAVA SOAP. In this case a SOAP semantical error is thrown. So it is recommended
        /// to query all rights in non JAVA mode (UBIRight.UBIRightMode.clsRight.getUBIRightMode):
        /// e.g.: user1: [get|nget] [task]-isp5-[list]
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string   GetEffectiveRights() {
            // Same buffer pattern. For a reported length of 5000 against a 1024 buffer with a
            // failing code, a second call is made with a 5000-character buffer.
            int             bufSize    = defaultBufferSize;
            StringBuilder   buffer     = new StringBuilder( bufSize );
            int             effLng     = 0;
            UBIReturnCode   rc         = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getEffectiveRights( hObj, buffer, bufSize, out effLng );
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    rc      = UBIACL_getEffectiveRights( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // The string comes back as the library formatted it; the rights mode in effect is
            // neither changed nor checked here.
            return  buffer.ToString();
        }

        /// <summary>
        /// gets the UBIRights as restrictions of all groups / users described in the actual ACL which are
        /// resolved. It combines all rights of one group / user. Given rights in ACL:
        /// e.g.: ACL := group1:rest(get);user1:rest(get)
        /// user2 is part of group1 and user1 the user. In this case the method
        /// returns the effective restrictions:
        /// user1: anyr
        /// user2: anyr.
        /// Note that the rights can contain characters which are not allowed to be tranfered
        /// via JAVA SOAP. In this case a SOAP semantical error is thrown. Using non JAVA right mode is recommended.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string  GetEffectiveRestrictions() {
            // Same grow-once pattern as GetEffectiveRights, calling the restrictions import
            // instead.
            int             bufSize    = defaultBufferSize;
            StringBuilder   buffer     = new StringBuilder( bufSize );
            int             effLng     = 0;
            UBIReturnCode   rc         = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getEffectiveRestrictions( hObj, buffer, bufSize, out effLng );
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    rc      = UBIACL_getEffectiveRestrictions( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // Returned unparsed, in the library's own format.
            return  buffer.ToString();
        }

        /// <summary>
        /// returns a collection of ACL members which represent the groups of the ACL.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        /// <returns>collection of ACL members representing the groups of the ACL</returns>
        public Collection<ACLMember> GetGroups() {
            IntPtr groups = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // The out parameter receives a handle to the group entries rather than a string,
                // so no buffer sizing is needed.
                rc = UBIACL_getGroups( hObj, out groups );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // The collection is built only after ERR_OK, and each call creates a new wrapper
            // around the handle just returned.
            return new Collection<ACLMember>( groups );
        }

        /// <summary>
        /// gets the Name of the ACL. This name must be unique within
        /// all ACL objects on a server.  
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public string   GetName() {
            // Same grow-once buffer pattern; the retry applies only when a failing call reports a
            // length above the capacity.
            int             bufSize    = defaultBufferSize;
            StringBuilder   buffer     = new StringBuilder( bufSize );
            int             effLng     = 0;
            UBIReturnCode   rc         = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getName( hObj, buffer, bufSize, out effLng );
                if ( effLng > bufSize && rc != UBIReturnCode.ERR_OK ) {
                    bufSize = effLng;
                    buffer  = new StringBuilder( bufSize );
                    rc      = UBIACL_getName( hObj, buffer, bufSize, out effLng );
                }
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // Returns the name text the library wrote into the final buffer.
            return  buffer.ToString();
        }

        /// <summary>
        /// this method save ACL to server
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void Save() {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The only argument is the handle, and the only outcome visible here is the return
                // code checked below.
                rc = UBIACL_Save( hObj );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
        }

        /// <summary>
        /// returns a collection of ACL members which represent the users of the ACL.
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        /// <returns>collection of ACL members representing the users of the ACL</returns>
        public Collection<ACLMember> GetUsers() {
            IntPtr users = IntPtr.Zero;
            UBIReturnCode   rc = UBIReturnCode.ERR_OK;
            try {
                // Same as GetGroups, but the handle refers to user entries.
                rc = UBIACL_getUsers( hObj, out users );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // As in GetGroups, a collection is built only after ERR_OK, and a new one is created
            // on each call.
            return new Collection<ACLMember>( users );
        }

        /// <summary>
        /// get the flag that image can be substituted in design pages
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        /// <returns>substituting possible</returns>
        public bool GetAllowSubstitute () {
            // Starts at 0, the value that maps to false.
            int             enabled          = 0;
            UBIReturnCode   rc               = UBIReturnCode.ERR_OK;
            try {
                rc = UBIACL_getAllowSubstitute( hObj, out enabled );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
            // Only exactly 1 reads as true. A returned 0 gives false, and so would any other
            // value, such as 2 or -1.
            return enabled == 1;
        }

        /// <summary>
        /// set the flag that image can be substituted in design pages
        /// </summary>
        /// <exception cref="UBIRCException">UBI error code thrown for server application errors</exception>
        /// <exception cref="UBIRTException">UBI runtime error code thrown for client errors</exception>
        public void SetAllowSubstitute( bool enabled ) {
            UBIReturnCode   rc               = UBIReturnCode.ERR_OK;
            try {
                // true is sent as 1 and false as 0, the two values GetAllowSubstitute
                // distinguishes.
                rc = UBIACL_setAllowSubstitute( hObj, enabled ? 1 : 0 );
            }
            catch ( Exception e ) {
                throw new UBIRTException( e.ToString() );
            }
            if ( rc != UBIReturnCode.ERR_OK ) {
                throw new UBIRCException( rc, ErrText() );
            }
        }
        /// <summary>
        /// Method to dispose ACL object and release native UBI ACL object handle
        /// </summary>
        public override void   Dispose() {
            // The isDisposed check makes repeated calls do nothing, including the finalizer's call
            // after an explicit Dispose.
            if ( !isDisposed ) {
                try {
                    // The release's return code is discarded, and any exception is swallowed by
                    // the empty catch. Because Dispose also runs from the finalizer, this keeps a
                    // failed release from throwing on the finalizer thread.
                    UBIACL_releaseObject( hObj );
                }
                catch {
                }
                // Set even when the release threw, so this wrapper never attempts a failed release
                // again.
                isDisposed = true;
            }
        }
    }
}
