/*
 * Declares, as private static extern methods of the partial Document class, the entry points of
 * saubi32.dll that the rest of the class calls with a native document handle. UBIDoc_createObject
 * is the only entry here that produces a document handle without being given one. Every other
 * entry takes that IntPtr first and returns a UBIReturnCode status. Results come back through out
 * parameters: plain ints, further native handles, or caller-sized StringBuilder buffers paired
 * with a maximum length and an effective length. All entries use cdecl, where the caller cleans
 * the stack, and exact entry-point names, so no A or W suffix is tried. Strings are ANSI by
 * default, with selected parameters widened through MarshalAs LPTStr, and SetLastError makes the
 * native last-error code readable afterwards through Marshal.GetLastWin32Error.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
    /**
    * The Document class represents an electronic document created with the UBI library.
    */
    public partial class Document : UBIObject
    {

        // ////////////////////////////////////////////////////////////
        // Imports
        // ////////////////////////////////////////////////////////////

        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern UBIReturnCode UBIDoc_createObject(out IntPtr hObj);

        /// <summary>
        /// The IntPtr is passed by value, so this call cannot clear the managed variable that holds
        /// the handle. The caller has to reset its own copy if it must not be passed to any entry
        /// below afterwards.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
            private static extern UBIReturnCode UBIDoc_releaseObject (IntPtr hObj);

        /// <summary>
        /// logMode crosses as a raw 32-bit int, with no enum type or range check in this signature,
        /// so whatever value the caller supplies reaches the native side unchanged.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setLogMode(IntPtr hObj, int logMode);

        /// <summary>
        /// This is one of the few entries with no out parameter, so the only value it gives back is
        /// the UBIReturnCode itself; every other reader here splits status and data between return
        /// value and out parameters.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ErrNo(IntPtr hObj);

        /// <summary>
        /// This is the first of the buffer readers. The caller creates a StringBuilder, passes a
        /// maxLng no larger than its capacity, and receives a length in effLng. The marshaler sizes
        /// the native buffer from the builder's capacity, so a larger maxLng lets the native side
        /// write beyond it. Because of [Out] alone, the builder's prior contents are not sent in,
        /// only copied back, converted from the ANSI code page.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ErrText(IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

        /// <summary>
        /// Reads into the same caller-sized ANSI buffer as UBIDoc_ErrText; the matching writer is
        /// UBIDoc_setACL just below.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getACL(IntPtr hObj, [Out] StringBuilder aclName, int maxLng, out int effLng);

        /// <summary>
        /// A string parameter without MarshalAs becomes a temporary null-terminated ANSI copy for
        /// the call, and a null reference is passed as a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setACL(IntPtr hObj, string aclName);

        /// <summary>
        /// initValue is converted to the ANSI code page, so characters outside it are replaced or
        /// best-fit mapped before the native side sees them; UBIDoc_AddPropertyU exists for such
        /// values. arrayIndex is the last argument here but comes before the buffer in
        /// UBIDoc_GetProperty.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_AddProperty(IntPtr hObj, string propName, int persistent, string initValue, int arrayIndex);

        /// <summary>
        /// This has the same shape as UBIDoc_AddProperty, but MarshalAs LPTStr widens initValue to
        /// UTF-16 on Windows NT-based systems. propName stays ANSI, so only the value gains the
        /// full Unicode range.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_AddPropertyU(IntPtr hObj, string propName, int persistent, [MarshalAs(UnmanagedType.LPTStr)] string initValue, int arrayIndex);

        /// <summary>
        /// Table name and folder id both go as ANSI strings. UBIDoc_removeFromFolder takes the same
        /// pair, and UBIDoc_moveToFolder adds a destination folder to it.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_addToFolder(IntPtr hObj, string tableName, string folderId);

        /// <summary>
        /// The date text is written in whatever format the native side produces. The time comes
        /// from a separate call, UBIDoc_getALArchTime, into its own buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALArchDate(IntPtr hObj, [Out] StringBuilder date, int maxLng, out int effLng);

        /// <summary>
        /// This uses the same caller-sized buffer contract as UBIDoc_getALArchDate. A reused
        /// StringBuilder is overwritten on return, not appended to.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALArchTime(IntPtr hObj, [Out] StringBuilder time, int maxLng, out int effLng);

        /// <summary>
        /// This takes a uid string in addition to the handle, the same shape as UBIDoc_ALLoad and
        /// UBIDoc_Load.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALDelete(IntPtr hObj, string uid);

        /// <summary>
        /// Status arrives as text in an ANSI buffer, not as a numeric code; compare
        /// UBIDoc_getALRetc, which yields an int.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALDocStatus(IntPtr hObj, [Out] StringBuilder status, int maxLng, out int effLng);

        /// <summary>
        /// The type comes back here as text. UBIDoc_getDocType further down returns a type as an
        /// int instead, so the two are not interchangeable.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALDocType(IntPtr hObj, [Out] StringBuilder type, int maxLng, out int effLng);

        /// <summary>
        /// basket is a raw int; docType and mask are ANSI strings, and a null for either reaches
        /// the native side as a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALGetCurrentDoc(IntPtr hObj, int basket, string docType, string mask);

        /// <summary>
        /// This takes the same basket and docType pair as UBIDoc_ALGetCurrentDoc, with a file name
        /// in place of the mask.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALGetCurrentDocFiles(IntPtr hObj, int basket, string docType, string fileName);

        /// <summary>
        /// delete is an int, not a bool. A caller holding a bool must convert it explicitly, since
        /// no automatic bool marshaling applies to this parameter.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALInsertFile(IntPtr hObj, string fileName, string docType, int delete);

        /// <summary>
        /// This fills the caller's ANSI buffer; the effective length lands in effLng under the same
        /// rule as UBIDoc_ErrText.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALLastFN(IntPtr hObj, [Out] StringBuilder fileName, int maxLng, out int effLng);

        /// <summary>
        /// The uid is passed as an ANSI string; UBIDoc_getALUID reads a uid back through a buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALLoad(IntPtr hObj, string uid);

        /// <summary>
        /// This writes an int flag to the handle; UBIDoc_getAllUIDs, directly below, is the entry
        /// that hands back the uid list.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_enableGetAllUIDs(IntPtr hObj, int enable);

        /// <summary>
        /// The list arrives as an opaque IntPtr rather than as marshaled data, so nothing is copied
        /// into managed memory by this call.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getAllUIDs(IntPtr hObj, out IntPtr hUIDList);

        /// <summary>
        /// Two codes come out of this call: the call's own UBIReturnCode and the separate int
        /// written to retCode. Each needs its own check.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALRetc(IntPtr hObj, out int retCode);

        /// <summary>
        /// fileName is converted to ANSI, so paths containing characters outside the code page are
        /// altered in the conversion.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ALSave(IntPtr hObj, string fileName);

        /// <summary>
        /// This reads into an ANSI buffer; UBIDoc_setALUID below writes the same value as a plain
        /// string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getALUID(IntPtr hObj, [Out] StringBuilder uid, int maxLng, out int effLng);

        /// <summary>
        /// The uid goes in as an ANSI string, and a null reference becomes a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setALUID(IntPtr hObj, string uid);

        /// <summary>
        /// This takes only the handle and returns only the status, so any result it produces must
        /// be read through another entry.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Analyze(IntPtr hObj);

        /// <summary>
        /// The size comes back as a 32-bit int, so nothing above Int32.MaxValue (2,147,483,647) can
        /// be expressed through this signature.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getArchivedSize(IntPtr hObj, out int size);

        /// <summary>
        /// rights is ANSI text and matchkind a raw int; the matching users come back as a
        /// collection handle in hColl, not as strings.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getAuthorizedUsers(IntPtr hObj, string rights, int matchkind, out IntPtr hColl);

        /// <summary>
        /// The yes/no answer lands in canRender while the return value carries the call status, so
        /// a successful status alone does not mean rendering is possible. format and local match
        /// the first and fourth arguments of UBIDoc_Render.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CanRender(IntPtr hObj, string format, int local, out int canRender);

        /// <summary>
        /// minRelevance and wantCursor are raw ints. The cursor handle arrives in hCrs, which
        /// should be compared with IntPtr.Zero before use.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Categorize(IntPtr hObj, string profile, int minRelevance, int wantCursor, out IntPtr hCrs);

        /// <summary>
        /// The access result is written to hasAccess, separately from the status; rights uses the
        /// same ANSI text form as in UBIDoc_getAuthorizedUsers.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CheckAccess(IntPtr hObj, string rights, out int hasAccess);

        /// <summary>
        /// elem picks one element of the document. The same index appears on CheckIn, CheckOut,
        /// getCheckRootUID, Discard, Save, SaveAs, PrintImage, SubDocument, EditImage and View.
        /// UBIDoc_getNumElems reports how many elements exist.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getCheckedBy(IntPtr hObj, int elem, [Out] StringBuilder user, int maxLng, out int effLng);

        /// <summary>
        /// This takes only the element index; it is the counterpart of UBIDoc_CheckOut below with
        /// the same elem argument.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CheckIn(IntPtr hObj, int elem);

        /// <summary>
        /// The status and errField are distinct outputs: errField is an int written regardless of
        /// how the caller reads the return code.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CheckIndex(IntPtr hObj, out int errField);

        /// <summary>
        /// This takes the same elem index as UBIDoc_CheckIn above.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CheckOut(IntPtr hObj, int elem);

        /// <summary>
        /// elem comes before the buffer triple, unlike the handle-only readers, so argument order
        /// has to match the native export exactly.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getCheckRootUID(IntPtr hObj, int elem, [Out] StringBuilder uid, int maxLng, out int effLng);

        /// <summary>
        /// A second handle is written to hNewObj while hObj keeps its own value, so afterwards the
        /// caller holds two distinct IntPtrs to track.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Clone(IntPtr hObj, out IntPtr hNewObj);

        /// <summary>
        /// This is UBIDoc_Clone with a keepWorkflow int inserted before the out handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Clone2(IntPtr hObj, int keepWorkflow, out IntPtr hNewObj);

        /// <summary>
        /// The closed state is read as an int; UBIDoc_setClosed below writes it back in the same
        /// form.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getClosed(IntPtr hObj, out int closed);

        /// <summary>
        /// closed is a raw int, so any bool must be converted by the caller.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setClosed(IntPtr hObj, int closed);

        /// <summary>
        /// user is widened to UTF-16 by MarshalAs LPTStr while the method keeps CharSet.Ansi.
        /// basket and autoMode are raw ints, the same as in UBIDoc_Move.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Copy(IntPtr hObj, int basket, [MarshalAs(UnmanagedType.LPTStr)] string user, int autoMode);

        /// <summary>
        /// This reads an int code only; what each value means is decided by the native side.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getCopyType(IntPtr hObj, out int copyType);

        /// <summary>
        /// The new frame comes back as a handle in hFrame, but UBIDoc_deleteFrame removes a frame
        /// by index, not by that handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_createFrame(IntPtr hObj, int frameType, out IntPtr hFrame);

        /// <summary>
        /// This yields a second handle in hNewObj. UBIDoc_LoadLink, UBIDoc_ResolveLink and
        /// UBIDoc_EvalLinkName work on the same link concept.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_CreateLink(IntPtr hObj, out IntPtr hNewObj);

        /// <summary>
        /// MarshalAs LPTStr on a StringBuilder makes the native buffer UTF-16 rather than ANSI.
        /// User names with characters outside the code page therefore come back intact here, unlike
        /// in the plain ANSI readers.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getCreationUser(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder crtUser, int maxLng, out int effLng);

        /// <summary>
        /// This uses the same wide buffer as UBIDoc_getCreationUser.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getCreationUserId(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder crtUserId, int maxLng, out int effLng);

        /// <summary>
        /// This fills an ANSI buffer; the matching writer UBIDoc_setDBName takes the name as an
        /// ANSI string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getDBName(IntPtr hObj, [Out] StringBuilder DBName, int maxLng, out int effLng);

        /// <summary>
        /// A null DBName is passed as a null pointer, not as an empty string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setDBName(IntPtr hObj, string DBName);

        /// <summary>
        /// The version is an int written to ver; the status from the return value still has to be
        /// checked first.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getDBVersion(IntPtr hObj, out int ver);

        /// <summary>
        /// The frame is chosen by integer position, not by the handle that UBIDoc_createFrame
        /// returned.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_deleteFrame(IntPtr hObj, int frameIndex);

        /// <summary>
        /// The page range is given as two ints. Both values should lie within the count reported by
        /// UBIDoc_getNumPages.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_DeletePages(IntPtr hObj, int from, int to);

        /// <summary>
        /// The password is converted to a temporary ANSI copy for the call. UBIDoc_Encrypt and
        /// UBIDoc_IsEncrypted are the related entries.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Decrypt(IntPtr hObj, string password);

        /// <summary>
        /// The time comes back as text in an ANSI buffer; UBIDoc_setDispositionTime takes the same
        /// text form.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getDispositionTime(IntPtr hObj, [Out] StringBuilder dtStr, int maxLng, out int effLng);

        /// <summary>
        /// dtStr is passed as ANSI text in the format the native side expects; no DateTime
        /// conversion happens in this signature.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setDispositionTime(IntPtr hObj, string dtStr);

        /// <summary>
        /// This reads a uid distinct from the one returned by UBIDoc_getUID, through the same ANSI
        /// buffer pattern.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getDirectUID(IntPtr hObj, [Out] StringBuilder uid, int maxLng, out int effLng);

        /// <summary>
        /// This writes the value read by UBIDoc_getDirectUID as an ANSI string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setDirectUID(IntPtr hObj, string uid);

        /// <summary>
        /// This takes only the element index, the same elem used by UBIDoc_CheckOut and
        /// UBIDoc_CheckIn.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Discard(IntPtr hObj, int elem);

        /// <summary>
        /// The native parameter is named className, but the value is read here as content type text
        /// into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getContentType(IntPtr hObj, [Out] StringBuilder className, int maxLng, out int effLng);

        /// <summary>
        /// This writes the same className text that UBIDoc_getContentType reads.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setContentType(IntPtr hObj, string className);

        /// <summary>
        /// This returns an int; UBIDoc_getALDocType returns a text type instead.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getDocType(IntPtr hObj, out int docType);

        /// <summary>
        /// profilesOnly is a raw int, and bOK carries the outcome separately from the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EditACL(IntPtr hObj, int profilesOnly, out int bOK);

        /// <summary>
        /// This has the same signature as UBIDoc_EditACL, with the same profilesOnly flag and bOK
        /// result.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EditCustomACL(IntPtr hObj, int profilesOnly, out int bOK);

        /// <summary>
        /// Four int flags precede the out page handle. The signature is identical to UBIDoc_View,
        /// so the two differ only in the entry point called.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EditImage(IntPtr hObj, int elem, int useExistingViewer, int displayPage, int viewMDI, out IntPtr hPageObj);

        /// <summary>
        /// indexMask is ANSI text. UBIDoc_Index and UBIDoc_TryIndex take the same mask, and
        /// TryIndex adds a userEdit int.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EditIndex(IntPtr hObj, string indexMask, out int bOK);

        /// <summary>
        /// This takes only the handle and returns only the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EditRevisions(IntPtr hObj);

        /// <summary>
        /// profile and password both go as ANSI strings. UBIDoc_Decrypt takes only the password.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Encrypt(IntPtr hObj, string profile, string password);

        /// <summary>
        /// The link name comes back through the ANSI buffer pattern, with the same capacity rule as
        /// UBIDoc_ErrText.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_EvalLinkName(IntPtr hObj, [Out] StringBuilder linkName, int maxLng, out int effLng);

        /// <summary>
        /// quality is a raw int. The reverse call, UBIDoc_ImportTextFramesFromXML, takes a pageNo
        /// in that position instead.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ExportTextFramesToXML(IntPtr hObj, string xmlFile, string refPagePath, int quality);

        /// <summary>
        /// The file date is read as text; the time comes separately from UBIDoc_getFileTime.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFileDate(IntPtr hObj, [Out] StringBuilder date, int maxLng, out int effLng);

        /// <summary>
        /// This is one of three path readers, alongside UBIDoc_getFileName and UBIDoc_getFilePath.
        /// Each needs its own buffer sized for its result.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFileFullName(IntPtr hObj, [Out] StringBuilder fullName, int maxLng, out int effLng);

        /// <summary>
        /// This reads into an ANSI buffer; names outside the code page arrive already converted by
        /// the native side.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFileName(IntPtr hObj, [Out] StringBuilder name, int maxLng, out int effLng);

        /// <summary>
        /// This uses the same buffer rule as the other file readers; maxLng must not exceed the
        /// StringBuilder capacity.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFilePath(IntPtr hObj, [Out] StringBuilder path, int maxLng, out int effLng);

        /// <summary>
        /// Like UBIDoc_getArchivedSize, this is limited to Int32.MaxValue (2,147,483,647) by its
        /// int out parameter.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFileSize(IntPtr hObj, out int size);

        /// <summary>
        /// This is the companion of UBIDoc_getFileDate, read as text into its own buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFileTime(IntPtr hObj, [Out] StringBuilder time, int maxLng, out int effLng);

        /// <summary>
        /// tableName is ANSI text, and the result is a cursor handle in hCrs rather than a list of
        /// strings.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFolders(IntPtr hObj, string tableName, out IntPtr hCrs);

        /// <summary>
        /// This reads format text; UBIDoc_setFormatName writes it back as an ANSI string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFormatName(IntPtr hObj, [Out] StringBuilder format, int maxLng, out int effLng);

        /// <summary>
        /// A null format is passed as a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setFormatName(IntPtr hObj, string format);

        /// <summary>
        /// This returns a cursor handle without any table or variable selector, unlike
        /// UBIDoc_GetVariableCursor.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetCursor(IntPtr hObj, out IntPtr hCrs);

        /// <summary>
        /// The field name goes in as ANSI, and the length comes back as an int in fldLength.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetFieldLen(IntPtr hObj, string fldName, out int fldLength);

        /// <summary>
        /// The frames come back as a collection handle, not as managed objects.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getFrames(IntPtr hObj, out IntPtr hColl);

        /// <summary>
        /// arrayIndex is placed before the buffer triple here, while AddProperty and SetProperty
        /// pass it last. Argument order is fixed by the native export.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetProperty(IntPtr hObj, string propName, int arrayIndex, [Out] StringBuilder propValue, int maxLng, out int effLng);

        /// <summary>
        /// The value buffer is UTF-16 through MarshalAs LPTStr while propName stays ANSI. This
        /// pairs with UBIDoc_SetPropertyU for values outside the ANSI code page.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetPropertyU(IntPtr hObj, string propName, int arrayIndex, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder propValue, int maxLng, out int effLng);

        /// <summary>
        /// The region is given as x, y, wx and wy plus a pageID, all raw ints, and the text comes
        /// back through the ANSI buffer triple at the end.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetTextFrame(IntPtr hObj, string fldName, int x, int y, int wx, int wy, int pageID, [Out] StringBuilder outText, int maxLng, out int effLng);

        /// <summary>
        /// tableName and variableName select the data, and the result is a cursor handle in hCrs.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetVariableCursor(IntPtr hObj, string tableName, string variableName, out IntPtr hCrs);

        /// <summary>
        /// This reads an int state code; the return value still carries the status separately.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_GetWriteState(IntPtr hObj, out int writeState);

        /// <summary>
        /// This reads a text form of the uid into an ANSI buffer, distinct from the value returned
        /// by UBIDoc_getUID.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getHexUID(IntPtr hObj, [Out] StringBuilder hexUID, int maxLng, out int effLng);

        /// <summary>
        /// pageNo takes the position that quality holds in UBIDoc_ExportTextFramesToXML; xmlFile
        /// and refPagePath are ANSI.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ImportTextFramesFromXML(IntPtr hObj, string xmlFile, int pageNo, string refPagePath);

        /// <summary>
        /// The outcome arrives in bOK, separately from the status. This takes the same mask as
        /// UBIDoc_EditIndex.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Index(IntPtr hObj, string indexMask, out int bOK);

        /// <summary>
        /// This reads the mask text; UBIDoc_setIndexForm writes it back.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getIndexForm(IntPtr hObj, [Out] StringBuilder mask, int maxLng, out int effLng);

        /// <summary>
        /// mask is passed as ANSI, and null becomes a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setIndexForm(IntPtr hObj, string mask);

        /// <summary>
        /// refUID identifies the page source as ANSI text, and before is a raw int position or
        /// flag.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertColdPage(IntPtr hObj, string refUID, int before);

        /// <summary>
        /// hSrcObj is another document's native handle passed by value. Both handles must be live
        /// for the duration of the call.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertDocument(IntPtr hObj, IntPtr hSrcObj, int before);

        /// <summary>
        /// fileName is widened to UTF-16 through LPTStr, and the three trailing ints are raw flags.
        /// InsertImage and InsertImageRef have exactly the same signature.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertFile(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string fileName, int before, int BGImages, int decodeZIPs, int originalFormat);

        /// <summary>
        /// This has the same parameters and marshaling as UBIDoc_InsertFile; only the entry point
        /// differs.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertImage(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string fileName, int before, int BGImages, int decodeZIPs, int originalFormat);

        /// <summary>
        /// This matches UBIDoc_InsertImage in every parameter.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertImageRef(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string fileName, int before, int BGImages, int decodeZIPs, int originalFormat);

        /// <summary>
        /// The file name is wide, and strmSizeMB is an int in megabytes by its name, so it caps at
        /// Int32.MaxValue.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_InsertStream(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string fileName, int before, int strmSizeMB);

        /// <summary>
        /// The flag lands in bEncrypted, and the status still has to be checked before reading it.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_IsEncrypted(IntPtr hObj, out int bEncrypted);

        /// <summary>
        /// This reads the hold as an int; UBIDoc_setLitigationHold writes the same form.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getLitigationHold(IntPtr hObj, out int hold);

        /// <summary>
        /// hold is a raw int, so a bool must be mapped by the caller.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setLitigationHold(IntPtr hObj, int hold);

        /// <summary>
        /// This takes the uid as ANSI text; UBIDoc_LoadLink has an identical signature.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Load(IntPtr hObj, string uid);

        /// <summary>
        /// This has the same signature as UBIDoc_Load.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_LoadLink(IntPtr hObj, string uid);

        /// <summary>
        /// This takes only the handle. UBIDoc_TryLock also reports who holds the lock, and
        /// UBIDoc_Unlock is the counterpart.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Lock(IntPtr hObj);

        /// <summary>
        /// Marshaling is mixed: user and pwd are widened to UTF-16 through LPTStr, while mandant,
        /// with no attribute, is converted to ANSI under CharSet.Ansi.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Login(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)] string user, [MarshalAs(UnmanagedType.LPTStr)] string pwd, int type, string mandant);

        /// <summary>
        /// This takes only the handle, the counterpart of UBIDoc_Login.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Logout(IntPtr hObj);

        /// <summary>
        /// This has the same signature as UBIDoc_Copy, including the wide user string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Move(IntPtr hObj, int basket, [MarshalAs(UnmanagedType.LPTStr)] string user, int autoMode);

        /// <summary>
        /// This adds destFolder to the table and folder pair used by UBIDoc_addToFolder.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_moveToFolder(IntPtr hObj, string tableName, string folderId, string destFolder);

        /// <summary>
        /// The name is read into a UTF-16 buffer, but UBIDoc_setName sends it back as ANSI. A name
        /// read here and written back through that call loses any characters outside the code page.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getName(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder name, int maxLng, out int effLng);

        /// <summary>
        /// name is converted to ANSI, unlike UBIDoc_getName, which reads wide.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setName(IntPtr hObj, string name);

        /// <summary>
        /// This takes only the handle and returns only the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_New(IntPtr hObj);

        /// <summary>
        /// The element count bounds the elem index accepted by the per-element entries.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getNumElems(IntPtr hObj, out int elems);

        /// <summary>
        /// The page count bounds the from and to values for UBIDoc_DeletePages and the startPage
        /// for the search calls.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getNumPages(IntPtr hObj, out int pages);

        /// <summary>
        /// The argument order must match the native export exactly: bcTyp comes after the buffer
        /// triple. UBIDoc_OCRBarcode has neither markWords nor bcTyp.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_OCR(IntPtr hObj, int x, int y, int wx, int wy, int type, int rotate, int filter, int gapFill, int markWords, int search, [Out] StringBuilder result, int maxLng, out int effLng, int bcTyp);

        /// <summary>
        /// This has the OCR parameters without markWords, and it ends with the buffer triple.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_OCRBarcode(IntPtr hObj, int x, int y, int wx, int wy, int type, int rotate, int filter, int gapFill, int search, [Out] StringBuilder result, int maxLng, out int effLng);

        /// <summary>
        /// This reads an int id; UBIDoc_setPageID writes it back.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getPageID(IntPtr hObj, out int id);

        /// <summary>
        /// id is a raw int, and GetTextFrame also takes a pageID.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setPageID(IntPtr hObj, int id);

        /// <summary>
        /// permanent is a raw int flag, and there is no matching reader in this set.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setPermanent(IntPtr hObj, int permanent);

        /// <summary>
        /// elem selects the element, and options is an ANSI string passed through unchanged.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_PrintImage(IntPtr hObj, int elem, string options);

        /// <summary>
        /// This takes only the handle and returns only the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Purge(IntPtr hObj);

        /// <summary>
        /// This reads a uid into an ANSI buffer; InsertColdPage takes a refUID string as input.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getReferenceUID(IntPtr hObj, [Out] StringBuilder refUID, int maxLng, out int effLng);

        /// <summary>
        /// authKind is a raw int, and revText, pwd and acl are all converted to ANSI.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_releaseDocument(IntPtr hObj, int authKind, string revText, string pwd, string acl);

        /// <summary>
        /// Only revText is widened to UTF-16; pwd and acl stay ANSI, the same as in
        /// UBIDoc_releaseDocument.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_releaseDocumentU(IntPtr hObj, int authKind, [MarshalAs(UnmanagedType.LPTStr)] string revText, string pwd, string acl);

        /// <summary>
        /// This takes only the handle and returns only the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Remap(IntPtr hObj);

        /// <summary>
        /// This takes the same table and folder pair as UBIDoc_addToFolder.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_removeFromFolder(IntPtr hObj, string tableName, string folderId);

        /// <summary>
        /// This takes no arrayIndex, unlike the add, get and set property calls.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_RemoveProperty(IntPtr hObj, string propName);

        /// <summary>
        /// format and local match UBIDoc_CanRender, and errorReason is an out int separate from the
        /// status. UBIDoc_Unrender takes only the handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Render(IntPtr hObj, string format, int resolution, string pageFormat, int local, int leadingForks, string fileExt, out int errorReason);

        /// <summary>
        /// The resolved target arrives as a new handle in hNewObj; hObj keeps its value.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ResolveLink(IntPtr hObj, out IntPtr hNewObj);

        /// <summary>
        /// This reads text into an ANSI buffer; UBIDoc_setRetentionTime takes the same text form.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getRetentionTime(IntPtr hObj, [Out] StringBuilder dtStr, int maxLng, out int effLng);

        /// <summary>
        /// dtStr crosses as ANSI text, with no DateTime conversion.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setRetentionTime(IntPtr hObj, string dtStr);

        /// <summary>
        /// isOK carries the check result apart from the call status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_RevisionCheck(IntPtr hObj, out int isOK);

        /// <summary>
        /// This has the same shape as UBIDoc_RevisionCheck, with the outcome in isOK.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_RevisionRepair(IntPtr hObj, out int isOK);

        /// <summary>
        /// This reads a uid into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getRevisionUID(IntPtr hObj, [Out] StringBuilder revUID, int maxLng, out int effLng);

        /// <summary>
        /// This uses a UTF-16 buffer through LPTStr, like the creation-user readers.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getRevisionUser(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder revUser, int maxLng, out int effLng);

        /// <summary>
        /// This uses the same wide buffer as UBIDoc_getRevisionUser.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getRevisionUserId(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder revUserId, int maxLng, out int effLng);

        /// <summary>
        /// The root comes back as a separate handle in hNewObj.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getRoot(IntPtr hObj, out IntPtr hNewObj);

        /// <summary>
        /// barcode is converted to ANSI text.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SAPSendBarcode(IntPtr hObj, string barcode);

        /// <summary>
        /// elem and quality are raw ints. The file-writing variant is UBIDoc_SaveAs.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Save(IntPtr hObj, int elem, int quality);

        /// <summary>
        /// toFilename is wide through LPTStr, and compression, notes, convert and forceBlackmarker
        /// are raw ints in fixed order.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SaveAs(IntPtr hObj, int elem, [MarshalAs(UnmanagedType.LPTStr)] string toFilename, int compression, int notes, int convert, int forceBlackmarker);

        /// <summary>
        /// saveIndex is a raw int; UBIDoc_UpdateSign takes the same single int.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SaveChanges(IntPtr hObj, int saveIndex);

        /// <summary>
        /// The number of pages scanned arrives in scannedPages, separately from the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_ScanImage(IntPtr hObj, int ADF, int before, out int scannedPages);

        /// <summary>
        /// searchText is ANSI; the found page comes back in foundPage, and startPage should lie
        /// within UBIDoc_getNumPages.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SearchText(IntPtr hObj, int startPage, string searchText, int caseSensitive, out int foundPage);

        /// <summary>
        /// This matches UBIDoc_SearchText except that searchText is widened to UTF-16.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SearchTextU(IntPtr hObj, int startPage, [MarshalAs(UnmanagedType.LPTStr)] string searchText, int caseSensitive, out int foundPage);

        /// <summary>
        /// address, subject and note are all converted to ANSI.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Send(IntPtr hObj, string address, string subject, string note);

        /// <summary>
        /// propValue is ANSI and arrayIndex is last, the same order as in UBIDoc_AddProperty.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SetProperty(IntPtr hObj, string propName, string propValue, int arrayIndex);

        /// <summary>
        /// Only propValue is widened; propName stays ANSI.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SetPropertyU(IntPtr hObj, string propName, [MarshalAs(UnmanagedType.LPTStr)] string propValue, int arrayIndex);

        /// <summary>
        /// profile and comment are ANSI strings. UBIDoc_getSigned and UBIDoc_VerifySignature read
        /// the result of signing.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Sign(IntPtr hObj, string profile, string comment);

        /// <summary>
        /// isSigned is an int separate from the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getSigned(IntPtr hObj, out int isSigned);

        /// <summary>
        /// This reads a checksum as text into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getSIZChecksum(IntPtr hObj, [Out] StringBuilder SIZchkSum, int maxLng, out int effLng);

        /// <summary>
        /// This uses the same ANSI buffer pattern as UBIDoc_getSIZChecksum.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getSIZUID(IntPtr hObj, [Out] StringBuilder SIZUID, int maxLng, out int effLng);

        /// <summary>
        /// process is a native handle from another object, passed by value, and it must be live
        /// during the call.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_startAdhocWorkflow(IntPtr hObj, IntPtr process);

        /// <summary>
        /// dbInsert and setCounters are raw int flags.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Store(IntPtr hObj, int dbInsert, int setCounters);

        /// <summary>
        /// elem selects the element, and the result is a new handle in hNewObj.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_SubDocument(IntPtr hObj, int elem, out IntPtr hNewObj);

        /// <summary>
        /// The summary comes back as a text-list handle, not as a string.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Summary(IntPtr hObj, int bAutonomy, out IntPtr hTextList);

        /// <summary>
        /// The timestamp is read as text into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getTimestamp(IntPtr hObj, [Out] StringBuilder timestamp, int maxLng, out int effLng);

        /// <summary>
        /// This reads transaction text; UBIDoc_setTransaction writes it back.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getTransaction(IntPtr hObj, [Out] StringBuilder taStr, int maxLng, out int effLng);

        /// <summary>
        /// taStr is passed as ANSI, and null becomes a null pointer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setTransaction(IntPtr hObj, string taStr);

        /// <summary>
        /// This takes the same mask as UBIDoc_Index, plus a userEdit int. The outcome is in bOK.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_TryIndex(IntPtr hObj, string indexMask, int userEdit, out int bOK);

        /// <summary>
        /// Unlike UBIDoc_Lock, this returns text about the lock holder through an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_TryLock(IntPtr hObj, [Out] StringBuilder lockedBy, int maxLng, out int effLng);

        /// <summary>
        /// This reads the uid into an ANSI buffer; UBIDoc_setUID writes one.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getUID(IntPtr hObj, [Out] StringBuilder uid, int maxLng, out int effLng);

        /// <summary>
        /// uid is converted to ANSI text.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_setUID(IntPtr hObj, string uid);

        /// <summary>
        /// This takes only the handle, the counterpart of Lock and TryLock.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Unlock(IntPtr hObj);

        /// <summary>
        /// This takes only the handle, the counterpart of UBIDoc_Render.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Unrender(IntPtr hObj);

        /// <summary>
        /// This takes the same single saveIndex int as UBIDoc_SaveChanges.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_UpdateSign(IntPtr hObj, int saveIndex);

        /// <summary>
        /// script, user and pwd are ANSI, buildStructure is a raw int, and the resulting text fills
        /// the buffer triple.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_URL(IntPtr hObj, string script, string user, string pwd, int buildStructure, [Out] StringBuilder url, int maxLng, out int effLng);

        /// <summary>
        /// The user name is read into a UTF-16 buffer through LPTStr.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getUser(IntPtr hObj, [Out][MarshalAs(UnmanagedType.LPTStr)] StringBuilder userName, int maxLng, out int effLng);

        /// <summary>
        /// ignoreCounters is a raw int, and the resulting fields come back as a handle in hFields.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_validate(IntPtr hObj, int ignoreCounters, out IntPtr hFields);

        /// <summary>
        /// signNr selects the signature, and isOK carries the result apart from the status.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_VerifySignature(IntPtr hObj, int signNr, out int isOK);

        /// <summary>
        /// This has the same signature as UBIDoc_EditImage, writing a page handle to hPageObj.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_View(IntPtr hObj, int elem, int useExistingViewer, int displayPage, int viewMDI, out IntPtr hPageObj);

        /// <summary>
        /// This reads the workflow error class as text. The code and message come from the next two
        /// entries.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getWfErrorClass(IntPtr hObj, [Out] StringBuilder errClass, int maxLng, out int effLng);

        /// <summary>
        /// This reads the workflow error code as an int, separate from the call's own
        /// UBIReturnCode.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getWfErrorCode(IntPtr hObj, out int errCode);

        /// <summary>
        /// This reads the message text into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_getWfErrorMsg(IntPtr hObj, [Out] StringBuilder errMsg, int maxLng, out int effLng);

        /// <summary>
        /// The child instances arrive as one handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfGetChildren(IntPtr hObj, out IntPtr instances);

        /// <summary>
        /// All instances arrive as one handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfGetInstances(IntPtr hObj, out IntPtr instances);

        /// <summary>
        /// This writes a single handle for the main instance.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfGetMainInstance(IntPtr hObj, out IntPtr mainInstance);

        /// <summary>
        /// This writes a single handle for the parent.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfGetParent(IntPtr hObj, out IntPtr parent);

        /// <summary>
        /// This reads the token id into an ANSI buffer.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfGetTokenId(IntPtr hObj, [Out] StringBuilder tokenId, int maxLng, out int effLng);

        /// <summary>
        /// The menu arrives as a collection handle.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WFMenu(IntPtr hObj, out IntPtr hColl);

        /// <summary>
        /// requestKind, sync, delayed, workingTime and contextCheck are raw ints. mainParam,
        /// nextUser, alias and userComment are ANSI, and the reply fills the buffer triple.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WfRequest(IntPtr hObj, int requestKind, string mainParam,
	            string nextUser, string alias, int sync, string userComment, int delayed,
                int workingTime, int contextCheck, [Out] StringBuilder outStr, int maxLng, out int effLng);

        /// <summary>
        /// note is ANSI text, and logType is a raw int.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_WriteLog(IntPtr hObj, string note, int logType);

        /// <summary>
        /// The conditions string is converted to ANSI and passed through unchanged.
        /// </summary>
        [DllImport("saubi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern UBIReturnCode UBIDoc_Highlight(IntPtr hObj, string conditions);
    }
};
