/*
 * Wraps one native document handle, hObj, and exposes the archive library's document calls as .NET
 * methods. Each wrapper passes hObj to a P/Invoke declaration and turns bool options into 1 or 0.
 * It then returns one of four things: a string read into a StringBuilder, a plain value, a raw
 * handle, or a new Document or Collection built around a handle the library hands back. An
 * exception thrown by the interop call itself is rewrapped as UBIRTException, and a return code
 * other than ERR_OK becomes UBIRCException carrying ErrText(). Dispose releases hObj once, so
 * every other call belongs before it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Quavilin.UBI
{
    /// <summary>
    /// This class enables retrieving or modifying a document in Quavilin.
    /// </summary>
    public partial class Document : UBIObject
    {
        #region wrapper functions for declared functions, some with default parameters

		/// <summary>
		/// Calculates an URL for ExpStart and further processing
		/// </summary>
		/// <param name="script">ExpStart script to use in the URL</param>
		/// <param name="user">Id of the processing user</param>
		/// <param name="pwd">password of the processing user</param>
		/// <param name="buildStructure">if true create a new document structure element (default false)</param>
		/// <returns></returns>
		public string URL(string script, string user, string pwd, bool buildStructure)
		{
			// Starts with the shared default capacity; the buffer only grows when the library
			// reports that the result did not fit.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				// First attempt; rc and effLen together decide whether a second call is needed.
				rc = UBIDoc_URL(hObj, script, user, pwd, buildStructure?1:0, sb, mLen, out effLen);
				// A retry happens only when the reported length exceeds the buffer and the call
				// also failed; an ERR_OK result is kept as it is. Example: effLen comes back as
				// 600, which is larger than mLen, and rc is not OK, so the call is repeated with a
				// 600-character buffer.
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					// The new buffer is sized to the length the library asked for, and the second
					// rc replaces the first; only that second rc is checked below.
					mLen = effLen;
					sb = new StringBuilder(mLen);
					rc = UBIDoc_URL(hObj, script, user, pwd, buildStructure?1:0, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				// Interop failures such as a missing DLL or entry point end up here and are
				// rewrapped with the full exception text, so the stack details stay in the
				// message.
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			// Checked outside the try so the UBIRCException is not caught and turned into a
			// UBIRTException.
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			// The StringBuilder already holds the marshaled result, which is returned as is.
			return sb.ToString();
        }
		/// <summary>
		/// The shorter overloads fill in empty strings, never null, for an omitted script, user or
		/// password, and false for buildStructure. URL(string, string) and URL(string, bool) differ
		/// only by the type of the second argument.
		/// </summary>
		public string URL(string script, string userf, bool buildStructure) {return URL(script, userf, "", buildStructure);}
		public string URL(string script, bool buildStructure) {return URL(script, "", "", buildStructure);}
		public string URL(bool buildStructure) {return URL("", "", "", buildStructure);}
		public string URL(string script, string userf, string pwd) {return URL(script, userf, pwd, false);}
		public string URL(string script, string userf) {return URL(script, userf, "", false);}
		public string URL(string script) {return URL(script, "", "", false);}
		public string URL() {return URL("", "", "", false);}

		/// <summary>
		/// Returns the user where the scanning should continue
		/// </summary>
		/// <returns></returns>
		public string GetUser()
		{
			// Same two-try buffer logic as URL: a second call with a buffer of effLen characters
			// happens only when the first call both failed and reported more than mLen.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				rc = UBIDoc_getUser(hObj, sb, mLen, out effLen);
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					mLen = effLen;
					sb = new StringBuilder(mLen);
					rc = UBIDoc_getUser(hObj, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			// Only the rc of the last call counts; a failure after the retry still throws.
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			return sb.ToString();
		}

		/// <summary>
		/// Validates the object's indexing values
		/// </summary>
		/// <param name="ignoreCounters">do ignore counter values if true (default false)</param>
        /// <returns>collection of compound indexes for that object where it looks like that it'll fail at operate/archive/update.</returns>
        public Collection<DDCField> Validate(bool ignoreCounters)
        {
            // h stays zero unless the library writes a handle into it.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_validate(hObj, (ignoreCounters) ? (1) : (0), out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            // A failed call throws here, so a collection is built only after ERR_OK.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return new Collection<DDCField>(h);
        }
		/// <summary>
		/// Validates with counter values taken into account.
		/// </summary>
		public Collection<DDCField> Validate() {return Validate(false);}

		/// <summary>
		/// Verifies the signature of a single signed object
		/// </summary>
		/// <param name="signNr">Number of the signature (default 0)</param>
		/// <returns>true if the signature is valid</returns>
		public bool VerifySignature(int signNr)
        {
            int isOK = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // signNr goes through unchanged, with no range check on this side.
                rc = UBIDoc_VerifySignature(hObj, signNr, out isOK);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Only an exact 1 counts as valid; 0 or any other value gives false.
            return (isOK == 1);
        }
		/// <summary>
		/// Checks signature number 0.
		/// </summary>
		public bool VerifySignature() {return VerifySignature(0);}

		/// <summary>
		/// Displays an image or a PDF file or the BLOB Viewer for a BLOB field
		/// </summary>
		/// <param name="elem">The element to display (0 = attachment, else the element in the structure, where ubi_ExtensionField is the first element behind UD_Phys).</param>
		/// <param name="useExistingViewer">Set to true to display the image in an already open standard image viewer (default false).</param>
		/// <param name="displayPage">Specifies the document page to display (default true).</param>
		/// <param name="viewMDI">Set to true to display an image in ImageIn (default false).</param>
        /// <returns>outs PageObject			Address of pointer to a UBIPage object, created for the view (UBIPage destroys this view when destroyed, methods move/resize do not change the document view, but the view in the viewer instance)</returns>
        public IntPtr View(int elem, bool useExistingViewer, bool displayPage, bool viewMDI)
        {
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Each bool option is turned into 1 or 0 in parameter order: existing viewer,
                // display page, MDI.
                rc = UBIDoc_View(hObj, elem, (useExistingViewer) ? (1) : (0), (displayPage) ? (1) : (0), (viewMDI) ? (1) : (0), out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The page handle is returned raw and no wrapper is created for it, so nothing in this
            // class releases it.
            return h;
        }
        /// <summary>
        /// Overloads without elem use element 0; a missing displayPage defaults to true, and a
        /// missing useExistingViewer or viewMDI defaults to false. View(bool) and View(int) are
        /// told apart only by argument type.
        /// </summary>
        public IntPtr View(bool useExistingViewer, bool displayPage, bool viewMDI) { return View(0, useExistingViewer, displayPage, viewMDI); }
		public IntPtr View(int elem, bool useExistingViewer, bool displayPage) { return View(elem, useExistingViewer, displayPage, false); }
        public IntPtr View(bool useExistingViewer, bool displayPage) { return View(0, useExistingViewer, displayPage, false); }
        public IntPtr View(int elem, bool useExistingViewer) { return View(elem, useExistingViewer, true, false); }
        public IntPtr View(bool useExistingViewer) { return View(0, useExistingViewer, true, false); }
        public IntPtr View(int elem) { return View(elem, false, true, false); }
        public IntPtr View() { return View(0, false, true, false); }

		/// <summary>
		/// Returns the class of an occured V-DDE or S-DDE error
		/// </summary>
		/// <returns></returns>
		public string GetWfErrorClass()
		{
			// Same two-try buffer logic as URL: a retry with an effLen-sized buffer happens only
			// when the first call failed and reported a longer result.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				rc = UBIDoc_getWfErrorClass(hObj, sb, mLen, out effLen);
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					mLen = effLen;
					sb = new StringBuilder(mLen);
					rc = UBIDoc_getWfErrorClass(hObj, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			// The error text of this call's own failure comes from ErrText(), not from the
			// workflow error being read.
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			return sb.ToString();
		}

		/// <summary>
		/// Returns the number of an occured V-DDE or S-DDE error
		/// </summary>
		/// <returns></returns>
		public int GetWfErrorCode()
		{
			// No initial value is needed because the out parameter must be assigned by the call;
			// if the call throws, res is never read.
			int res;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			try
			{

				rc = UBIDoc_getWfErrorCode(hObj, out res);
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			// A non-OK rc throws before res is returned, so callers never see a code from a failed
			// read.
			if (rc != UBIReturnCode.ERR_OK)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			return res;
		}

		/// <summary>
		/// Returns the message of an occured V-DDE or S-DDE error in the interface language
		/// </summary>
		/// <returns></returns>
		public string GetWfErrorMsg()
		{
			// Same two-try buffer logic as URL, with the message read into the StringBuilder.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				rc = UBIDoc_getWfErrorMsg(hObj, sb, mLen, out effLen);
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					mLen = effLen;
					sb = new StringBuilder(mLen);
					rc = UBIDoc_getWfErrorMsg(hObj, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			return sb.ToString();
		}

		/// <summary>
		/// Returns the workflow child instances of an instance cooperation
		/// </summary>
		/// <returns></returns>
		public Collection<Document> WfGetChildren()
        {
            // h stays zero unless the library returns a handle.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WfGetChildren(hObj, out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Wraps the returned handle as a collection of Document, but only after an ERR_OK
            // call.
            return new Collection<Document>(h);
        }

		/// <summary>
		/// Returns the workflow instances of an instance cooperation
		/// </summary>
		/// <returns></returns>
		public Collection<Document> WfGetInstances()
        {
            // Same handle pattern as WfGetChildren, for all instances of the cooperation.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WfGetInstances(hObj, out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Built only after ERR_OK; a failed call has already thrown.
            return new Collection<Document>(h);
        }

		/// <summary>
		/// Returns the main instance of an instance cooperation
		/// </summary>
		/// <returns></returns>
		public Document WfGetMainInstance()
        {
            // h stays zero unless the library writes the main instance handle.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WfGetMainInstance(hObj, out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Each call builds a new Document wrapper for the handle just returned, and each
            // wrapper has its own Dispose.
            return new Document(h);
        }

		/// <summary>
		/// Returns the workflow parent instance of an instance cooperation
		/// </summary>
		/// <returns></returns>
		public Document WfGetParent()
        {
            // Same single-handle pattern as WfGetMainInstance.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WfGetParent(hObj, out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // A new Document wrapper is built for the returned parent handle on every call.
            return new Document(h);
        }

		/// <summary>
		/// Returns the token id of a workflow instance
		/// </summary>
		/// <returns></returns>
		public string WfGetTokenId()
		{
			// Same two-try buffer logic as URL, with the token id read into the StringBuilder.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				rc = UBIDoc_WfGetTokenId(hObj, sb, mLen, out effLen);
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					mLen = effLen;
					sb = new StringBuilder(mLen);
                    rc = UBIDoc_WfGetTokenId(hObj, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			return sb.ToString();
		}

		/// <summary>
		/// Returns a collection of WfAction objects
		/// These WfAction objects can be used for executing a workflow action (e.g. request instance). 
		/// You may use the WfAction object to view the action’s old status and the status that will occur after the action.
		/// </summary>
		/// <returns></returns>
		public Collection<WfAction> WFMenu()
        {
            // h stays zero unless the library returns the menu handle.
            IntPtr h = IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WFMenu(hObj, out h);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The returned handle is wrapped as a collection of WfAction after ERR_OK.
            return new Collection<WfAction>(h);
        }

		/// <summary>
		/// Sends a workflow request to the parent instance of an instance cooperation
		/// </summary>
		/// <param name="requestKind">Kind of the request: UBIWF_WAIT to wait for an operand; else wfRequestNone to ignore all operands</param>
		/// <param name="mainParam">May be one of the entries from ExpStart (exception UBIWF_WAIT..UBIWF_ARGUMENT)</param>
		/// <param name="nextUser">Starts the EVL receiver below the specified user (NULL = no specification)</param>
		/// <param name="alias">Specifies an alias that has been chosen in Workflow Designer (NULL = no specification)</param>
		/// <param name="sync">Synchronize this action?</param>
		/// <param name="userComment">User comment text with a maximum length of 255 characters (NULL = no specification)</param>
		/// <param name="delayed">Requests, but starts not before the specified time</param>
		/// <param name="workingTime">Time (sec) after which the request is automatically reset</param>
		/// <param name="contextCheck">Specifies whether this request may origin prom now on from another admin user context</param>
		/// <returns>Returns an XML string structure ExpstrResult of the format uberror: &lt;ExpstrResult time="0"&gt;&lt;Request.. or dderror: &lt;ExpstrResult&gt;&lt;Result class="DDE" id="405" message="99/small/1999000761//Bank_1.05.1999__09:28" context="name=&amp;quot;Bank&amp;quot;" &gt;&lt;/Result&gt;&lt;/ExpstrResult&gt;</returns>
		public string WfRequest(int requestKind, string mainParam, string nextUser, string alias, int sync, string userComment, int delayed, int workingTime, int contextCheck)
		{
			// Only the reply buffer is managed here; all request arguments go to the library
			// unchanged, and null strings are passed as null pointers.
			int mLen = defaultBufferSize;
			StringBuilder sb = new StringBuilder(mLen);
			int effLen = 0;
			UBIReturnCode rc = UBIReturnCode.ERR_OK;
			bool success = false;
			try
			{
				rc = UBIDoc_WfRequest(hObj, requestKind, mainParam, nextUser, alias, sync, userComment, delayed, workingTime, contextCheck, sb, mLen, out effLen);
				// The same retry rule as the getters applies: a second call happens only when the
				// call failed and effLen exceeds the buffer.
				success = effLen <= mLen || rc == UBIReturnCode.ERR_OK;
				if (! success)
				{
					mLen = effLen;
					sb = new StringBuilder(mLen);
					// The retry passes the full request again, not just a larger buffer.
					rc = UBIDoc_WfRequest(hObj, requestKind, mainParam, nextUser, alias, sync, userComment, delayed, workingTime, contextCheck, sb, mLen, out effLen);
				}
			}
			catch (Exception ex)
			{
				throw new Com.Quavilin.UBI.UBIRTException(ex.ToString());
			}
			success = (rc == UBIReturnCode.ERR_OK);
			if (! success)
				throw new Com.Quavilin.UBI.UBIRCException(rc, ErrText());
			// The reply is returned as raw text; nothing here parses the result XML or inspects
			// its Result element.
			return sb.ToString();

        }

		/// <summary>
		/// Writes an entry into a document's logbook
		/// </summary>
		/// <param name="note">Text to be written into document's log</param>
		/// <param name="logType">Type of the log entry (optional, default (UBIlogDivers) 6 for company/project logs, (UBIlogInput) 0 for document logs)</param>
		public void WriteLog(string note, int logType)
        {
            // Same rc handling as the other void wrappers: interop exceptions are rewrapped, and a
            // non-OK rc throws after the try.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WriteLog(hObj, note, logType);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        /// <summary>
        /// Repeats the two-argument body with the log type fixed at 6 instead of delegating to it,
        /// so changes to the error handling must be made in both overloads.
        /// </summary>
        public void WriteLog(string note)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_WriteLog(hObj, note, 6);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

		/// <summary>
		/// Highlights the passed conditions inside the document
		/// </summary>
		/// <param name="conditions">Conditions to highlight the passed conditions, e.g. SQRB Value SQRE Flags EQ RB 4 RE</param>
		public void Highlight(string conditions)
        {
            // The conditions string is handed over as is and the library interprets it.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIDoc_Highlight(hObj, conditions);
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        #endregion

        #region destructor
        /// <summary>
        /// Releases hObj at most once. isDisposed guards repeated calls, any exception from the
        /// release is swallowed, and the flag is set even if the release threw, so a failed release
        /// is never tried again.
        /// </summary>
        public override void Dispose()
        {
            if (isDisposed != true)
            {
                try
                {
                    // The return code of the release is ignored.
                    UBIDoc_releaseObject(hObj);
                }
                catch {}
                isDisposed = true;
            }
        }
        #endregion
    }
}
