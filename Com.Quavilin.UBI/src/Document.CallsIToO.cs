/*
 * Wraps document operations as thin calls to UBIDoc_ entry points, each acting on the handle hObj
 * that this object holds. Every method follows one pattern. It makes the call inside a try and
 * turns any exception raised there into a UBIRTException carrying that exception's text. After the
 * try, it turns any return code other than ERR_OK into a UBIRCException paired with ErrText().
 * Shorter overloads only fill the omitted arguments with fixed values, mostly 0, so each family
 * shares one native call. String getters size a StringBuilder and retry once with a larger one
 * when the first call fails and reports a bigger required length.
 */
using System;
using System.Text;

namespace Com.Quavilin.UBI
{
    public partial class Document : UBIObject
    {

        /// <summary>
        /// Forwards refUID together with a fixed third argument of 0. No overload lets callers
        /// choose that value, so any change to it affects every caller.
        /// </summary>
        public void InsertColdPage(String refUID)
        {
            // Starting at ERR_OK means the check below throws only when the call itself returned
            // something else.
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The handle hObj is passed as is, so every operation in this class acts on
                // whatever document state that handle currently holds.
                retCode = UBIDoc_InsertColdPage(hObj, refUID, 0);
            }
            catch (Exception ubirte)
            {
                // Any exception from the call is wrapped here, not only native failures.
                // ToString() keeps the original type, message and stack trace in the new
                // exception's text.
                throw new UBIRTException(ubirte.ToString());
            }
            // A failing return code is reported apart from a thrown exception. ErrText() is read
            // only on this path, immediately after the failing call, and the catch above never
            // reaches it.
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Inserts the document behind hSrcObj into this one at position before. The source travels
        /// only as its hObj handle, so its wrapper object is not passed to the native side.
        /// </summary>
        public void InsertDocument(Document hSrcObj, int before)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // A null hSrcObj fails on reading hSrcObj.hObj with a NullReferenceException.
                // Because this happens inside the try, the caller receives a UBIRTException rather
                // than an ArgumentNullException.
                retCode = UBIDoc_InsertDocument(hObj, hSrcObj.hObj, before);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Same as InsertDocument(hSrcObj, 0). The position is fixed at 0 and the null-source
        /// behaviour is identical.
        /// </summary>
        public void InsertDocument(Document hSrcObj)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertDocument(hObj, hSrcObj.hObj, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Each bool is turned into 1 or 0, so the native side only ever sees those two values for
        /// the flags. They go in the fixed order BGImages, decodeZIPs, originalFormat after the
        /// position.
        /// </summary>
        public void InsertFile(String fileName, int before, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // Swapping the order of the three ternaries would silently exchange flag meanings,
                // because all three are plain ints to the call.
                retCode = UBIDoc_InsertFile(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Equivalent to the five-argument overload with before set to 0. The three flags are
        /// passed through exactly as given.
        /// </summary>
        public void InsertFile(String fileName, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// originalFormat is fixed at 0, which is the same as passing false to the five-argument
        /// overload.
        /// </summary>
        public void InsertFile(String fileName, int before, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Both before and originalFormat are 0. Only BGImages and decodeZIPs reach the native call
        /// as chosen.
        /// </summary>
        public void InsertFile(String fileName, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// decodeZIPs and originalFormat are both 0. Overload resolution picks this method for
        /// (string, int, bool) and the one below for (string, bool).
        /// </summary>
        public void InsertFile(String fileName, int before, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, before, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Position 0 and only BGImages chosen. InsertFile("a", true) sends (hObj, "a", 0, 1, 0,
        /// 0).
        /// </summary>
        public void InsertFile(String fileName, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, 0, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Only the position is chosen and all three flags are 0. An int second argument selects
        /// this overload over the bool one above.
        /// </summary>
        public void InsertFile(String fileName, int before)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, before, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Every optional argument is 0: InsertFile("a") sends (hObj, "a", 0, 0, 0, 0), the same as
        /// the full overload with before 0 and all flags false.
        /// </summary>
        public void InsertFile(String fileName)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertFile(hObj, fileName, 0, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Same argument layout, flag encoding and defaulting as InsertFile, but routed to
        /// UBIDoc_InsertImage. Changes to one family do not carry over to the other.
        /// </summary>
        public void InsertImage(String fileName, int before, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // Flags go as 1 or 0 in the order BGImages, decodeZIPs, originalFormat.
                retCode = UBIDoc_InsertImage(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Five-argument InsertImage with before fixed at 0.
        /// </summary>
        public void InsertImage(String fileName, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// originalFormat fixed at 0, with the position and the first two flags chosen by the
        /// caller.
        /// </summary>
        public void InsertImage(String fileName, int before, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// before and originalFormat are both 0.
        /// </summary>
        public void InsertImage(String fileName, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// decodeZIPs and originalFormat are 0. A (string, int, bool) call lands here, not on the
        /// (string, bool, bool) overload.
        /// </summary>
        public void InsertImage(String fileName, int before, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, before, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// InsertImage("a", true) sends (hObj, "a", 0, 1, 0, 0).
        /// </summary>
        public void InsertImage(String fileName, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, 0, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Only the position is chosen and every flag is 0.
        /// </summary>
        public void InsertImage(String fileName, int before)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, before, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// All optional arguments are 0, matching InsertFile(fileName) but on the image entry
        /// point.
        /// </summary>
        public void InsertImage(String fileName)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImage(hObj, fileName, 0, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Same argument layout and defaulting as InsertFile and InsertImage, routed to
        /// UBIDoc_InsertImageRef. The three families differ only in which native call they reach.
        /// </summary>
        public void InsertImageRef(String fileName, int before, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // Flags are 1 or 0 in the order BGImages, decodeZIPs, originalFormat.
                retCode = UBIDoc_InsertImageRef(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Five-argument InsertImageRef with before fixed at 0.
        /// </summary>
        public void InsertImageRef(String fileName, bool BGImages, bool decodeZIPs, bool originalFormat)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, originalFormat ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// originalFormat fixed at 0.
        /// </summary>
        public void InsertImageRef(String fileName, int before, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, before, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// before and originalFormat are both 0.
        /// </summary>
        public void InsertImageRef(String fileName, bool BGImages, bool decodeZIPs)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, 0, BGImages ? 1 : 0, decodeZIPs ? 1 : 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// decodeZIPs and originalFormat are 0.
        /// </summary>
        public void InsertImageRef(String fileName, int before, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, before, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// InsertImageRef("a", true) sends (hObj, "a", 0, 1, 0, 0).
        /// </summary>
        public void InsertImageRef(String fileName, bool BGImages)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, 0, BGImages ? 1 : 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Only the position is chosen and every flag is 0.
        /// </summary>
        public void InsertImageRef(String fileName, int before)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, before, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// All optional arguments are 0.
        /// </summary>
        public void InsertImageRef(String fileName)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertImageRef(hObj, fileName, 0, 0, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// strmSizeMB is forwarded unchanged with no range check on this side, so zero or negative
        /// values reach the native call as given.
        /// </summary>
        public void InsertStream(String fileName, int before, int strmSizeMB)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertStream(hObj, fileName, before, strmSizeMB);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Same as the three-argument overload with strmSizeMB 0.
        /// </summary>
        public void InsertStream(String fileName, int before)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertStream(hObj, fileName, before, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Both before and strmSizeMB are 0: InsertStream("a") sends (hObj, "a", 0, 0).
        /// </summary>
        public void InsertStream(String fileName)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_InsertStream(hObj, fileName, 0, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Reads the flag through an out Int32 and maps it to bool by comparing with 1. Any other
        /// value, including other nonzero values, yields false.
        /// </summary>
        public bool IsEncrypted()
        {
            Int32 value = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The out value is used only after the return code has been checked. A failure
                // therefore throws instead of returning a partly set flag.
                retCode = UBIDoc_IsEncrypted(hObj, out value);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());

            // Exactly 1 means true. For example, 2 from the native side returns false here.
            return value == 1;
        }

        /// <summary>
        /// Same out-parameter pattern as IsEncrypted. Only a native value of exactly 1 reports an
        /// active hold.
        /// </summary>
        public bool GetLitigationHold()
        {
            Int32 value = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_getLitigationHold(hObj, out value);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());

            // Any value other than 1 reads as false, so the result cannot distinguish 0 from other
            // values.
            return value == 1;
        }

        /// <summary>
        /// hold is sent as 1 or 0, matching the 1 that GetLitigationHold tests for.
        /// </summary>
        public void SetLitigationHold(bool hold)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_setLitigationHold(hObj, hold ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Loads the document identified by uid into the state behind hObj. Failures surface as
        /// UBIRCException with ErrText().
        /// </summary>
        public void Load(String uid)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Load(hObj, uid);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Calls UBIDoc_Load with an empty uid rather than null. The outcome is whatever the native
        /// call does with that input.
        /// </summary>
        public void Load()
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Load(hObj, "");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Link counterpart of Load(uid), with the same error handling.
        /// </summary>
        public void LoadLink(String uid)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_LoadLink(hObj, uid);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Passes an empty uid rather than null, like Load().
        /// </summary>
        public void LoadLink()
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_LoadLink(hObj, "");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Takes no arguments beyond the handle. Success or failure is reported only through the
        /// return code.
        /// </summary>
        public void Lock()
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Lock(hObj);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// user, pwd, type and mandant pass through unchanged. The shorter overloads fill in type
        /// 1, mandant "System" and an empty pwd when those are omitted.
        /// </summary>
        public void Login(String user, String pwd, int type, String mandant)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, pwd, type, mandant);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// type fixed at 1.
        /// </summary>
        public void Login(String user, String pwd, String mandant)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, pwd, 1, mandant);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// mandant fixed at "System".
        /// </summary>
        public void Login(String user, String pwd, int type)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, pwd, type, "System");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Sends an empty password and mandant "System" with the caller's type. (string, int)
        /// selects this overload and (string, string) selects the one below.
        /// </summary>
        public void Login(String user, int type)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, "", type, "System");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// type 1 and mandant "System".
        /// </summary>
        public void Login(String user, String pwd)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, pwd, 1, "System");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Login("u") sends (hObj, "u", "", 1, "System"), the most defaulted form of the call.
        /// </summary>
        public void Login(String user)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Login(hObj, user, "", 1, "System");
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Takes only the handle, so it ends whatever session is tied to hObj, not one chosen by
        /// argument.
        /// </summary>
        public void Logout()
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Logout(hObj);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// basket and user pass through unchanged. autoMode is sent as 1 or 0.
        /// </summary>
        public void Move(int basket, String user, bool autoMode)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Move(hObj, basket, user, autoMode ? 1 : 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// autoMode fixed at 0, which is the same as passing false.
        /// </summary>
        public void Move(int basket, String user)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_Move(hObj, basket, user, 0);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }


        /// <summary>
        /// All three strings reach the native call unchanged, in the order tableName, folderId,
        /// destFolder.
        /// </summary>
        public void MoveToFolder(String tableName, String folderId, String destFolder)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_moveToFolder(hObj, tableName, folderId, destFolder);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Returns the name with up to two native calls. The first uses a default-sized buffer, and
        /// the second runs only when that call failed and reported needing more room.
        /// </summary>
        public String GetName()
        {
            // The same bufLen is used as the StringBuilder capacity and as the length reported to
            // the native call, so the two always agree.
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // requestedLen comes back from the native call and drives the retry decision
                // below.
                retCode = UBIDoc_getName(hObj, value, bufLen, out requestedLen);

                // Both conditions must hold. A success, or a failure with requestedLen no larger
                // than bufLen, goes straight to the return-code check. Example: bufLen 256 and
                // requestedLen 900 with a non-OK code lead to a second call with a 900-character
                // buffer.
                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    // A fresh StringBuilder replaces the first one, so nothing written on the
                    // first attempt carries over.
                    value = new StringBuilder(bufLen);
                    // There is only one retry. If this call still fails, its code and ErrText()
                    // are what get thrown below.
                    retCode = UBIDoc_getName(hObj, value, bufLen, out requestedLen);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            // Checks the last call's code, which is the retry's code when a retry happened.
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// name passes through unchanged. GetName reads it back with the buffer-sizing logic above.
        /// </summary>
        public void SetName(String name)
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_setName(hObj, name);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Calls UBIDoc_New on the existing hObj. No new wrapper object is created, so this
        /// instance keeps using the same handle afterwards.
        /// </summary>
        public void reset()
        {
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_New(hObj);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());
        }

        /// <summary>
        /// Returns the native count unchanged. Although value starts at 0, a failed call never
        /// returns that 0, because a non-OK code throws first.
        /// </summary>
        public int GetNumElems()
        {
            Int32 value = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_getNumElems(hObj, out value);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());

            return value;
        }

        /// <summary>
        /// Same pattern as GetNumElems. The count is returned only after the return code has been
        /// checked.
        /// </summary>
        public int GetNumPages()
        {
            Int32 value = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_getNumPages(hObj, out value);
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (retCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(retCode, ErrText());

            return value;
        }

        /// <summary>
        /// Reads from the region given by x, y, wx and wy, using the same grow-and-retry buffer
        /// sizing as GetName. This is the only overload where every option is chosen by the caller.
        /// </summary>
        public String OCR(
            int x,
            int y,
            int wx,
            int wy,
            int type,
            int rotate,
            int filter,
            int gapFill,
            bool markWords,
            bool search,
            int bcTyp
        )
        {
            // The result buffer starts at defaultBufferSize characters, which is also the length
            // the call is told.
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // markWords and search become 1 or 0. bcTyp goes last, after the buffer arguments,
                // not next to type, so any reordering must keep it there.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, bcTyp);

                // The retry repeats the call with identical region and option arguments. Only the
                // buffer and its length change.
                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, bcTyp);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            // Only the final call's code is checked, whether or not a retry happened.
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// search is fixed at 0 and bcTyp stays chosen by the caller.
        /// </summary>
        public String OCR(
            int x,
            int y,
            int wx,
            int wy,
            int type,
            int rotate,
            int filter,
            int gapFill,
            bool markWords,
            int bcTyp
        )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The eleventh argument, search, is a literal 0 here.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, 0, value, bufLen, out requestedLen, bcTyp);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, 0, value, bufLen, out requestedLen, bcTyp);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// markWords and search are both 0. With nine int arguments, the ninth is bcTyp and gapFill
        /// is the eighth, so a caller who means only gapFill must pass bcTyp as well.
        /// </summary>
        public String OCR(
            int x,
            int y,
            int wx,
            int wy,
            int type,
            int rotate,
            int filter,
            int gapFill,
            int bcTyp
        )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // Both flag slots are literal 0, while bcTyp still comes from the caller.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, 0, 0, value, bufLen, out requestedLen, bcTyp);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, 0, 0, value, bufLen, out requestedLen, bcTyp);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }
        /// <summary>
        /// bcTyp is fixed at 0 while both flags are chosen. Overloads from here on never let the
        /// caller set bcTyp.
        /// </summary>
        public String OCR(
           int x,
           int y,
           int wx,
           int wy,
           int type,
           int rotate,
           int filter,
           int gapFill,
           bool markWords,
           bool search
       )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The trailing 0 is bcTyp, and the retry below sends it again unchanged.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// gapFill and bcTyp are both 0. Compared with the overload above, only gapFill is dropped.
        /// </summary>
        public String OCR(
           int x,
           int y,
           int wx,
           int wy,
           int type,
           int rotate,
           int filter,
           bool markWords,
           bool search
       )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The literal 0 after filter is gapFill.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }
        /// <summary>
        /// filter, gapFill and bcTyp are all 0, with type and rotate still chosen.
        /// </summary>
        public String OCR(
            int x,
            int y,
            int wx,
            int wy,
            int type,
            int rotate,
            bool markWords,
            bool search
        )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The two literal zeros after rotate are filter and gapFill.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// rotate, filter, gapFill and bcTyp are all 0, so only type and the two flags are chosen
        /// beyond the region.
        /// </summary>
        public String OCR(
           int x,
           int y,
           int wx,
           int wy,
           int type,
           bool markWords,
           bool search
       )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                // The three literal zeros after type are rotate, filter and gapFill.
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, 0, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);

                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, type, 0, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            return value.ToString();
        }

        /// <summary>
        /// Only the region and the two flags are chosen. OCR(10, 20, 300, 40, true, false) sends
        /// 10, 20, 300, 40, then type, rotate, filter and gapFill as 0, markWords 1, search 0, and
        /// finally bcTyp 0.
        /// </summary>
        public String OCR(
           int x,
           int y,
           int wx,
           int wy,
           bool markWords,
           bool search
       )
        {
            Int32 bufLen = defaultBufferSize;
            StringBuilder value = new StringBuilder(bufLen);

            Int32 requestedLen = 0;
            UBIReturnCode retCode = UBIReturnCode.ERR_OK;
            try
            {
                retCode = UBIDoc_OCR(hObj, x, y, wx, wy, 0, 0, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);

                // Same single-retry rule as the other overloads: a second call only on failure
                // with requestedLen above bufLen.
                if ((requestedLen > bufLen) && (UBIReturnCode.ERR_OK != retCode))
                {
                    // Re-call with new buffer size
                    bufLen = requestedLen;
                    value = new StringBuilder(bufLen);
                    retCode = UBIDoc_OCR(hObj, x, y, wx, wy, 0, 0, 0, 0, markWords ? 1 : 0, search ? 1 : 0, value, bufLen, out requestedLen, 0);
                }
            }
            catch (Exception ubirte)
            {
                throw new UBIRTException(ubirte.ToString());
            }
            if (UBIReturnCode.ERR_OK != retCode)
                throw new UBIRCException(retCode, ErrText());

            // Reached only when the last call returned ERR_OK.
            return value.ToString();
        }
    }
}
