/*
 * Wraps a native ad-hoc workflow process handle. Callers can add, fetch and remove steps, read and
 * set the name, subject, version and private flag, and load or save the process through a file
 * name. Each method passes the inherited handle hObj to one native export, converts managed
 * exceptions into UBIRTException and converts non-OK codes into UBIRCException carrying ErrText's
 * message. Steps cross the boundary as handles: AddStep hands over the handle held by an
 * AdhocWfStep, while GetStep and GetSteps wrap the returned handles in new wrapper objects.
 * Booleans travel as 1 or 0, and Dispose or the finalizer releases the process handle once.
 */
namespace Com.Quavilin.UBI
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Instances come only from an existing native handle through the internal constructor. Every
    /// object therefore wraps a process that other wrapper code already obtained.
    /// </summary>
    public class AdhocWfProcess : UBIObject
    {
        /* UBIAdWfPr_createObject */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_createObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_createObject(out IntPtr hObj);

        /* UBIAdWfPr_releaseObject */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_releaseObject(IntPtr hObj);

        /* UBIAdWfPr_setLogMode */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_setLogMode(IntPtr hObj, int logMode);

        /* UBIAdWfPr_ErrNo */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_ErrNo(IntPtr hObj);

        /* UBIAdWfPr_ErrText */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_ErrText(IntPtr hObj, [Out] System.Text.StringBuilder errText, int maxLng, out int effLng);

        /* UBIAdWfPr_addStep */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_addStep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_addStep(IntPtr hObj, IntPtr step);

        /* UBIAdWfPr_load */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_load", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_load(IntPtr hObj, string filename, int global);

        /* UBIAdWfPr_getName */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getName(IntPtr hObj, [Out] System.Text.StringBuilder name, int maxLng, out int effLng);

        /* UBIAdWfPr_setName */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_setName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_setName(IntPtr hObj, string name);

        /* UBIAdWfPr_getNumberOfSteps */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getNumberOfSteps", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getNumberOfSteps(IntPtr hObj, out int count);

        /* UBIAdWfPr_getPrivate */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getPrivate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getPrivate(IntPtr hObj, out int priv);

        /* UBIAdWfPr_setPrivate */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_setPrivate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_setPrivate(IntPtr hObj, int priv);

        /* UBIAdWfPr_removeStep */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_removeStep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_removeStep(IntPtr hObj, int index);

        /* UBIAdWfPr_save */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_save", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_save(IntPtr hObj, string filename);

        /* UBIAdWfPr_getStep */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getStep", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getStep(IntPtr hObj, int index, out IntPtr step);

        /* UBIAdWfPr_getSteps */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getSteps", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getSteps(IntPtr hObj, out IntPtr steps);

        /* UBIAdWfPr_getSubject */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getSubject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getSubject(IntPtr hObj, [Out] System.Text.StringBuilder subject, int maxLng, out int effLng);

        /* UBIAdWfPr_setSubject */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_setSubject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_setSubject(IntPtr hObj, string subject);

        /* UBIAdWfPr_getVersion */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_getVersion", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_getVersion(IntPtr hObj, out int version);

        /* UBIAdWfPr_setVersion */
        [DllImport("saubi32.dll", EntryPoint = "UBIAdWfPr_setVersion", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIAdWfPr_setVersion(IntPtr hObj, int version);

        /// <summary>
        /// Takes ownership of the handle, because Dispose passes it to UBIAdWfPr_releaseObject. One
        /// handle should be wrapped by only one instance.
        /// </summary>
        internal AdhocWfProcess(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Runs on the finalizer thread when Dispose was never called. The isDisposed flag stops a
        /// second release.
        /// </summary>
        ~AdhocWfProcess()
        {
            Dispose();
        }

        /// <summary>
        /// The log mode is forwarded unchanged. Failure is reported as UBIRCException with the
        /// process's error text.
        /// </summary>
        public void SetLogMode(int logMode)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_setLogMode(hObj, logMode);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Calls the native export directly without the try/catch wrapper. A load or marshalling
        /// failure therefore escapes as the original .NET exception.
        /// </summary>
        public UBIReturnCode ErrNo()
        {
            return UBIAdWfPr_ErrNo(hObj);
        }

        /// <summary>
        /// Supplies the message for every UBIRCException raised by this class.
        /// </summary>
        public string ErrText()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_ErrText(hObj, buffer, bufSize, out size);
                // A retry happens only when the reported length exceeds the buffer and the first
                // call also returned an error. The retry uses a buffer of exactly the reported
                // length. For example, a starting size of 256 and a reported 400 lead to one more
                // call with room for 400 characters.
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIAdWfPr_ErrText(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, rc.ToString());

            return buffer.ToString();
        }

        /// <summary>
        /// Only the step's native handle is passed, not the managed object. The step wrapper keeps
        /// its own handle, so disposing it later still releases that handle.
        /// </summary>
        public void AddStep(AdhocWfStep step)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // step.hObj is read inside the try block. A null step therefore causes a
                // NullReferenceException that is rethrown as UBIRTException rather than escaping
                // directly.
                rc = UBIAdWfPr_addStep (hObj, step.hObj);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// The flag is sent to the native side as 1 for true and 0 for false. What it selects is
        /// decided by the library.
        /// </summary>
        public void Load(string filename, bool global)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_load (hObj, filename, (global == true) ? 1 : 0);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Behaves the same as Load(filename, false), because it always passes 0 for the global
        /// flag.
        /// </summary>
        public void Load(string filename)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_load (hObj, filename, 0);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Uses the same two-try buffer sizing as ErrText.
        /// </summary>
        public string GetName()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getName(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIAdWfPr_getName(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// The name is marshalled as ANSI text and passed on unchanged.
        /// </summary>
        public void SetName(string name)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_setName (hObj, name);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// The count comes from the native process, so it reflects steps added or removed through
        /// AddStep, RemoveStep or Load. It is the bound for the index passed to GetStep and
        /// RemoveStep.
        /// </summary>
        public int GetNumberOfSteps()
        {
            int count = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getNumberOfSteps(hObj, out count);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return count;
        }

        /// <summary>
        /// The native flag is read as an int and converted to bool below.
        /// </summary>
        public bool GetPrivate()
        {
            int priv = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getPrivate(hObj, out priv);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Only the exact value 1 counts as private. Any other value, for example 0 or 2,
            // yields false.
            return priv == 1;
        }

        /// <summary>
        /// Encodes the flag the way GetPrivate decodes it, with true sent as 1 and false sent as 0,
        /// so the pair round-trips.
        /// </summary>
        public void SetPrivate(bool priv)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_setPrivate(hObj, (priv == true) ? 1 : 0);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// The index is passed straight to the native side without a range check. An out-of-range
        /// value is reported only through the return code and therefore as UBIRCException.
        /// </summary>
        public void RemoveStep(int index)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_removeStep (hObj, index);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Writes through the native library to the given file name. Load with the same name reads
        /// it back.
        /// </summary>
        public void Save(string filename)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_save(hObj, filename);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Nothing checks the index here. A bad index surfaces only as a non-OK code from the
        /// native call.
        /// </summary>
        public AdhocWfStep GetStep(int index)
        {
            IntPtr step = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getStep(hObj, index, out step);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // A new wrapper is created on every call. Calling GetStep twice with the same index
            // gives two AdhocWfStep objects, each holding the handle returned by its own native
            // call.
            return new AdhocWfStep(step);
        }

        /// <summary>
        /// The native side returns one handle for the whole set of steps, not an array.
        /// Collection&lt;AdhocWfStep&gt; is built from that single handle.
        /// </summary>
        public Collection<AdhocWfStep> GetSteps()
        {
            IntPtr steps = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getSteps(hObj, out steps);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Like GetStep, every call creates a fresh Collection wrapper around the returned
            // handle.
            return new Collection<AdhocWfStep>(steps);
        }

        /// <summary>
        /// Uses the same two-try buffer sizing as the other string getters.
        /// </summary>
        public string GetSubject()
        {
            int bufSize = defaultBufferSize;
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(bufSize);
            int size = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getSubject(hObj, buffer, bufSize, out size);
                if (size > bufSize && rc != UBIReturnCode.ERR_OK)
                {
                    bufSize = size;
                    buffer = new System.Text.StringBuilder(bufSize);
                    rc = UBIAdWfPr_getSubject(hObj, buffer, bufSize, out size);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            return buffer.ToString();
        }

        /// <summary>
        /// The subject text is forwarded unchanged. A rejected value shows up only as a non-OK
        /// code.
        /// </summary>
        public void SetSubject(string subject)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_setSubject (hObj, subject);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// The version comes back through an out parameter. On failure the method throws instead of
        /// returning the initial 0.
        /// </summary>
        public int GetVersion()
        {
            int version = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_getVersion(hObj, out version);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return version;
        }

        /// <summary>
        /// The version integer is passed through without any range check on the managed side.
        /// </summary>
        public void SetVersion(int version)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIAdWfPr_setVersion (hObj, version);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Overrides the base disposal so that the process's own native release export is called.
        /// </summary>
        public override void Dispose()
        {
            if (!isDisposed)
            {
                try
                {
                    // The release result is ignored and exceptions are swallowed, so Dispose
                    // cannot throw from the finalizer.
                    UBIAdWfPr_releaseObject(hObj);
                }
                catch
                {
                }
                // Set even when the release call failed, so no later Dispose or finalizer run
                // tries the release again.
                isDisposed = true;
            }
        }
    }
}
