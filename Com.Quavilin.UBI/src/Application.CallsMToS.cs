/*
 * Forwards each public method to the matching UBIApp_ function on the hObj handle, so callers can
 * drive the client through plain managed calls. Every method follows the same path. It makes the
 * call inside a try block and turns any thrown exception into a UBIRTException that carries the
 * exception text. After the try block, it turns any return code other than ERR_OK into a
 * UBIRCException built from ErrText(). String results are written into a StringBuilder sized by
 * defaultBufferSize, and the call is repeated once when it reports needing more room. Returned
 * handles are wrapped in Cursor, ACL, Group, User or collection objects, and the overloads differ
 * only in the fixed defaults they pass.
 */
using System;
using System.Text;

namespace Com.Quavilin.UBI
{
    /// <summary>
    /// Main Class. This class grants access to all functions of a UBI client
    /// </summary>
    public partial class Application : UBIObject
    {
        #region methods

        /// <summary>
        /// Show dialog by the UBI-Client.
        /// </summary>
        /// <param name="msg">message string that will be displayed on the message box</param>
        /// <param name="type">See MSGBOX_TYPE_XXX constants</param>
        /// <param name="title">The title string that will be displayed on the message box</param>
        /// <returns>Indicates which button was pressed by the user:	See MSGBOX_RET_XXX constants</returns>
        public int MsgBox(string msg, int type, string title)
        {
            // nRetVal receives the pressed-button code through the out parameter. The method
            // returns it only after the call reports ERR_OK, so a failed call never hands this
            // starting value to the caller.
            int nRetVal = 0;
            // Starting at ERR_OK keeps the variable definitely assigned for the check after the
            // try block. The try block either assigns it or throws, so this starting value is
            // never the one that gets checked.
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Type and title go to the call unchanged, with no range check on type. An
                // unsupported type can only show up as a return code other than ERR_OK.
                returnCode = UBIApp_MsgBox(hObj, msg, type, title, out nRetVal);
            }
            catch (System.Exception ex)
            {
                // Any exception thrown by the call is replaced by a UBIRTException holding
                // ex.ToString(). The message therefore keeps the original type name and stack
                // text, but the original exception object is not attached to the new one.
                throw new UBIRTException(ex.ToString());
            }
            // The return-code check sits outside the try block, so the UBIRCException it throws is
            // not caught by the catch above and rewrapped. Callers can therefore tell a reported
            // error code (UBIRCException) from a thrown fault (UBIRTException) by exception type.
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The button code is returned as the raw integer. It is not mapped to an enum or a
            // bool here.
            return nRetVal;
        }

        /// <summary>
        /// Show dialog by the UBI-Client. The message dialog has the type MSGBOX_TYPE_OK: OK button is activated. 
        /// </summary>
        /// <param name="msg">message string that will be displayed on the message box</param>
        /// <param name="title">The title string that will be displayed on the message box</param>
        /// <returns>Indicates which button was pressed by the user:	See MSGBOX_RET_XXX constants</returns>
        public int MsgBox(string msg, string title)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Passes 0 as the type, the same value the one-argument overload uses. MsgBox(msg,
                // title) therefore equals MsgBox(msg, 0, title).
                returnCode = UBIApp_MsgBox(hObj, msg, 0, title, out nRetVal);
            }
            catch (System.Exception ex)
            {
                // Same wrapping as the three-argument form: the original exception survives only
                // as text inside the UBIRTException message.
                throw new UBIRTException(ex.ToString());
            }
            // ErrText() is read right after the failed call returns, before any other call is made
            // through this object.
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// Show dialog by the UBI-Client. The message dialog has no title bar. 
        /// </summary>
        /// <param name="msg">message string that will be displayed on the message box</param>
        /// <param name="type">See MSGBOX_TYPE_XXX constants</param>
        /// <returns>Indicates which button was pressed by the user:	See MSGBOX_RET_XXX constants</returns>
        public int MsgBox(string msg, int type)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // An empty string is sent as the title rather than null. MsgBox(msg, type)
                // therefore equals MsgBox(msg, type, "").
                returnCode = UBIApp_MsgBox(hObj, msg, type, "", out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }


        /// <summary>
        /// Show dialog by the UBI-Client. The message dialog has the type MSGBOX_TYPE_OK: OK button is activated. 
        /// The message dialog has no title bar.
        /// </summary>
        /// <param name="msg">message string that will be displayed on the message box</param>
        /// <returns>Indicates which button was pressed by the user:	See MSGBOX_RET_XXX constants</returns>
        public int MsgBox(string msg)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Applies both defaults, 0 for the type and an empty title. MsgBox(msg) therefore
                // makes exactly the call MsgBox(msg, 0, "") makes.
                returnCode = UBIApp_MsgBox(hObj, msg, 0, "", out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The same raw button code as the other overloads; all four MsgBox forms return
            // through identical code.
            return nRetVal;
        }


        /// <summary>
        /// Delivers the set offline mode (use only offline resources).
        /// </summary>
        /// <returns>Offline mode: true == only use offline resources</returns>
        public bool GetOffline()
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The offline flag arrives as an integer in nRetVal rather than as a bool.
                returnCode = UBIApp_getOffline(hObj, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // Only an exact 1 maps to true. A result of 0, or any other value such as 2 or -1,
            // reads as false.
            return nRetVal == 1;
        }


        /// <summary>
        /// Sets the offline mode.
        /// </summary>
        /// <param name="offline">Offline mode: true == only use local offline resources.</param>
        public void SetOffline(bool offline)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The bool is sent as 1 or 0. SetOffline(true) therefore stores the one value that
                // GetOffline turns back into true.
                returnCode = UBIApp_setOffline(hObj,offline ? 1 : 0);
            }
            catch (System.Exception ex)
            {
                // A fault in the call leaves the caller with only a UBIRTException. Nothing in
                // this class records whether the mode changed before the fault.
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }


        /// <summary>
        /// Download documents, which are found in a tray, for offline use.
        /// </summary>
        /// <param name="files">file name like "Tray="+String.valueOf(1)</param>
        public void OfflineDownload(string files)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // files is passed as is, with no validation or formatting. A selector such as
                // Tray=1 is the caller's to build, and a rejected selector shows up only as a
                // UBIRCException.
                returnCode = UBIApp_OfflineDownload(hObj,files);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }


        /// <summary>
        /// Synchronize - this means upload of local modifications and download increment - 
        /// documents, which are found in a tray, for offline use.
        /// </summary>
        /// <param name="files">file name like "Tray="+String.valueOf(1)</param>
        public void OfflineSynchronize(string files)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Same contract as OfflineDownload and OfflineUpload: one selector string in,
                // nothing out. Success is signalled only by no exception being thrown.
                returnCode = UBIApp_OfflineSynchronize(hObj,files);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }


        /// <summary>
        /// Upload local modifications.
        /// </summary>
        /// <param name="files">file name like "Tray="+String.valueOf(1)</param>
        public void OfflineUpload(string files)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // This class keeps no state between the three offline calls. Each call carries its
                // own selector, so the wrapper itself imposes no order on them.
                returnCode = UBIApp_OfflineUpload(hObj,files);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }


        /// <summary>
        /// Delivers the names of all available pages.
        /// </summary>
        /// <returns>Page names. Empty: no pages available</returns>
        public string[] GetPages()
        {
            // The handle starts as IntPtr.Zero and is filled by the call. It is wrapped only after
            // the return code is checked, so a failed call never reaches the UBICollection
            // constructor.
            IntPtr collPages = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The page names come back as one collection handle, not as strings, so they have
                // to be unpacked below.
                returnCode = UBIApp_getPages(hObj, out collPages);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());

            // Wraps the handle and then copies it item by item into a managed string array.
            // Callers get plain strings and never hold the collection object itself.
            UBICollection coll = new UBICollection(collPages);
            //  has to be converted to a string array
            string[] retVal = new string[coll.GetCount()];
            // GetCount() sizes the array and is evaluated again on every loop test. With no pages
            // the count is 0, the loop body never runs and an empty array is returned rather than
            // null. With a count of 3, indices 0, 1 and 2 are filled.
            for (int i = 0; i < coll.GetCount(); i++)
            {
                // Items are read by zero-based position, so entry i of the result matches item i
                // of the collection.
                retVal[i] = coll.GetItemString(i);
            }
            return retVal;
        }


        /// <summary>
        /// Delivers the picture format of the saved picture. See FORMAT_XXX constants
        /// e.g. FORMAT_JPEG: JPG format is used
        /// </summary>
        /// <returns>The picture format of the saved picture. See FORMAT_XXX constants </returns>
        public int GetPicFormat()
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The format code comes back raw. This method does not map it to the FORMAT_
                // constants.
                returnCode = UBIApp_getPicFormat(hObj, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// Sets the picture format.
        /// </summary>
        /// <param name="picFormat">Picture format of the saved picture</param>
        public void SetPicFormat(int picFormat)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // picFormat is not checked against the FORMAT_ constants here. An unsupported
                // value can only be rejected through the return code, which becomes a
                // UBIRCException.
                returnCode = UBIApp_setPicFormat(hObj, picFormat);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Delivers the name of the printer.
        /// </summary>
        /// <returns>The printdevice name</returns>
        public string GetPrinter()
        {

            // The first attempt uses a buffer of defaultBufferSize characters. This length is what
            // the call is told it may fill.
            int nLenDefBuf = defaultBufferSize;
            // The StringBuilder capacity and nLenDefBuf are always set together, so the length
            // passed to the call matches the room actually allocated.
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // On return, nLenUsedBuf holds the length the value needs, which can be larger
                // than the buffer when the name did not fit.
                returnCode = UBIApp_getPrinter(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                // Retries only when both conditions hold: more room is needed and the call did not
                // report ERR_OK. For example, with a 256-character buffer and a reported need of
                // 300, a 300-character buffer is built and the call is made once more. A need of
                // 200, or an ERR_OK result, skips the retry.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    // The reported length becomes the new size, so the second call is given
                    // exactly the room it asked for.
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    // This is the only retry. If the second call still fails, its return code
                    // reaches the check below and is thrown as a UBIRCException.
                    returnCode = UBIApp_getPrinter(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // Only reached on ERR_OK. It converts whatever the call wrote into the buffer.
            return csValue.ToString();
        }

        /// <summary>
        /// Sets the printer.
        /// </summary>
        /// <param name="deviceName">Set the name of print device</param>
        public void SetPrinter(string deviceName)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // deviceName is forwarded unchanged. Whether the device exists is decided by the
                // called function and reported only through the return code.
                returnCode = UBIApp_setPrinter(hObj, deviceName);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Delivers the printer driver name (e. g. "winspool")
        /// </summary>
        /// <returns>The printer driver name</returns>
        public string GetPrinterDriver()
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Same two-step buffer scheme as GetPrinter: one call with defaultBufferSize
                // characters, then at most one repeat sized from nLenUsedBuf.
                returnCode = UBIApp_getPrinterDriver(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                // Each getter carries its own copy of this retry condition, since no helper is
                // shared. A change to the retry rule has to be repeated in every string getter in
                // this class.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_getPrinterDriver(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The driver name is returned as text, with no further parsing.
            return csValue.ToString();
        }

        /// <summary>
        /// Set the printer driver name
        /// </summary>
        /// <param name="driverName">Set the printer driver name</param>
        public void SetPrinterDriver(string driverName)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // driverName is forwarded unchanged, without checking that it matches anything
                // GetPrinterDriver reported.
                returnCode = UBIApp_setPrinterDriver(hObj, driverName);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Delivers the mask GUID of the current prototyp.
        /// </summary>
        /// <returns>The MaskGUID</returns>
        public string GetProtoMask()
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The mask GUID comes back as text through the same buffer-and-retry path as
                // GetPrinter. No parsing into System.Guid is done, so whatever format the call
                // writes reaches the caller.
                returnCode = UBIApp_getProtoMask(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                // The retry condition matches GetPrinter's, so the retry repeats the call with the
                // same handle and only the larger buffer changes.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_getProtoMask(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// Sets the mask.
        /// </summary>
        /// <param name="mask">Set the GUID of the prototype for the scanning, see getProtoMask()</param>
        public void SetProtoMask(string mask)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The mask is passed as a plain string with no Guid validation. A value read with
                // GetProtoMask can be handed back unchanged.
                returnCode = UBIApp_setProtoMask(hObj, mask);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Delivers the mask GUID of the current query
        /// </summary>
        /// <returns>The MaskGUID</returns>
        public string GetQueryMask()
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Identical to GetProtoMask apart from the function called: one call with the
                // default buffer, then at most one repeat sized from the reported length.
                returnCode = UBIApp_getQueryMask(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                // As in the other getters, a reported length larger than the buffer triggers the
                // retry only together with a return code other than ERR_OK.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_getQueryMask(hObj, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// Sets the mask.
        /// </summary>
        /// <param name="mask">Set the GUID of the database query for the document search</param>
        public void SetQueryMask(string mask)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The query mask string is forwarded unchecked, mirroring SetProtoMask.
                returnCode = UBIApp_setQueryMask(hObj, mask);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Returns the number of the client licenses.
        /// </summary>
        /// <returns>client license count</returns>
        public int GetReaderLicenses()
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The licence count is returned as delivered. A count of 0 is not treated as an
                // error; only a return code other than ERR_OK is.
                returnCode = UBIApp_getReaderLicenses(hObj, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// Get the given key from the given section of the given service inifile.
        /// </summary>
        /// <param name="section">Name of inifile section</param>
        /// <param name="key">Name of inifile key</param>
        /// <param name="defaultValue">Specifies the default return value, if the key can't be found.</param>
        /// <param name="iniType">One of constants INIFILE_UBIREADER..INIFILE_USER.</param>
        /// <param name="userId">(INIFILE_USER only) User context for key query.</param>
        /// <returns>the key value within the user context</returns>
        public string ReadString(string section, string key, string defaultValue, int iniType, int userId)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // All five arguments and the buffer go out in one call. defaultValue is handed to
                // the called function, so this method never substitutes the default itself when a
                // key is missing.
                returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, iniType, userId, csValue, nLenDefBuf, out nLenUsedBuf);
                // On the single retry, the whole lookup is repeated with the same section, key,
                // defaultValue, iniType and userId; only the buffer size changes.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    // If the value is still longer than the new buffer on this second call, there
                    // is no third attempt. A non-OK code from this call ends in a UBIRCException.
                    returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, iniType, userId, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// Get the given key from the given section of the given service inifile. If there is no key with this name then
        /// or it is empty, the value from the context of the current user is returned (INIFILE_USER).
        /// </summary>
        /// <param name="section">Name of inifile section</param>
        /// <param name="key">Name of inifile key</param>
        /// <returns>the key value within the user context</returns>
        public string ReadString(string section, string key, string defaultValue, int iniType)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends -1 as userId, the value this overload uses in place of an explicit user
                // context. ReadString(s, k, d, t) equals ReadString(s, k, d, t, -1).
                returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, iniType, -1, csValue, nLenDefBuf, out nLenUsedBuf);
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    // The retry resends -1 for userId as well, so both attempts ask for the same
                    // context.
                    returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, iniType, -1, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// Get the given key from the given section of the given service inifile. If there is no key with this name then
        /// or it is empty, the value from the context of the current user is returned (INIFILE_USER). 
        /// </summary>
        /// <param name="section">Name of inifile section</param>
        /// <param name="key">Name of inifile key</param>
        /// <returns>the key value within the user context</returns>
        public string ReadString(string section, string key, string defaultValue)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends -1 for both iniType and userId. ReadString(s, k, d) therefore makes the
                // same call as ReadString(s, k, d, -1, -1).
                returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, -1, -1, csValue, nLenDefBuf, out nLenUsedBuf);
                // Same single-retry rule as the other string getters; the -1 values are kept on
                // the repeat.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_ReadString(hObj, section, key, defaultValue, -1, -1, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// Refresh the toolbar of the current user.
        /// </summary>
        public void RefreshMenu()
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends only the handle and returns nothing. Success is shown only by no exception
                // being thrown.
                returnCode = UBIApp_RefreshMenu(hObj);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="dpi">Quality indicator for rasterized result (TIFF)</param>
        /// <param name="pageSize">Quality indicator for rasterized result (TIFF)</param>
        /// <param name="local">Starts synchronized rendering with directly viewable results</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, int dpi, string pageSize, bool local)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // local is sent as 1 or 0, and nRetVal receives the render-job indicator. As with
                // every call here, the indicator is returned only when the code is ERR_OK.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, dpi, pageSize, local ? 1 : 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The job indicator is returned raw, so a caller can compare it with 0 to see whether
            // a render job is still active.
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="pageSize">Quality indicator for rasterized result (TIFF)</param>
        /// <param name="local">Starts synchronized rendering with directly viewable results</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, string pageSize, bool local)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends 300 as the dpi. RenderFile(f, s, d, p, true) therefore equals
                // RenderFile(f, s, d, 300, p, true).
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, 300, pageSize, local ? 1 : 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="dpi">Quality indicator for rasterized result (TIFF)</param>
        /// <param name="local">Starts synchronized rendering with directly viewable results</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, int dpi, bool local)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends an empty string as pageSize, while dpi and local come from the caller.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, dpi, "", local ? 1 : 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="local">Starts synchronized rendering with directly viewable results</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, bool local)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Applies both the dpi default of 300 and an empty pageSize; only local comes from
                // the caller.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, 300, "", local ? 1 : 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// This function renders always in a not synchronized mode.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="dpi">Quality indicator for rasterized result (TIFF)</param>
        /// <param name="pageSize">Quality indicator for rasterized result (TIFF)</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, int dpi, string pageSize)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // local is fixed to 0. This overload and the three that follow never send 1 for
                // it.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, dpi, pageSize, 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="pageSize">Quality indicator for rasterized result (TIFF)</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, string pageSize)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Caller pageSize with dpi 300 and local 0. RenderFile(f, s, d, p) equals
                // RenderFile(f, s, d, 300, p, false).
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, 300, pageSize, 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// This function renders always in a not synchronized mode.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <param name="dpi">Quality indicator for rasterized result (TIFF)</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest, int dpi)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Caller dpi with an empty pageSize and local 0.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, dpi, "", 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// This function renders a document into an alternative file format. The original document
        /// is not changed.<br/>
        /// If a QueryId (GUID) is passed in the source parameter, then the last rendition is downloaded. <br/>
        /// If not, source is a local path, UBIClient starts an automatic rendition.<br/>
        /// <b>After the rendition is completed, the rendition can be explicit downloaded.<br/> 
        /// The function <code> Cursor.FileDownload()</code> will use the original name and perform the downlod to the local
        /// directory of the user.</b> If not a callback function must be used to get the info that the rendition is
        /// completed, using the Cursor.ContainsEvent() and its companions, and then the function
        /// <code> Cursor.FileDownload(String)</code> can be used to download the file. <br/>
        /// If the documents has been opened in Intra.uboffice, the original document will be saved and closed.
        /// This function renders always in a not synchronized mode.
        /// </summary>
        /// <param name="format">The target format. Some formats with integer constants are available from FORMAT_XXX</param>
        /// <param name="source">Document source: GUID or path</param>
        /// <param name="dest">Path for the result</param>
        /// <returns>0 if no render job is active</returns>
        public int RenderFile(string format, string source, string dest)
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Uses all three defaults: dpi 300, empty pageSize and local 0. Across the eight
                // overloads the only defaults are 300, "" and 0, so each overload matches one call
                // to the six-argument form.
                returnCode = UBIApp_RenderFile(hObj, format, source, dest, 300, "", 0, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The same job indicator as the other overloads; none of them waits on the job in
            // managed code.
            return nRetVal;
        }

        /// <summary>
        /// Save all settings to the inifile server (current user context). 
        /// The server context is saved depending on the server configuration (droParam).
        /// </summary>
        public void SaveConfig()
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends only the handle. Which settings are written is decided by the called
                // function, not by state kept in this class.
                returnCode = UBIApp_SaveConfig(hObj);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// The method triggers an adaption of the noise filter in the current connection. 
        /// The noise filter can be specified in the properties of a prototype. 
        /// By this means a transparent picture can be created. 
        /// The method should be called after the first connection or after a prototype has been changed. 
        /// </summary>
        public int GetScanNoise()
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Reads the current noise value into nRetVal. This getter changes nothing on the
                // managed side.
                returnCode = UBIApp_getScanNoise(hObj, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }

        /// <summary>
        /// The method triggers an adaption of the noise filter in the current connection. 
        /// The noise filter can be specified in the properties of a prototype. 
        /// By this means a transparent picture can be created. 
        /// The method should be called after the first connection or after a prototype has been changed. 
        /// </summary>
        /// <param name="noise">The noise value, 0 - 9 </param>
        public void SetScanNoise(int noise)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // noise is forwarded with no range check or clamping. A value outside 0 to 9 is
                // refused only if the call returns an error code.
                returnCode = UBIApp_setScanNoise(hObj, noise);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Get rotation angle used for scanning after scanning.
        /// </summary>
        /// <returns>Scan Rotation. See SCANROT_XXX</returns>
        public int GetScanRotation()
        {
            int nRetVal = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The rotation value is returned as delivered, without conversion to the SCANROT_
                // constants.
                returnCode = UBIApp_getScanRotation(hObj, out nRetVal);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return nRetVal;
        }


        /// <summary>
        /// Set rotation angle used after scanning. Value is in degree: counterclockwise 
        /// (CCW) in 0 - 359; clockwise (CW) in 0 - 900.
        /// </summary>
        /// <param name="scanRot">New Scanrotation. See SCANROT_XXX</param>
        public void SetScanRotation(int scanRot)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // scanRot is forwarded unchecked. Any limit on the angle is enforced only through
                // the returned code.
                returnCode = UBIApp_setScanRotation(hObj, scanRot);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }

        /// <summary>
        /// Search an ACL. 
        /// </summary>
        /// <param name="aclName">Name of ACL</param>
        /// <returns>The requested ACL</returns>
        public ACL SearchACL(string aclName)
        {
            // The handle starts as IntPtr.Zero and is written by the call. It is wrapped only
            // after the return code has been checked.
            IntPtr hACL = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // aclName is forwarded unchanged. Case or spelling rules for the lookup belong to
                // the called function.
                returnCode = UBIApp_SearchACL(hObj, aclName, out hACL);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // A new ACL object is created around the handle on every call. Two searches for the
            // same name therefore give two distinct wrapper objects.
            return new ACL(hACL);
        }

        /// <summary>
        /// Search a group.
        /// </summary>
        /// <param name="grpName">Name of group</param>
        /// <returns>The requested group (may be empty when not found)</returns>
        public Group SearchGroup(string grpName)
        {
            IntPtr hGroup = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The group handle comes back through the out parameter, like the ACL search
                // above.
                returnCode = UBIApp_SearchGroup(hObj, grpName, out hGroup);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // hGroup is not compared with IntPtr.Zero before wrapping. Whatever handle the call
            // returned with ERR_OK, including IntPtr.Zero, goes into the Group constructor, and
            // the caller must allow for an empty Group.
            return new Group(hGroup);
        }

        /// <summary>
        /// Search a user.
        /// </summary>
        /// <param name="usrName">Name of user</param>
        /// <returns>The requested user (may be empty when not found)</returns>
        public User SearchUser(string usrName)
        {
            IntPtr hUser = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Same lookup pattern as SearchGroup, with the user name forwarded unchanged.
                returnCode = UBIApp_SearchUser(hObj, usrName, out hUser);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // As with Group, the handle is wrapped without a zero check, so an ERR_OK result
            // always yields a User object, never null.
            return new User(hUser);
        }

        /// <summary>
        /// Filters user 
        /// </summary>
        /// <param name="orgUnits">a|b|c organization units</param>
        /// <param name="userCondition">expression: predicate="value1" OR predicate="value2"</param>
        /// <param name="schemaCondition">expression: predicate="value1" OR predicate="value2"</param>
        /// <returns>The matching users</returns>
        public Collection<User> FilterUsers(string orgUnits, string userCondition, string schemaCondition)
        {
            IntPtr collUsers = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The three filter strings pass through untouched. Building the a|b|c unit list
                // and the OR expressions is left entirely to the caller.
                returnCode = UBIApp_FilterUsers(hObj, orgUnits, userCondition, schemaCondition, out collUsers);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // Unlike GetPages, the collection handle is not copied into an array. It is handed to
            // Collection<User>, and items are read through that wrapper.
            return new Collection<User>(collUsers);
        }

        /// <summary>
        /// Get all favorites
        /// </summary>
        /// <returns>The favorite users</returns>
        public Collection<User> GetFavorites()
        {
            IntPtr collUsers = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Takes no filter. The result handle goes into the same Collection<User> wrapper
                // as FilterUsers.
                returnCode = UBIApp_GetFavorites(hObj, out collUsers);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Collection<User>(collUsers);
        }

        /// <summary>
        /// Add Favorite
        /// </summary>
        /// <param name="usrName">user name</param>
        /// <param name="orgUnitName">org unit name</param>
        public void AddFavorite(string usrName, string orgUnitName)
        {
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Both names are forwarded unchanged. A missing user or unit can only surface as a
                // UBIRCException built from the return code.
                returnCode = UBIApp_AddFavorite(hObj, usrName, orgUnitName);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
        }


        /// <summary>
        /// This function performs a database query for documents. The database query list will be
        /// presented to the user. If he selects a list entry, the document will be downloaded and displayed.
        /// Not used
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="queryMask">Name of the database query</param>
        /// <param name="conditions">Additional query condition</param>
        /// <returns>Result GUID of sdlQuery. UBIClient needs this GUID for further processing, do not change it.</returns>
        public string SelectDoc(string dbName, string queryMask, string conditions)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The result GUID comes back through the same buffer scheme as the other string
                // getters. Its text is returned verbatim, so it can be passed on to later calls
                // unchanged.
                returnCode = UBIApp_SelectDoc(hObj, dbName, queryMask, conditions, csValue, nLenDefBuf, out nLenUsedBuf);
                // On the retry, the call is repeated with the same dbName, queryMask and
                // conditions; only the buffer is larger.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_SelectDoc(hObj, dbName, queryMask, conditions, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // Returned as written by the call, without trimming or parsing.
            return csValue.ToString();
        }


        /// <summary>
        /// This function performs a database query for documents. The database query list will be
        /// presented to the user. If he selects a list entry, the document will be downloaded and displayed.
        /// Not used
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="queryMask">Name of the database query</param>
        /// <returns>Result GUID of sdlQuery. UBIClient needs this GUID for further processing, do not change it.</returns>
        public string SelectDoc(string dbName, string queryMask)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends an empty conditions string. SelectDoc(db, mask) therefore equals
                // SelectDoc(db, mask, "").
                returnCode = UBIApp_SelectDoc(hObj, dbName, queryMask, "", csValue, nLenDefBuf, out nLenUsedBuf);
                // The retry keeps the empty conditions string, so both attempts send identical
                // arguments.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_SelectDoc(hObj, dbName, queryMask, "", csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }


        /// <summary>
        /// This function performs a database query for documents. The database query list will be
        /// presented to the user. If he selects a list entry, the document will be downloaded and displayed.
        /// Not used.
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="queryMask">Name of the database query</param>
        /// <param name="wantEvent">The event should be trigged when this function is used asyncronously</param>
        /// <param name="conditions">Additional query condition</param>
        /// <returns>Result GUID of sdlQuery. UBIClient needs this GUID for further processing, do not change it.</returns>
        public string SelectDocEx(string dbName, string queryMask, bool wantEvent, string conditions)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // wantEvent is converted to 1 or 0 both here and on the retry, so the two calls
                // always agree on it.
                returnCode = UBIApp_SelectDocEx(hObj, dbName, queryMask, wantEvent ? 1 : 0, conditions, csValue, nLenDefBuf, out nLenUsedBuf);
                // Same single-retry rule: it applies only when the reported length exceeds the
                // buffer and the code is not ERR_OK.
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_SelectDocEx(hObj, dbName, queryMask, wantEvent ? 1 : 0, conditions, csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }

        /// <summary>
        /// This function performs a database query for documents. The database query list will be
        /// presented to the user. If he selects a list entry, the document will be downloaded and displayed.
        /// Not used.
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="queryMask">Name of the database query</param>
        /// <param name="wantEvent">The event should be trigged when this function is used asyncronously</param>
        /// <returns>Result GUID of sdlQuery. UBIClient needs this GUID for further processing, do not change it.</returns>
        public string SelectDocEx(string dbName, string queryMask, bool wantEvent)
        {

            int nLenDefBuf = defaultBufferSize;
            StringBuilder csValue = new StringBuilder(nLenDefBuf);
            int nLenUsedBuf = 0;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Same as the four-argument form with conditions set to an empty string.
                returnCode = UBIApp_SelectDocEx(hObj, dbName, queryMask, wantEvent ? 1 : 0, "", csValue, nLenDefBuf, out nLenUsedBuf);
                if (nLenUsedBuf > nLenDefBuf && returnCode != UBIReturnCode.ERR_OK)
                {
                    nLenDefBuf = nLenUsedBuf;
                    csValue = new StringBuilder(nLenDefBuf);
                    returnCode = UBIApp_SelectDocEx(hObj, dbName, queryMask, wantEvent ? 1 : 0, "", csValue, nLenDefBuf, out nLenUsedBuf);
                }
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return csValue.ToString();
        }


        /// <summary>
        /// Select Folder
        /// </summary>
        /// <param name="filenameSDL">SDL file name</param>
        /// <param name="direct">no local file used</param>
        /// <param name="bUpdate">0=read SDL locally without getting any updates, 1=use the online, 2=use the local</param>
        /// <returns>cursor object</returns>
        public Cursor SelectFolder(string filenameSDL, bool direct, int bUpdate)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // direct becomes 1 or 0, while bUpdate is passed as the int it is. Values other
                // than 0, 1 or 2 are not filtered here.
                returnCode = UBIApp_SelectFolder(hObj, filenameSDL, direct ? 1 : 0, bUpdate, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The cursor handle is wrapped in a new Cursor without an IntPtr.Zero check, just as
            // in the search methods.
            return new Cursor(hCursor);
        }

        /// <summary>
        /// Select Folder
        /// </summary>
        /// <param name="filenameSDL">SDL file name</param>
        /// <param name="bUpdate">0=read SDL locally without getting any updates, 1=use the online, 2=use the local</param>
        /// <returns>cursor object</returns>
        public Cursor SelectFolder(string filenameSDL, int bUpdate)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // direct is fixed to 0. SelectFolder(f, u) therefore equals SelectFolder(f, false,
                // u).
                returnCode = UBIApp_SelectFolder(hObj, filenameSDL, 0, bUpdate, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// Select Folder
        /// </summary>
        /// <param name="filenameSDL">SDL file name</param>
        /// <param name="direct">no local file used</param>
        /// <returns>cursor object</returns>
        public Cursor SelectFolder(string filenameSDL, bool direct)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // bUpdate is fixed to 0. SelectFolder(f, d) therefore equals SelectFolder(f, d,
                // 0).
                returnCode = UBIApp_SelectFolder(hObj, filenameSDL, direct ? 1 : 0, 0, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// Select Folder
        /// </summary>
        /// <param name="filenameSDL">SDL file name</param>
        /// <returns>cursor object</returns>
        public Cursor SelectFolder(string filenameSDL)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Both values are fixed at 0. SelectFolder(f) therefore equals SelectFolder(f,
                // false, 0).
                returnCode = UBIApp_SelectFolder(hObj, filenameSDL, 0, 0, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// This function performs a database query for documents.
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="conditions">Query condition</param>
        /// <returns>cursor object</returns>
        public Cursor SelectQuery(string dbName, string conditions)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // dbName and conditions go through as given. Results are read through the returned
                // Cursor rather than returned here.
                returnCode = UBIApp_SelectQuery(hObj, dbName, conditions, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // A fresh Cursor is built per query, so two calls never share one cursor object.
            return new Cursor(hCursor);
        }

        /// <summary>
        /// This function performs a database query for documents with full SQL capabilities.
        /// This means any number of joined objects can be grouped, summated, etc.
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="SQLstatement">see description!</param>
        /// <param name="where">condition: e.g. obj1.field1 = "Hello"</param>
        /// <returns>cursor object</returns>
        public Cursor SelectSQL(string dbName, string SQLstatement, string where)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // The statement and the where clause are sent as two separate strings. This method
                // neither joins nor escapes them, so quoting inside where, such as "Hello", must
                // already be correct.
                returnCode = UBIApp_SelectSQL(hObj, dbName, SQLstatement, where, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// Same as above but without where condition.
        /// </summary>
        /// <param name="dbName">Name of database (Virtual Folder)</param>
        /// <param name="SQLstatement">see description!</param>
        /// <returns>cursor object</returns>
        public Cursor SelectSQL(string dbName, string SQLstatement)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends an empty where string in place of the condition. SelectSQL(db, sql) equals
                // SelectSQL(db, sql, "").
                returnCode = UBIApp_SelectSQL(hObj, dbName, SQLstatement, "",out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// This function performs a database query on the specified tray. The result is presented to the user.
        /// If he selects an entry, the query result cursor is available by Application.GetActiveQuery().
        /// The result can be moved in or removed from a tray, too.
        /// </summary>
        /// <param name="trayNo">The Tray number. -1, if the User's Tray shouild be selected. -9999 can be used to present to the user a menu to select, which tray he wants to use.</param>
        /// <param name="user">If user is not empty, the system logs in with the specified user and performs the query on this user's trays. In this case, the query result returns a user cursor.</param>
        /// <returns>cursor object</returns>
        public Cursor SelectTray(int trayNo, string user)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // trayNo is sent as is, so the special values -1 and -9999 reach the call
                // unchanged.
                returnCode = UBIApp_SelectTray(hObj, trayNo, user, out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            // The cursor returned here is a new wrapper, separate from any cursor that may be read
            // back through GetActiveQuery.
            return new Cursor(hCursor);
        }

        /// <summary>
        /// Same as above without user
        /// </summary>
        /// <param name="trayNo">The Tray number. -1, if the User's Tray shouild be selected. -9999 can be used to present to the user a menu to select, which tray he wants to use.</param>
        /// <returns>cursor object</returns>
        public Cursor SelectTray(int trayNo)
        {
            IntPtr hCursor = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Sends an empty string as the user. SelectTray(n) therefore makes the same call
                // as SelectTray(n, "").
                returnCode = UBIApp_SelectTray(hObj, trayNo, "", out hCursor);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode,ErrText());
            return new Cursor(hCursor);
        }

        /// <summary>
        /// This function performs an organisation unit and user selection.
        /// </summary>
        /// <param name="groups">Indicator if the just groups should be included</param>
        /// <param name="acl">Indicator if the all users with an specifiy ACL should be selected </param>
        /// <param name="rights">The needed rights for selecting a user/group.</param>
        /// <param name="orgUnits">Indicator if the whole organisation unit un its sub unit structure should be selected</param>
        /// <param name="filter">The filter condition</param>
        /// <param name="title">The dialog title</param>
        /// <returns>The collection which represents the result</returns>
        public string[] SelectUser(bool groups, string acl, string rights, bool orgUnits, string filter, string title)
        {
            IntPtr hCollection = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // Both bools are converted to 1 or 0, and the five strings go through unchanged.
                returnCode = UBIApp_SelectUser(hObj, groups ? 1 : 0, acl, rights, orgUnits ? 1 : 0, filter, title, out hCollection);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode, ErrText());

            // The chosen entries arrive as a collection handle and are copied into a string array
            // with the same loop as GetPages. An empty selection yields an empty array, not null.
            UBICollection coll = new UBICollection(hCollection);
            //  has to be converted to a string array
            string[] retVal = new string[coll.GetCount()];
            for (int i = 0; i < coll.GetCount(); i++)
            {
                retVal[i] = coll.GetItemString(i);
            }
            return retVal;
        }

        /// <summary>
        /// This function performs an organisation unit and user selection.
        /// </summary>
        /// <param name="groups">Indicator if the just groups should be included</param>
        /// <param name="acl">Indicator if the all users with an specifiy ACL should be selected </param>
        /// <param name="rights">The needed rights for selecting a user/group.</param>
        /// <param name="filter">The filter condition</param>
        /// <param name="title">The dialog title</param>
        /// <returns>The collection which represents the result</returns>
        public string[] SelectUser(bool groups, string acl, string rights, string filter, string title)
        {
            IntPtr hCollection = IntPtr.Zero;
            UBIReturnCode returnCode = UBIReturnCode.ERR_OK;
            try
            {
                // orgUnits is fixed to 0. This overload therefore equals the six-argument form
                // with orgUnits set to false.
                returnCode = UBIApp_SelectUser(hObj, groups ? 1 : 0, acl, rights, 0, filter, title, out hCollection);
            }
            catch (System.Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (returnCode != UBIReturnCode.ERR_OK)
                throw new UBIRCException(returnCode, ErrText());

            // Same copy step as above: the count sizes the array, and each item is read by its
            // zero-based index.
            UBICollection coll = new UBICollection(hCollection);
            //  has to be converted to a string array
            string[] retVal = new string[coll.GetCount()];
            for (int i = 0; i < coll.GetCount(); i++)
            {
                retVal[i] = coll.GetItemString(i);
            }
            return retVal;
        }
        #endregion

    }
}
