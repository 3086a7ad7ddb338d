/*
 * Wraps one native field handle, hObj, inherited from UBIObject, and exposes the field's
 * description through functions exported by saubi32.dll. Every public call follows one pattern:
 * run the native function, and turn any managed exception thrown during the call into a
 * UBIRTException. A return code other than ERR_OK becomes a UBIRCException that carries the
 * handle's own error text from ErrText. Integer flags come back as ints and map to true only when
 * they equal 1. String getters fill a StringBuilder of defaultBufferSize and call again with a
 * larger buffer when the library reports a longer length. Dispose releases the handle once, and
 * the finalizer calls it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Quavilin.UBI {
    using nint = System.IntPtr;

    /// <summary>
    /// Relies on UBIObject for the native handle hObj, the isDisposed flag and the
    /// defaultBufferSize capacity that every string getter starts with; Dispose overrides the base
    /// version.
    /// </summary>
    public class DDCField : UBIObject {

        /// <summary>
        /// All imports share these settings: ExactSpelling binds the entry point name exactly as
        /// written, CharSet.Ansi marshals every StringBuilder as single-byte text, and Cdecl must
        /// match how saubi32.dll exports the functions or the call unbalances the stack.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_releaseObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_releaseObject(nint hObj);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_setLogMode", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_setLogMode(nint hObj, int logMode);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_ErrNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_ErrNo(nint hObj);

        /// <summary>
        /// String imports take the buffer and its capacity in maxLng, and report in effLng the
        /// length the library needs; the managed getters use that length to decide on a second
        /// call.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_ErrText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_ErrText(nint hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getHasLookupTable", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getHasLookupTable(nint hObj, out int hasLookupTable);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getIsMandatory", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getIsMandatory(nint hObj, out int isMandatory);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getIsIndex", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getIsIndex(nint hObj, out int isIndex);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getIsMultiValue", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getIsMultiValue(nint hObj, out int isMultiValue);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getIsUnique", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getIsUnique(nint hObj, out int isUnique);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getLength", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getLength(nint hObj, out int fldLength);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getLookupTableDef", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getLookupTableDef(nint hObj, [Out] StringBuilder ltDef, int maxLng, out int effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getLookupTableField", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getLookupTableField(nint hObj, [Out] StringBuilder ltField, int maxLng, out int effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getLookupTableIsDirect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getLookupTableIsDirect(nint hObj, out int isDirect);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getLookupTableMask", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getLookupTableMask(nint hObj, [Out] StringBuilder ltMask, int maxLng, out int effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getMultiValueSeparators", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getMultiValueSeparators(nint hObj, [Out] StringBuilder mvSeps, int maxLng, out int effLng);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getName", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getName(nint hObj, [Out] StringBuilder name, int maxLng, out int effLng);

        /// <summary>
        /// The tooltip flag travels as an int in both directions rather than as a marshaled bool.
        /// </summary>
        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getTooltip", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getTooltip(nint hObj, out int showTip);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_setTooltip", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_setTooltip(nint hObj, int showTip);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getType", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getType(nint hObj, out int fldType);

        [DllImport("saubi32.dll", EntryPoint = "UBIDDCFl_getTypeText", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDDCFl_getTypeText(nint hObj, [Out] StringBuilder typeText, int maxLng, out int effLng);

        /// <summary>
        /// Only code in this assembly can wrap a handle. The object then owns it and releases it in
        /// Dispose, so the same handle must not be wrapped by two instances.
        /// </summary>
        internal DDCField(nint handle) : base(handle) { }

        /// Finalizer. Releases unmanaged objects.
        ~DDCField() {
            // Runs Dispose if the owner never did, so the native object is still released when the
            // wrapper is collected; the isDisposed guard keeps it from releasing a second time
            // after an explicit Dispose.
            Dispose();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.setLogMode"/> 
        public void SetLogMode(int logMode) {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The log mode is passed through unchanged; no range is checked on the managed
                // side.
                rc = UBIDDCFl_setLogMode(hObj, logMode);
            } catch (Exception e) {
                // Failures of the call itself, such as a missing DLL or entry point, surface as
                // UBIRTException holding the original exception's full text rather than as an
                // inner exception.
                throw new UBIRTException(e.ToString());
            }
            // A non-OK return code becomes UBIRCException with the code and the message read
            // through ErrText from the same handle, so the caller sees the library's own wording.
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        public UBIReturnCode ErrNo() {
            // Returns the library's current error code as is, without the exception wrapping or
            // ERR_OK check that the other members apply.
            return UBIDDCFl_ErrNo(hObj);
        }

        public string ErrText() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            // The builder's capacity, not its contents, sets how large a buffer the marshaler
            // hands to the native side, which is why it must match maxLng.
            StringBuilder errText = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_ErrText(hObj, errText, maxLng, out effLng);
                // A second call happens only when the library both reports a needed length above
                // the buffer's capacity and returns a non-OK code. For example, with a capacity of
                // 256 and an effLng of 300, a 300-character buffer is built and the call repeated,
                // and the result of that call alone decides success.
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    // A fresh builder is created so its capacity equals the new maxLng announced
                    // to the library.
                    errText = new StringBuilder(maxLng);
                    rc = UBIDDCFl_ErrText(hObj, errText, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            // If the retry also fails, the code raised is the one from the second call.
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, rc.ToString());
            // ToString ends at the first null the library wrote, so the text comes back without
            // buffer padding.
            return errText.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getHasLookupTable"/>
        public bool GetHasLookupTable() {
            int hasLookupTable = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getHasLookupTable(hObj, out hasLookupTable);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            // Only the value 1 counts as true; 0 and any other number the library returns give
            // false.
            return hasLookupTable == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getIsMandatory"/>
        public bool GetIsMandatory() {
            int isMandatory = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getIsMandatory(hObj, out isMandatory);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            // As with every flag getter, a failed call throws before the value is mapped. A false
            // result therefore always means the library answered with something other than 1,
            // never that the call failed.
            return isMandatory == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getIsIndex"/>
        public bool GetIsIndex() {
            int isIndex = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getIsIndex(hObj, out isIndex);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return isIndex == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getIsMultiValue"/>
        public bool GetIsMultiValue() {
            int isMultiValue = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getIsMultiValue(hObj, out isMultiValue);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            // The native call sits inside the try so that loading or marshaling failures are
            // wrapped. The return code is checked outside it, so a UBIRCException is never
            // rewrapped as a UBIRTException.
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return isMultiValue == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getIsUnique"/>
        public bool GetIsUnique() {
            int isUnique = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getIsUnique(hObj, out isUnique);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return isUnique == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getLength"/>
        public int GetLength() {
            int fldLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getLength(hObj, out fldLength);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            // The length is returned exactly as the library reports it, with no check on sign or
            // size.
            return fldLength;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getLookupTableDef"/>
        public string GetLookupTableDef() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder ltDef = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_getLookupTableDef(hObj, ltDef, maxLng, out effLng);
                // Same resize rule as ErrText: a longer definition is fetched again only when the
                // first call also failed.
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    ltDef = new StringBuilder(maxLng);
                    // The retry passes maxLng as both the builder capacity and the announced
                    // length, so the library sees exactly the size it asked for.
                    rc = UBIDDCFl_getLookupTableDef(hObj, ltDef, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return ltDef.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getLookupTableField"/>
        public string GetLookupTableField() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder ltField = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_getLookupTableField(hObj, ltField, maxLng, out effLng);
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    ltField = new StringBuilder(maxLng);
                    rc = UBIDDCFl_getLookupTableField(hObj, ltField, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return ltField.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getLookupTableIsDirect"/>
        public bool GetLookupTableIsDirect() {
            int isDirect = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // Read independently of GetHasLookupTable; nothing here checks whether the field
                // has a lookup table before asking.
                rc = UBIDDCFl_getLookupTableIsDirect(hObj, out isDirect);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return isDirect == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getLookupTableMask"/>
        public string GetLookupTableMask() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder ltMask = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_getLookupTableMask(hObj, ltMask, maxLng, out effLng);
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    ltMask = new StringBuilder(maxLng);
                    // At most two native calls are made. If the second one still reports a larger
                    // length, the mask is whatever that call left in the buffer.
                    rc = UBIDDCFl_getLookupTableMask(hObj, ltMask, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return ltMask.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getMultiValueSeparators"/>
        public string GetMultiValueSeparators() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder mvSeps = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_getMultiValueSeparators(hObj, mvSeps, maxLng, out effLng);
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    mvSeps = new StringBuilder(maxLng);
                    rc = UBIDDCFl_getMultiValueSeparators(hObj, mvSeps, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return mvSeps.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getName"/>
        public string GetName() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder name = new StringBuilder(maxLng);

            try {
                // The name arrives through the same buffer handling. No getter caches its result,
                // so each call asks the library again.
                rc = UBIDDCFl_getName(hObj, name, maxLng, out effLng);
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    name = new StringBuilder(maxLng);
                    rc = UBIDDCFl_getName(hObj, name, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return name.ToString();
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getTooltip"/>
        public bool GetTooltip() {
            int showTip = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDDCFl_getTooltip(hObj, out showTip);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return showTip == 1;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.setTooltip"/>
        public void SetTooltip(int showTip) {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // showTip goes to the library unchanged, with no mapping to 0 or 1, whereas
                // GetTooltip turns the stored value into true only when it is 1.
                rc = UBIDDCFl_setTooltip(hObj, showTip);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getType"/>
        public int GetFieldType() {
            int fldType = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The type arrives as a bare number that is returned unmapped; GetTypeText reads a
                // separate text value through the string-buffer pattern.
                rc = UBIDDCFl_getType(hObj, out fldType);
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return fldType;
        }

        /// <see cref="Com.Quavilin.UBI.UBIDDCFldIf.getTypeText"/>
        public string GetTypeText() {
            int maxLng = defaultBufferSize;
            int effLng = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            StringBuilder typeText = new StringBuilder(maxLng);

            try {
                rc = UBIDDCFl_getTypeText(hObj, typeText, maxLng, out effLng);
                if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) {
                    maxLng = effLng;
                    typeText = new StringBuilder(maxLng);
                    rc = UBIDDCFl_getTypeText(hObj, typeText, maxLng, out effLng);
                }
            } catch (Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
            return typeText.ToString();
        }

        /// <summary>
        /// Releases the unmanaged objects.
        /// </summary>
        public override void Dispose() {
            // Guards the release so it runs at most once, whether reached from an explicit call or
            // from the finalizer.
            if (!isDisposed) {
                // release operating system resources (unmanaged objects)
                try { UBIDDCFl_releaseObject(hObj); } catch { /* ignore exceptions at this point */ }

                // isDisposed is set even when the release threw or returned an error code, which
                // is ignored, so a second release is never tried. Exceptions are swallowed because
                // this also runs on the finalizer thread, where an escaping exception would end
                // the process.
                isDisposed = true;
            }
        }
    }
}
