/*
 * Wraps one native ad hoc workflow step, reached through the hObj handle, and exposes its
 * properties as managed get and set methods that call cdecl ANSI exports of saubi32.dll. Every
 * public accessor follows the same path: it calls the export inside a try block, wraps any runtime
 * exception in UBIRTException, and turns a result other than ERR_OK into UBIRCException carrying
 * the message read through ErrText. String getters hand the native side a StringBuilder of
 * defaultBufferSize and retry once with a larger buffer when needed. Dispose, which the finalizer
 * also calls, releases the native object at most once, using isDisposed as the guard.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Quavilin.UBI
{
    /// <summary>
    ///  adhoc workflow step
    /// </summary>
    public class AdhocWfStep : UBIObject
    {
        /// <summary>
        /// All imports use Cdecl and ANSI marshalling, so managed strings reach native code as
        /// single-byte character pointers. ExactSpelling makes the runtime look up each entry point
        /// under exactly this name. Each call returns the native status as a UBIReturnCode value,
        /// which the wrappers compare against ERR_OK.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_createObject (out IntPtr hObj);

        /// <summary>
        /// Only Dispose calls this import, and its return code is ignored there.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_releaseObject (IntPtr hObj);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_setLogMode (
            IntPtr hObj, int logMode);

        /// <summary>
        /// Unlike the other imports, this one returns the error number as its own return value
        /// instead of writing it through an out parameter.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_ErrNo (IntPtr hObj);

        /// <summary>
        /// This is the out-buffer pattern that every string getter here shares: the caller passes a
        /// StringBuilder with capacity maxLng, and the wrappers treat the effLng written back as
        /// the length the text needs.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_ErrText (IntPtr hObj, [Out] StringBuilder errText,
            int maxLng, out int effLng);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getAcl (
            IntPtr hObj, [Out] StringBuilder acl, int maxLng, out int effLng);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_setAcl (IntPtr hObj, string acl);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getDescription (
            IntPtr hObj, [Out] StringBuilder description,
            int maxLng, out int effLng);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_setDescription (
            IntPtr hObj, string description);

        /// <summary>
        /// The group comes back as a raw native handle through the out parameter, and GetGroup then
        /// wraps it in a Group object.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getGroup (
            IntPtr hObj, out IntPtr group);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_setGroup (IntPtr hObj, IntPtr group);

        /// <summary>
        /// The serial flag is an int written through the out parameter, which IsSerial compares
        /// with 1.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_isSerial (
            IntPtr hObj, out int serial);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getName (
            IntPtr hObj, [Out] StringBuilder name,
            int maxLng, out int effLng);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_setName (
            IntPtr hObj, string name);
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getNodeType (
            IntPtr hObj, out int type);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_setNodeType (IntPtr hObj, int type);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getSchedule (
            IntPtr hObj, [Out] StringBuilder schedule,
            int maxLng, out int effLng);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_setSchedule(
            IntPtr hObj, string schedule);

        /// <summary>
        /// The serial flag is passed as an int, and SetSerial maps true to 1 and false to 0.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode
            UBIAdWfSt_setSerial (IntPtr hObj, int serial);

        /// <summary>
        /// The receiver kind is an int flag written through the out parameter, which ReceiverIsUser
        /// compares with 1.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_receiverIsUser (
            IntPtr hObj, out int isUser);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_getUser (
            IntPtr hObj, out IntPtr user);

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern UBIReturnCode UBIAdWfSt_setUser (
            IntPtr hObj, IntPtr user);

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a step, and it
        /// does so from a native handle it already holds; this class later releases that handle in
        /// Dispose.
        /// </summary>
        internal AdhocWfStep (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// Allows the <see cref="AdhocWfStep"/> to free allocated resources.
        /// </summary>        
        ~AdhocWfStep()
        {
            // A step that is never disposed explicitly still has its native object released when
            // it is collected, and the isDisposed check inside Dispose stops a second release if
            // Dispose already ran.
            Dispose ();
        }

        /// <summary>
        ///  This function sets the serror/error message output mode.
        /// </summary>
        /// <param name="logMode">
        ///  the serror/error message output mode
        ///  </param>
        public void SetLogMode (int logMode)
        {
            // The result starts as ERR_OK, and only the native call changes it.
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // Any exception raised while calling into the library, such as
                // DllNotFoundException or EntryPointNotFoundException, is caught here and rethrown
                // as UBIRTException with the full ToString text, so callers see one exception type
                // for runtime failures.
                res = UBIAdWfSt_setLogMode (hObj, logMode);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            // A non-OK code becomes UBIRCException, which pairs the code with the message the same
            // native object reports for its last error.
            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// 	 This function returns the last error number.
        /// </summary>
        /// <returns>
        ///  the last error number
        /// </returns>
        public UBIReturnCode ErrNo ()
        {
            // This method has no try/catch block, so marshalling or loader exceptions propagate
            // unwrapped, and a failure code is returned to the caller rather than thrown.
            return UBIAdWfSt_ErrNo (hObj);
        }

        /// <summary>
        ///  This function returns the last error message.
        /// </summary>
        /// <returns>
        ///  the last error message
        /// </returns>
        public string ErrText ()
        {
            // The first attempt uses a buffer of defaultBufferSize characters.
            int maxLng = defaultBufferSize;
            StringBuilder errText = new StringBuilder (maxLng);
            int effLng = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_ErrText (hObj, errText, maxLng, out effLng);
                // The method makes a second call only when the native side both reports a failure
                // and asks for more room than it was given. For example, if maxLng is 256 and
                // effLng comes back as 300, a 300-capacity builder is allocated and the call is
                // repeated. If effLng equals maxLng, or the first call succeeds, no retry happens.
                if (effLng > maxLng && res != UBIReturnCode.ERR_OK)
                {
                    maxLng = effLng;
                    errText = new StringBuilder (maxLng);
                    // The retry overwrites both res and effLng, so only the second call's status
                    // decides whether the method throws.
                    res = UBIAdWfSt_ErrText (hObj, errText, maxLng, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, errText.ToString ());

            // The method returns the text the native side wrote into the builder, from whichever
            // call ran last.
            return errText.ToString ();
        }

        /// <summary>
        /// This function returns the ACL as string.
        /// </summary>
        /// <returns>
        /// the acl
        /// </returns>
        public string GetAcl ()
        {
            // This getter uses the same two-attempt buffer pattern as ErrText, applied to the ACL
            // string.
            int maxLng = defaultBufferSize;
            StringBuilder acl = new StringBuilder (maxLng);
            int effLng = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getAcl (hObj, acl, maxLng, out effLng);
                // As in ErrText, the method retries only when the call failed and effLng is larger
                // than the buffer. With a successful first call, the text in the defaultBufferSize
                // buffer is returned as it is.
                if (effLng > maxLng && res != UBIReturnCode.ERR_OK)
                {
                    maxLng = effLng;
                    acl = new StringBuilder (maxLng);
                    res = UBIAdWfSt_getAcl (hObj, acl, maxLng, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }
            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            // The ACL is returned as the raw string the native side produced, and this code does
            // not parse it.
            return acl.ToString ();
        }

        /// <summary>
        /// This function sets the ACL using a string.
        /// </summary>
        /// <param name="acl">
        /// the acl
        /// </param>
        public void SetAcl (string acl)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // A null acl is marshalled as a null pointer, so the native side decides how a
                // null value is handled. A UBIRCException reports a value it refuses.
                res = UBIAdWfSt_setAcl (hObj, acl);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// This function returns the description.
        /// </summary>
        /// <returns>
        /// the description
        /// </returns>
        public string GetDescription ()
        {
            // This getter uses the same two-attempt buffer pattern as ErrText, applied to the
            // description.
            int maxLng = defaultBufferSize;
            StringBuilder description = new StringBuilder (maxLng);
            int effLng = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getDescription (hObj, description, maxLng, out effLng);
                // The method grows the buffer to effLng and calls again only when the first call
                // failed and reported a length above maxLng.
                if (effLng > maxLng && res != UBIReturnCode.ERR_OK)
                {
                    maxLng = effLng;
                    description = new StringBuilder (maxLng);
                    res = UBIAdWfSt_getDescription (hObj, description, maxLng, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            return description.ToString ();
        }

        /// <summary>
        /// This function sets the description.
        /// </summary>
        /// <param name="description">
        /// the description
        /// </param>
        public void SetDescription (string description)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The string is passed through unchanged, and any refusal by the native side
                // surfaces as a UBIRCException.
                res = UBIAdWfSt_setDescription (hObj, description);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }


        /// <summary>
        /// _NOT_USED_IN_ADHOC_WF_STEP.
        /// </summary>
        /// <returns>
        /// the Group.
        /// </returns>
        public Group GetGroup ()
        {
            // The handle starts as IntPtr.Zero and keeps that value unless the native call writes
            // one.
            IntPtr group = IntPtr.Zero;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getGroup (hObj, out group);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
            // Each call builds a new Group wrapper around the returned handle, so two calls give
            // two distinct managed objects.
            return new Group (group);
        }

        /// <summary>
        /// SEt Group for further processing.
        /// </summary>
        /// <param name="group">
        /// group
        /// </param>
        public void SetGroup (Group group)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The method reads group.hObj inside the try block, so passing null raises a
                // NullReferenceException that is rethrown as UBIRTException rather than reaching
                // the native side.
                res = UBIAdWfSt_setGroup (hObj, group.hObj);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }


        /// <summary>
        /// This function returns the whether the workflow is serial or not.
        /// </summary>
        /// <returns>
        /// the serial state
        /// </returns>
        public bool IsSerial ()
        {
            // The flag starts at 0 and keeps that value unless the native call writes one.
            int serial = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_isSerial (hObj, out serial);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            // Only an exact value of 1 counts as serial. For example, a native value of 1 gives
            // true, while 0, 2 or -1 all give false.
            return (serial == 1);
        }

        /// <summary>
        /// This function returns the name.
        /// </summary>
        /// <returns>
        /// the name
        /// </returns>
        public string GetName ()
        {
            // This getter uses the same two-attempt buffer pattern as ErrText, applied to the
            // name.
            int maxLng = defaultBufferSize;
            StringBuilder name = new StringBuilder (maxLng);
            int effLng = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getName (hObj, name, maxLng, out effLng);
                // The method retries with a buffer of effLng characters only when the first call
                // reports both a failure and a larger needed length.
                if (effLng > maxLng && res != UBIReturnCode.ERR_OK)
                {
                    maxLng = effLng;
                    name = new StringBuilder (maxLng);
                    res = UBIAdWfSt_getName (hObj, name, maxLng, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            return name.ToString ();
        }

        /// <summary>
        /// This function sets the name.
        /// </summary>
        /// <param name="name">
        /// the name
        /// </param>
        public void SetName (string name)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The name reaches the native side as an ANSI string, and any error code it
                // returns is raised as UBIRCException with the step's error text.
                res = UBIAdWfSt_setName (hObj, name);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// This function returns the encapsulated node type.
        /// </summary>
        /// <returns>
        ///  The encapsulated node type.
        /// </returns>
        public int GetNodeType()
        {
            // The node type starts at 0 and keeps that value unless the native call writes one.
            int nodeType = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getNodeType(hObj, out nodeType);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException(res, ErrText());

            // The node type is returned as the raw native int, and no enum or range check is
            // applied here.
            return nodeType;
        }

        /// <summary>
        /// This function sets the node type.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        public void SetNodeType(int type)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The value is forwarded unchecked, so only the native result code reports a type
                // it rejects.
                res = UBIAdWfSt_setNodeType(hObj, type);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException(res, ErrText());
        }

        /// <summary>
        /// This function returns the schedule of waiting for the time where the
        /// step is normally processed.
        /// </summary>
        /// <returns>
        /// The schedule.
        /// </returns>
        public string GetSchedule ()
        {
            // This getter uses the same two-attempt buffer pattern as ErrText, applied to the
            // schedule.
            int maxLng = defaultBufferSize;
            StringBuilder schedule = new StringBuilder (maxLng);
            int effLng = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getSchedule (hObj, schedule, maxLng, out effLng);
                // A second call with a buffer of effLng characters happens only when the first
                // call failed and asked for more than maxLng.
                if (effLng > maxLng && res != UBIReturnCode.ERR_OK)
                {
                    maxLng = effLng;
                    schedule = new StringBuilder (maxLng);
                    res = UBIAdWfSt_getSchedule (hObj, schedule, maxLng, out effLng);
                }
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            // The schedule comes back as the native string, and its format is neither parsed nor
            // checked here.
            return schedule.ToString ();
        }

        /// <summary>
        /// This function sets the schedule that determines waiting for the time
        /// where the step is normally processed.
        /// </summary>
        /// <param name="schedule">
        ///  The schedule.
        /// </param>
        public void SetSchedule (string schedule)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The schedule string is passed through unchanged, and the native side alone
                // decides whether it is valid.
                res = UBIAdWfSt_setSchedule (hObj, schedule);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// This function sets whether the worfklow is serial or not.
        /// </summary>
        /// <param name="serial">
        ///  The serial status.
        /// </param>
        public void SetSerial (bool serial)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // True is sent as 1 and false as 0, which matches the == 1 test in IsSerial, so a
                // value written here reads back the same.
                res = UBIAdWfSt_setSerial (hObj, serial ? 1 : 0);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// This function returns the whether the receiver is a user or not.
        /// </summary>
        /// <returns>
        ///  whether the receiver is a user or not.
        /// </returns>
        public bool ReceiverIsUser ()
        {
            // The flag starts at 0 and keeps that value unless the native call writes one.
            int isUser = 0;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_receiverIsUser (hObj, out isUser);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            // As in IsSerial, only a native value of exactly 1 yields true, and every other value
            // yields false.
            return (isUser == 1);
        }

        /// <summary>
        /// This function returns the receiver.
        /// </summary>
        /// <returns>
        ///  the receiver.
        /// </returns>
        public User GetUser ()
        {
            // The handle starts as IntPtr.Zero and keeps that value unless the native call writes
            // one.
            IntPtr receiver = IntPtr.Zero;
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                res = UBIAdWfSt_getUser (hObj, out receiver);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());

            // Each call wraps the returned native handle in a new User object, so repeated calls
            // give separate wrappers around the handles returned.
            return new User (receiver);
        }

        /// <summary>
        /// This function sets the receiver.
        /// </summary>
        /// <param name="user">
        ///  the receiver.
        /// </param>
        public void SetUser (User user)
        {
            UBIReturnCode res = UBIReturnCode.ERR_OK;
            try
            {
                // The method reads user.hObj inside the try block, so a null user causes a
                // NullReferenceException that is rethrown as UBIRTException.
                res = UBIAdWfSt_setUser (hObj, user.hObj);
            }
            catch (Exception e)
            {
                throw new UBIRTException (e.ToString ());
            }

            if (res != UBIReturnCode.ERR_OK)
                throw new UBIRCException (res, ErrText ());
        }

        /// <summary>
        /// method for disposing handle of the unmanaged object
        /// </summary>
        public override void Dispose ()
        {
            // The isDisposed flag makes Dispose idempotent, so an explicit call followed by the
            // finalizer releases the native object only once.
            if (!isDisposed)
            {
                try
                {
                    // The release result is discarded and any exception is swallowed, so Dispose
                    // never throws. This matters because the finalizer calls it.
                    UBIAdWfSt_releaseObject (hObj);
                }
                catch
                {
                }
                // The flag is set even when the release call threw, so the method never attempts a
                // second release.
                isDisposed = true;
            }
        }
    }
}
