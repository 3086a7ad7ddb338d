/*
 * Wraps a native document object so that each public method forwards to a matching native
 * function, always passing the shared handle hObj first. Every method runs the same sequence: make
 * the native call inside a try block, rethrow any managed exception from that call as
 * UBIRTException, then turn any return code other than ERR_OK into UBIRCException carrying the
 * code and the text from ErrText(). String getters fill a StringBuilder sized by defaultBufferSize
 * and may call once more with the length the native side reports. Handle getters wrap the returned
 * pointer in Cursor or Collection<Frame>. Shorter overloads fill the omitted arguments with fixed
 * values.
 */
namespace Com.Quavilin.UBI {
    /// <description>
    /// The object container for a UBI document (container class).
    /// </description>
    /// <since>5.0</since>

    public partial class Document : UBIObject {
        /// <description>
        /// Returns the document's db name.
        /// A document can store a name of the database.
        /// (Undocumented API).
        /// </description>
        /// <since>5.0</since>

        public string GetDBName() {
            // The buffer starts at defaultBufferSize characters. The native call reports the
            // length it needs through dataLength, and that length decides whether the single retry
            // below runs.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            // rc starts as ERR_OK so it is assigned before the try block. If the native call
            // returns, it overwrites rc. If the call throws instead, the catch rethrows, so the
            // initial value is never what gets checked.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // bufferSize is passed with sb as its capacity, telling the native side how many
                // characters it may write into the builder.
                rc = UBIDoc_getDBName(hObj, sb, bufferSize, out dataLength);
                // The retry needs both conditions: the reported length must exceed the buffer and
                // the call must have failed. A successful call keeps its first text even if
                // dataLength is larger, and a failure whose length fits goes straight to the error
                // check. For example, with a default of 256 and a failed call reporting 300, the
                // second call gets a 300-character builder.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    // A new, empty builder replaces the old one, so nothing written by the first
                    // call carries over into the returned text.
                    sb = new System.Text.StringBuilder(bufferSize);
                    // This call's rc and dataLength replace the first ones. There is no third
                    // attempt, so if this call also fails, its code is the one thrown below.
                    rc = UBIDoc_getDBName(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                // Any managed exception raised during either native call is rethrown as
                // UBIRTException built from e.ToString(), which keeps the message and stack text.
                // Callers therefore see UBIRTException, never the original exception type.
                throw new UBIRTException(e.ToString());
            }
            // The return-code check sits outside the try block, so the UBIRCException thrown here
            // is not caught and rewrapped by the catch above. ErrText() is read right after the
            // failing call, with no other native call in between.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // On success this returns whatever the native side wrote into the builder. If nothing
            // was written, StringBuilder.ToString gives an empty string rather than null.
            return sb.ToString();
        }

        /// <description>
        /// Sets an undocumented db name.
        /// This is used when adding the document to the database instead of the VOT or DOT.
        /// (Undocumented
        /// API).
        /// </description>
        /// <since>5.0</since>

        public void SetDBName(string DBName) {
            // This setter makes one native call with no buffer handling. DBName is passed through
            // unchanged, including null or empty values, because this method does no validation of
            // its own.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // Only the native return code tells whether the name was accepted. A non-OK code
                // becomes UBIRCException below, and nothing is stored on the managed side.
                rc = UBIDoc_setDBName(hObj, DBName);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Returns the database version of the document.
        /// The database version is set when storing the document in th UBI.
        /// </description>
        /// <since>5.0</since>

        public int GetDBVersion() {
            // db_version is an out argument, so the native call always assigns it before it is
            // read. Every failure path throws, so the initial 0 is never returned.
            int db_version = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // A managed exception here means the call itself could not be made, which is
                // different from the native side reporting an error through rc.
                rc = UBIDoc_getDBVersion(hObj, out db_version);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return db_version;
        }

        /// <description>
        /// Deletes a frame of an eDoc document and rebuilds the source list.
        /// </description>
        /// <param name="frameIndex">
        /// The frame number, starting with 1.
        /// </param>
        /// <since>5.7.0</since>

        public void DeleteFrame(int frameIndex) {
            // frameIndex is forwarded without any range check, so 0, negative or too-large indexes
            // all reach the native side. If it rejects them, the caller gets UBIRCException with
            // the native code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // This mutates the document in place and returns nothing, so success is known only
                // because no exception is thrown.
                rc = UBIDoc_deleteFrame(hObj, frameIndex);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        
        /// <description>
        /// Deletes a page range from the document; cold pages are ignored.
        /// </description>
        /// <param name="from">
        /// First page to be deleted.
        /// </param>
        /// <param name="to">
        /// Last page to be deleted.
        /// </param>
        /// <since>6.2.0</since>

        public void DeletePages(int from, int to) {
            // This is the same native function that the one-argument overload calls, here with a
            // caller-chosen last page.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // from and to are passed in that order, with no swapping or checking, so a
                // reversed range such as from 5, to 2 goes through exactly as given.
                rc = UBIDoc_DeletePages(hObj, from, to);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        
        /// <description>
        /// Deletes pages of the document, the cold pages are ignored.
        /// </description>
        /// <param name="from">
        /// From page to delete.
        /// </param>
        /// <since>6.5</since>

        public void DeletePages(int from) {
            // Differs from DeletePages(from, to) only in the fixed last-page value.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The last page is fixed at 0, so DeletePages(5) makes exactly the same native
                // call as DeletePages(5, 0).
                rc = UBIDoc_DeletePages(hObj, from, 0);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        
        /// <description>
        /// Decrypts the document, if encrypted.
        /// </description>
        /// <param name="password">
        /// The password to decrypt.
        /// It must be the same that was used for encrypting the document.
        /// </param>
        /// <since>6.2.0</since>

        public void Decrypt(string password) {
            // The password string goes straight to the native call and is not kept in any field of
            // this class.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Any failure, whatever its cause, reaches the caller as UBIRCException carrying
                // the native code. This method does not tell causes apart.
                rc = UBIDoc_Decrypt(hObj, password);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Get the original date of the existing disposition sheet.
        /// The format used is "MM/dd/yyyy".
        /// </description>
        /// <since>6.4</since>

        public string GetDispositionTime() {
            // Uses the same grow-once buffer rule as GetDBName. The text is not parsed here, so
            // the date comes back in whatever form the native side writes it.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getDispositionTime(hObj, sb, bufferSize, out dataLength);
                // The retry again needs both an oversized length and a failure code. For example,
                // a failed call reporting 20 against a 16-character default is retried with 20
                // characters, while a successful call reporting 20 is not retried.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getDispositionTime(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Sets the original date of an existing disposition sheet or sets the date in future operator
        /// operation.
        /// The format to be used is "MM/dd/yyyy".
        /// </description>
        /// <param name="dtStr">
        /// A string that contains a date in the format above mentioned.
        /// </param>
        /// <since>6.4</since>

        public void SetDispositionTime(string dtStr) {
            // dtStr is neither parsed nor checked against a date format in this method. Any
            // string, including an empty one, is handed over verbatim.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Format errors, if any, can only come back as a native return code, and that code
                // becomes UBIRCException below.
                rc = UBIDoc_setDispositionTime(hObj, dtStr);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Returns the external unique id.
        /// The external unique ID can be used to identify the new added document.
        /// </description>
        /// <since>6.4</since>

        public string GetDirectUID() {
            // Same buffer protocol as the other string getters: one call at defaultBufferSize,
            // then at most one more call sized exactly to the reported dataLength.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getDirectUID(hObj, sb, bufferSize, out dataLength);
                // If the first call succeeds, its text is returned even when dataLength says more
                // was available. Only a failure with an oversized length triggers the bigger
                // buffer.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getDirectUID(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Sets an external unique id.
        /// This id is used when adding a new document.
        /// In connection with GetDirectUID an external ID can be set by the program or a user before
        /// adding a new document and then resolve the ID during stream processing.
        /// </description>
        /// <param name="uid">
        /// Set new uid.
        /// </param>
        /// <since>6.4</since>

        public void SetDirectUID(string uid) {
            // uid is forwarded unchanged. This method does not check for uniqueness or for any
            // particular format.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The call only hands the value to the native document. Nothing is cached here, so
                // reading it back always goes through GetDirectUID and the native side.
                rc = UBIDoc_setDirectUID(hObj, uid);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Removes an image element from the document.
        /// </description>
        /// <param name="elem">
        /// Discards the image at the given page number. If the parameter is omitted,
        /// the first only image element that belongs to the current page will be discarded.
        /// </param>
        /// <since>5.3</since>

        public void Discard(int elem) {
            // elem goes through as is. Because Discard() below passes 0, Discard(0) and Discard()
            // make the same native call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The image element is removed on the native side. This wrapper keeps no managed
                // copy of the page or element list to update.
                rc = UBIDoc_Discard(hObj, elem);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        /// <exclude/>

        public void Discard() {
            // This is the parameterless form of Discard(int elem), with the element number fixed.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // elem is fixed at 0 here, which is the same call as Discard(0).
                rc = UBIDoc_Discard(hObj, 0);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Returns the stored content type of a document.
        /// </description>
        /// <since>6.2.0</since>

        public string GetContentType() {
            // Another grow-once string getter. The content type comes back as raw text and is not
            // mapped to any managed type.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getContentType(hObj, sb, bufferSize, out dataLength);
                // Retry rule as above: a larger buffer is allocated only when the first call both
                // fails and reports a length beyond the current capacity.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getContentType(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Sets a new content type for the document (used by UBI when storing the document).
        /// </description>
        /// <param name="className">
        /// The document content type as string.
        /// </param>
        /// <since>6.2.0</since>

        public void SetContentType(string className) {
            // The parameter is named className, but it carries the content type string itself and
            // is passed through unchanged.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // There is no buffer here because the string only flows into the native side.
                rc = UBIDoc_setContentType(hObj, className);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Returns the document's type.
        /// A document can be kept in a VOT or in a DOT.
        /// A document that is kept in a DOT cannot be datalogic published.
        /// </description>
        /// <since>5.0</since>

        public int GetDocType() {
            // Returns the raw integer from the native side without mapping it to any named value.
            // The initial 0 is only a placeholder, since a failed call throws before the return.
            int result = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // result is an out argument, so the native call sets it whenever the call returns
                // at all.
                rc = UBIDoc_getDocType(hObj, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return result;
        }

        /// <description>
        /// Gives the opportunity to edit the access control list of this document.
        /// If the extended editor API is available, the extended access control list editor
        /// is started, otherwise only the profiles are allowed to be changed.
        /// </description>
        /// <param name="profilesOnly">
        /// If <B>true</B> only change the profiles. (The call
        /// UBI.setProperty (UBI.PROP_USE_EXT_ACL_EDITOR, 0) might be used instead.
        /// </param>
        /// (Undocumented API).
        /// <since>5.0</since>

        public bool EditACL(bool profilesOnly) {
            // result has no initializer because the out argument assigns it. It is read only after
            // rc has been confirmed as ERR_OK.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The bool becomes 1 or 0 because the native parameter is an int.
                rc = UBIDoc_EditACL(hObj, profilesOnly?1:0, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Only a result of exactly 1 maps to true. A result of 0, or any other value such as 2
            // or -1, gives false.
            return   result == 1;
        }

        /// <exclude/>

        public bool EditACL() {
            // Behaves exactly like EditACL(false), because the profiles flag is fixed at 0.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The hard-coded 0 is the same value that EditACL passes for profilesOnly set to
                // false.
                rc = UBIDoc_EditACL(hObj, 0, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The same exactly-1 test applies, so any other result value counts as false.
            return   result == 1;
        }

        /// <description>
        /// Opens the enhanced access control editor for even better access control of a document.
        /// Instead of creating large lists of users or groups with same rights set profiles are used which
        /// includes a set of rights.
        /// One acl entry can contain multiple profiles and also the extended rights, which adds rights to
        /// the profiles.
        /// The document should have at least one acl entry.
        /// </description>
        /// <param name="profilesOnly">
        /// If <B>true</B> then the list of users inside the enhanced access control editor is
        /// empty.
        /// Only profiles can be selected.
        /// </param>
        /// (Undocumented API).
        /// <since>5.0</since>

        public bool EditCustomACL(bool profilesOnly) {
            // This mirrors EditACL but calls the custom-editor native function, and the out result
            // follows the same rules.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // profilesOnly is converted to 1 or 0 before the native call, in the same way as
                // in EditACL.
                rc = UBIDoc_EditCustomACL(hObj, profilesOnly?1:0, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // true is returned only for a result of exactly 1.
            return   result == 1;
        }

        /// <exclude/>

        public bool EditCustomACL() {
            // Behaves like EditCustomACL(false), because the profiles flag is fixed at 0.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // This fixed 0 is the only difference from the one-argument overload.
                rc = UBIDoc_EditCustomACL(hObj, 0, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return   result == 1;
        }

        /// <description>
        /// Sends an image element of this document to an external image processor if it has an
        /// appropriate 16-Bit info attribute.
        /// UBI searches globally for an appropriate 16 bit info attribute in the object section and in the
        /// image’s section.
        /// </description>
        /// <returns>
        /// Reference of definition of an image (Undocumented API).
        /// In the user's exit see imageInfo (Syntax: imageInfo:HIMAGE). Global variables (HIMAGE)
        /// $(E:__CurrentImage) and $(P:CurrentImage) point to the same memory,
        /// but differ in their type - returns 'integer' and 'string' appropriately. Exit $(UBICROSSREF:EXIT
        /// EditImage").
        /// </returns>
        /// <param name="elem">
        /// An element on a multi-element document page.
        /// Pass 1 to edit the first image.
        /// Pass 2 to edit the second image. Pass 0 to operate on the first displayed image of a multi
        /// element document page or the only image element for a singleelement document page.
        /// </param>
        /// <param name="useExistingViewer">
        /// Pass <B>true</B> to update existing image processor window or <B>false</B> to start another instance of an image processor.
        /// Note that only the MDI-capable image processors can start
        /// a new window or update a new document bitmap in an existing window.
        /// </param>
        /// <param name="displayPage">
        /// If <B>true</B> only display the current page in the collection.
        /// If <B>false</B>
        /// the image processor might implement its own paging.
        /// </param>
        /// <since>5.0</since>

        public nint EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMDI) {
            // hImage is an opaque native handle returned unchanged. This class neither frees nor
            // tracks it after returning it.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The three bools become 1/0 flags in the order useExistingViewer, displayPage,
                // viewMDI. All of them are plain ints, so reordering these arguments would
                // silently swap their meanings.
                rc =  UBIDoc_EditImage(hObj, elem, useExistingViewer?1:0,
                                       displayPage?1:0,
                                       viewMDI?1:0,
                                       out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>

        public nint EditImage(bool useExistingViewer, bool displayPage, bool viewMDI) {
            // This overload passes the caller's three flags but fixes elem at 0.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // elem is fixed at 0, and the remaining flags pass through in the same order as in
                // the full overload.
                rc =  UBIDoc_EditImage(hObj, 0, 
                                       useExistingViewer?1:0,
                                       displayPage?1:0,
                                       viewMDI?1:0,
                                       out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>
        
        public nint EditImage(int elem, bool useExistingViewer, bool displayPage) {
            // This overload keeps the caller's elem and first two flags and drops the viewMDI
            // flag.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // viewMDI is fixed at 0, so EditImage(e, v, d) equals EditImage(e, v, d, false).
                rc =  UBIDoc_EditImage(hObj, elem, 
                                       useExistingViewer?1:0,
                                       displayPage?1:0,
                                       0,
                                       out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>

        public nint EditImage(bool useExistingViewer, bool displayPage) {
            // elem and viewMDI are both fixed at 0, and only the first two flags come from the
            // caller.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // EditImage(v, d) therefore sends elem 0, v, d and 0.
                rc =  UBIDoc_EditImage(hObj, 0, 
                                       useExistingViewer?1:0,
                                       displayPage?1:0,
                                       0,
                                       out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>
        
        public nint EditImage(int elem, bool useExistingViewer) {
            // When the displayPage argument is omitted it defaults to 1, not 0, so these shorter
            // overloads display the current page.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // displayPage is fixed at 1 and viewMDI at 0, so EditImage(2, true) makes the same
                // native call as EditImage(2, true, true, false), sending elem 2 and flags 1, 1,
                // 0.
                rc =  UBIDoc_EditImage(hObj, elem, useExistingViewer?1:0, 1, 0, out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>

        public nint EditImage(bool useExistingViewer) {
            // This is the EditImage(int, bool) form with elem fixed at 0.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // EditImage(true) sends elem 0 and flags 1, 1, 0, the same as EditImage(0, true,
                // true, false).
                rc =  UBIDoc_EditImage(hObj, 0, useExistingViewer?1:0, 1, 0, out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>
        
        public nint EditImage(int elem) {
            // Only elem comes from the caller, and all three flags are fixed.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The fixed flags are useExistingViewer 0, displayPage 1 and viewMDI 0.
                rc =  UBIDoc_EditImage(hObj, elem, 0, 1, 0, out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }
        /// <exclude/>

        public nint EditImage() {
            // This is the fully defaulted form of EditImage.
            nint hImage = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // EditImage() sends elem 0 with flags 0, 1 and 0, the same call as EditImage(0,
                // false, true, false).
                rc =  UBIDoc_EditImage(hObj, 0, 0, 1, 0, out hImage);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return hImage;
        }

        /// <description>
        /// Allows to edit the indices of a document.
        /// The user can add and remove documents certain indices using the SELECT command.
        /// </description>
        /// <param name="indexMask">
        /// If the indexMask is not a null pointer it will be used as the default
        /// index mask for the edit dialog.
        /// </param>
        /// <returns>
        /// <B>true</B> if the operation was successful.
        /// </returns>
        /// <since>6.2.0</since>

        public bool EditIndex(string indexMask) {
            // result has no initializer because the out argument fills it. It is read only after
            // rc has passed the check below.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // indexMask is forwarded as given. A null value is not replaced with an empty
                // string here.
                rc = UBIDoc_EditIndex(hObj, indexMask, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The dialog counts as successful only when result is exactly 1. Any other value
            // returns false rather than throwing.
            return   result == 1;
        }

        /// <description>
        /// Opens the configured revision editor.
        /// (Undocumented API).
        /// </description>
        /// <since>5.2</since>

        public void EditRevisions() {
            // Beyond the handle it takes no input and returns no value, so success is signalled
            // only by the absence of an exception.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Any non-OK code from the editor call becomes UBIRCException below.
                rc = UBIDoc_EditRevisions(hObj);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Encrypts the document to be stored later on.
        /// </description>
        /// <param name="profile">
        /// The name of the profile that should be used
        /// for encryption.
        /// If a password is specified, pass an empty string
        /// or NULL.
        /// </param>
        /// <param name="password">
        /// A password for encrypting the document e.g. a debit
        /// note (only permitted for triple data).
        /// </param>
        /// <since>6.2.0</since>

        public void Encrypt(string profile, string password) {
            // profile and password are both forwarded unchanged. This method does not enforce
            // choosing one or the other, which is left to the native side.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The document is changed in place on the native side, and no managed state here
                // records that it is encrypted.
                rc = UBIDoc_Encrypt(hObj, profile, password);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        /// <exclude/>
        
        public void Encrypt(string profile) {
            // This is the Encrypt form without a password argument.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // An empty string, not null, is sent as the password, so Encrypt(p) makes the same
                // native call as Encrypt(p, "").
                rc = UBIDoc_Encrypt(hObj, profile, "");
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Returns the filename of an external picture for multi-element documents.
        /// For single-element documents the filename in the selected variable (SHOW command) will be
        /// returned otherwise an empty string.
        /// </description>
        /// <since>5.0</since>

        public string EvalLinkName() {
            // Same grow-once string protocol as the other getters. An empty result is a normal
            // success value, not an error.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_EvalLinkName(hObj, sb, bufferSize, out dataLength);
                // The buffer is enlarged only when the first call fails with an oversized
                // dataLength. A success is returned at the first size.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_EvalLinkName(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }
        
        /// <description>
        /// Export the text frames of the active page to an XML file.
        /// </description>
        /// <param name="xmlFile">
        /// The absolute path of the XML file.
        /// </param>
        /// <param name="refPagePath">
        /// Path to a reference page that is expected to contain the labels of the text frames
        /// to be imported. Values: a virtual document path, e.g. "$/templates/usrdefs.fbe", or an absolute
        /// file system path, e.g. "C:/test/templates/usrdefs.fbe"
        /// </param>
        /// <param name="quality">
        /// Quality of the source data : 0=trial version, 1=good quality - data source, //2=excellent data source.
        /// </param>
        /// <since>5.7.0</since>

        public void ExportTextFramesToXML(string xmlFile, string refPagePath, int quality) {
            // All three arguments are forwarded as given. quality is not range-checked here, so
            // any integer reaches the native side.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The output file is written on the native side, and any I/O or path failure shows
                // up only as a non-OK return code.
                rc = UBIDoc_ExportTextFramesToXML(hObj, xmlFile, refPagePath, quality);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        /// <exclude/>

        public void ExportTextFramesToXML(string xmlFile, string refPagePath) {
            // This is the form of ExportTextFramesToXML without a quality argument.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // quality is fixed at 0, so this overload equals ExportTextFramesToXML(xmlFile,
                // refPagePath, 0).
                rc = UBIDoc_ExportTextFramesToXML(hObj, xmlFile, refPagePath, 0);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        
        /// <description>
        /// The virtual file date.
        /// </description>
        /// <since>5.0</since>

        public string GetFileDate() {
            // The date is returned as native text through the usual buffer-and-retry pattern and
            // is not converted to DateTime.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFileDate(hObj, sb, bufferSize, out dataLength);
                // One retry at most, and only when the first call fails with a length larger than
                // the buffer.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFileDate(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Gets the url of the document.
        /// The document must be stored to eCM.
        /// </description>
        /// <returns>
        /// file full name
        /// </returns>
        /// <since>5.0</since>

        public string GetFileFullName() {
            // Same getter pattern. If the native side cannot supply a name, the result is a
            // UBIRCException rather than an empty string.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFileFullName(hObj, sb, bufferSize, out dataLength);
                // The second call's outcome is final. A second failure is thrown together with
                // ErrText().
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFileFullName(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Returns the virtual file name.
        /// </description>
        /// <returns>
        /// file name
        /// </returns>
        /// <since>5.0</since>

        public string GetFileName() {
            // Same grow-once string getter, returning whatever name text the native side writes.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFileName(hObj, sb, bufferSize, out dataLength);
                // The condition needs a failure code, so a truncated but successful first result
                // is returned as is.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFileName(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Returns the virtual filepath.
        /// </description>
        /// <since>5.0</since>

        public string GetFilePath() {
            // The path comes back as native text with no normalization or separator conversion on
            // the managed side.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFilePath(hObj, sb, bufferSize, out dataLength);
                // The retry rule is the same as in the other string getters.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFilePath(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Gets the size of the document.
        /// The document must be stored to eCM.
        /// </description>
        /// <returns>
        /// file size.
        /// </returns>
        /// <since>5.0</since>

        public int GetFileSize() {
            // The size is the native int passed back through the out argument and returned
            // unchanged. The initial 0 is never returned, since failures throw.
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // A failed call never yields a size of 0; it throws UBIRCException instead.
                rc = UBIDoc_getFileSize(hObj, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return result;
        }

        /// <description>
        /// The virtual file time.
        /// </description>
        /// <since>5.0</since>

        public string GetFileTime() {
            // The time is returned as native text and is not parsed, like GetFileDate.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFileTime(hObj, sb, bufferSize, out dataLength);
                // The usual retry condition applies: both an oversized dataLength and a failure
                // code are needed.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFileTime(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Gets the folders of the document.
        /// The documnt must be stored again when new folders are set.
        /// </description>
        /// <param name="tableName">
        /// Database for eCM.
        /// </param>
        /// <returns>
        /// The cursor for folders {userid: Long, folderid: Long, subid:
        /// Undocumented API.
        /// folderbook: Boolean, name: String, validfrom: String, validtill:String}
        /// </returns>
        /// <since>5.1</since>

        public Cursor GetFolders(string tableName) {
            // The out argument supplies the handle, and the Zero initializer is overwritten
            // whenever the call returns.
            nint hArray = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // tableName is forwarded unchanged to select where folders are looked up.
                rc = UBIDoc_getFolders(hObj, tableName, out hArray);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The handle is wrapped without a null or Zero check, so this method always returns a
            // new Cursor object and never returns null itself.
            return new Cursor(hArray);
        }

        /// <description>
        /// Returns the format name of this document.
        /// The format name is the name of the application program
        /// that supports this document.
        /// </description>
        /// <since>5.0</since>

        public string GetFormatName() {
            // Same buffer protocol. The format name is plain text from the native side.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getFormatName(hObj, sb, bufferSize, out dataLength);
                // The builder is enlarged only after a failure that reports a longer length.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getFormatName(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Sets the format name of this document.
        /// The format name should be set to the name of the application program.
        /// </description>
        /// <since>5.0</since>

        public void SetFormatName(string format) {
            // format is forwarded unchanged, with no check on its content.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // The value lives only on the native side, so GetFormatName reads it back from
                // there.
                rc = UBIDoc_setFormatName(hObj, format);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Gets the cursor for the index variables.
        /// </description>
        /// <returns>
        /// The cursor for the index variables {index name: string}
        /// or <code> null </code> if no document is selected.
        /// </returns>
        /// <since>5.0</since>

        public Cursor GetCursor() {
            // The handle comes from the out argument. Whatever the native call returns, including
            // a zero handle, is wrapped below.
            nint hArray = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_GetCursor(hObj, out hArray);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // A new Cursor is built on every call, so two calls give two separate wrapper objects.
            // This method itself never returns null.
            return new Cursor(hArray);
        }

        /// <description>
        /// Gets the length of the specified field in the document.
        /// </description>
        /// <param name="fldName">
        /// The name of the field.
        /// If all (*), then the total length of all fields.
        /// </param>
        /// <returns>
        /// The length.
        /// </returns>
        /// <since>5.0</since>

        public int GetFieldLen(string fldName) {
            // The length is returned as the native int unchanged. Failures throw instead of
            // returning 0.
            int result = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // fldName is passed through unchanged, so any special marker for all fields is
                // interpreted only by the native side.
                rc = UBIDoc_GetFieldLen(hObj, fldName, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return result;
        }

        /// <description>
        /// Gets the text frames on the active page.
        /// </description>
        /// <returns>
        /// List of {text: String,
        /// x1: Integer,
        /// y1: Integer,
        /// w1: Integer,
        /// h1: Integer}
        /// </returns>
        /// <since>5.7.0</since>

        public Collection<Frame> GetFrames() {
            // The out argument provides a handle to the native list of frames.
            nint hArray = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            
            try {
                rc = UBIDoc_getFrames(hObj, out hArray);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // The handle is wrapped as a Collection<Frame> rather than a Cursor, with no null
            // check, so a collection object is always returned on success.
            return new Collection<Frame>(hArray);
        }

        /// <description>
        /// Returns the property, or an item inside an array property.
        /// Note: document.getProperty("currentpage") provides access to the current page number.
        /// </description>
        /// <param name="propName">
        /// name of property.
        /// </param>
        /// <param name="arrayIndex">
        /// If property is not an array xor the value is not initialized, 0 will be returned.
        /// If property is an array and
        /// value is initialized then the item at index arrayIndex is returned. array starts at 1.
        /// </param>
        /// <returns>
        /// Value of requested property as string.
        /// The transformation ANSI -> Unicode follows the defined conversion specification
        /// of the server.
        /// </returns>
        /// <since>5.0</since>

        public string GetProperty(string propName, int arrayIndex) {
            // Grow-once string getter with two lookup keys, propName and arrayIndex.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The property name and index go into the first call, and the same values are
                // repeated on the retry below.
                rc = UBIDoc_GetProperty(hObj, propName, arrayIndex, sb, bufferSize, out dataLength);
                // The retry resends propName and arrayIndex unchanged, so both calls ask for the
                // same item and only the buffer differs.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_GetProperty(hObj, propName, arrayIndex, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }
        /// <exclude/>

        public string GetProperty(string propName) {
            // This is the GetProperty form without an arrayIndex argument.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // arrayIndex is fixed at 0, so GetProperty("currentpage") makes the same call as
                // GetProperty("currentpage", 0).
                rc = UBIDoc_GetProperty(hObj, propName, 0, sb, bufferSize, out dataLength);
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_GetProperty(hObj, propName, 0, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Returns the property, or an item inside an array property.
        /// Note: document.getProperty("currentpage") provides access to the current page number.
        /// </description>
        /// <param name="propName">
        /// name of property.
        /// </param>
        /// <param name="arrayIndex">
        /// If property is not an array xor the value is not initialized, 0 will be returned.
        /// If property is an array and
        /// value is initialized then the item at index arrayIndex is returned. array starts at 1.
        /// </param>
        /// <returns>
        /// Value of requested property as string.
        /// The value is NOT changed concerning the defined conversion specification
        /// of the server.
        /// </returns>
        /// <since>5.0</since>

        public string GetPropertyU(string propName, int arrayIndex) {
            // This has the same shape as GetProperty but calls UBIDoc_GetPropertyU, so the two
            // differ only in which native function fills the buffer.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_GetPropertyU(hObj, propName, arrayIndex, sb, bufferSize, out dataLength);
                // The retry rule and the argument repetition are the same as in GetProperty.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_GetPropertyU(hObj, propName, arrayIndex, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }
        /// <exclude/>

        public string GetPropertyU(string propName) {
            // This is the GetPropertyU form without an arrayIndex argument.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // arrayIndex is fixed at 0, matching GetPropertyU(propName, 0).
                rc = UBIDoc_GetPropertyU(hObj, propName, 0, sb, bufferSize, out dataLength);
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_GetPropertyU(hObj, propName, 0, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }
        
    /// <description>
    /// Gets a zone from the SOURCE. Usually there are many zones available on a single source.
    /// If no coarse zone is found, then the call is forwarded to doc.getVariable.
    /// The corresponding zones label, x, y, width and height are automatically found and the content of the 
    /// zone filled into the field. Note: x, y, w, h have to be equal to those of the zone given by eCM or 
    /// SCAN template creation. Note:This SDK call is working for doctype VOT and DOT.
    /// </description>
    /// <param name="fldName">
    /// The field name (if empty "", then doc.getVariable is called).
    /// </param>
    /// <param name="x">
    /// Horizontal pos.
    /// </param>
    /// <param name="y">
    /// Vertical pos.
    /// </param>
    /// <param name="wx">
    /// Width.
    /// </param>
    /// <param name="wy">
    /// height.
    /// </param>
    /// <param name="pageID">
    /// Page ID.
    /// </param>
    /// <returns>
    /// The string specified getable via variable label.
    /// </returns>
    /// <since>6.5</since>
        
        public string GetTextFrame(string fldName, int x, int y, int wx, int wy, int pageID) {
            // Grow-once string getter with seven lookup arguments, all forwarded without checks,
            // including an empty fldName.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // The coordinates and pageID are sent as given. This method does no bounds or sign
                // checking.
                rc = UBIDoc_GetTextFrame(hObj, fldName, x, y, wx, wy, pageID, sb, bufferSize, out dataLength);
                // On the retry all seven lookup arguments are repeated, and only sb and bufferSize
                // change, so both calls address the same frame.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_GetTextFrame(hObj, fldName, x, y, wx, wy, pageID, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Gets a cursor for the variables in the document.
        /// </description>
        /// <param name="tableName">
        /// name of table, for SELECT see option -S.
        /// </param>
        /// <param name="variableName">
        /// Name of variable or list of variables separated with ":".
        /// Usable placeholders: (?, ?* ?+).
        /// </param>
        /// <returns>
        /// A cursor instance or <code> null </code> if no document is selected.
        /// </returns>
        /// <since>5.0</since>

        public Cursor GetVariableCursor(string tableName, string variableName) {
            // The handle comes from the out argument and is wrapped below whatever its value.
            nint hArray = System.IntPtr.Zero;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // tableName and variableName are both forwarded unchanged, so any pattern syntax
                // in variableName is handled natively.
                rc = UBIDoc_GetVariableCursor(hObj, tableName, variableName, out hArray);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // A Cursor is always constructed on success, so this method itself never returns null.
            return new Cursor(hArray);
        }

        /// <description>
        /// Gets the write state of this document object.
        /// </description>
        /// <returns>
        /// write state of document:
        /// WRITE_STATE_ORIGINAL WRITE_STATE_MODIFIED WRITE_STATE_APPENDED
        /// </returns>
        /// <since>5.1</since>

        public int GetWriteState() {
            // The write state is the raw native int, not mapped to named constants here. Failures
            // throw rather than returning 0.
            int result = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                // result is filled by the out argument whenever the native call returns.
                rc = UBIDoc_GetWriteState(hObj, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return result;
        }

        /// <description>
        /// returns the hexadecimal unique id.
        /// </description>
        /// <since>5.0</since>

        public string GetHexUID() {
            // Same grow-once getter. The hex text is returned as written and is not parsed into a
            // number.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getHexUID(hObj, sb, bufferSize, out dataLength);
                // As in the other getters, the buffer grows only when a failed call reports a
                // longer length.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getHexUID(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Import the text frames from an XML file without processing all the integrated multipage frames.
        /// </description>
        /// <param name="xmlFile">
        /// The absolute path of the XML file.
        /// </param>
        /// <param name="pageNo">
        /// The number of the page for which the import gets performed.
        /// Pages are counted from 1. Negative page numbers count from the end of the document.
        /// </param>
        /// <param name="refPagePath">
        /// Path to a reference page that is expected to contain the labels of the text frames
        /// to be imported.
        /// Values: * a virtual document path, e.g.
        /// "$/templates/usrdefs.fbe"
        /// * an absolute file system path, e.g. "C:/test/templates/usrdefs.fbe"
        /// </param>
        /// <since>6.5</since>

        public void ImportTextFramesFromXML(string xmlFile, int pageNo, string refPagePath) {
            // xmlFile, pageNo and refPagePath are forwarded unchanged.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // pageNo goes through as is, including negative values, so no conversion from
                // end-relative numbering happens on the managed side.
                rc = UBIDoc_ImportTextFramesFromXML(hObj, xmlFile, pageNo, refPagePath);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <description>
        /// Indexes the document.
        /// </description>
        /// <param name="indexMask">
        /// mask for indices.
        /// </param>
        /// <returns>
        /// <B>true</B> if the operation was successful.
        /// </returns>
        /// <since>5.0</since>

        public bool Index(string indexMask) {
            // result is assigned by the out argument and read only after the rc check.
            int result;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // indexMask is passed unchanged, with no null replacement.
                rc = UBIDoc_Index(hObj, indexMask, out result);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Indexing counts as successful only for a result of exactly 1. Any other value
            // returns false, while native errors throw.
            return   result == 1;
        }

        /// <description>
        /// Gets the default index form mask of the document.
        /// The default index form mask defines the way how the index form is called.
        /// </description>
        /// <since>5.9.4</since>

        public string GetIndexForm() {
            // Same buffer-and-retry pattern, returning the mask text as the native side writes it.
            int bufferSize = defaultBufferSize;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            int dataLength = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try {
                rc = UBIDoc_getIndexForm(hObj, sb, bufferSize, out dataLength);
                // The retry happens only on a failed first call whose dataLength exceeds the
                // buffer.
                if (dataLength > bufferSize  &&  rc != UBIReturnCode.ERR_OK) {
                    bufferSize = dataLength;
                    sb = new System.Text.StringBuilder(bufferSize);
                    rc = UBIDoc_getIndexForm(hObj, sb, bufferSize, out dataLength);
                }
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return sb.ToString();
        }

        /// <description>
        /// Sets the default index form mask of the document.
        /// The default index form mask defines the way how the index form is called.
        /// </description>
        /// <since>5.9.4</since>

        public void SetIndexForm(string mask) {
            // mask is forwarded unchanged, and there is no managed copy to keep in sync with
            // GetIndexForm.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // Any rejection of the mask comes back as a non-OK code and is thrown below.
                rc = UBIDoc_setIndexForm(hObj, mask);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }
        
        /// <description>
        /// Copies a cold page that is selected by its UID to a specified page.
        /// </description>
        /// <param name="refUID">
        /// Hex UID of the referenced cold page.
        /// </param>
        /// <param name="before">
        /// Specifies whether to insert the cold page before or after the currently selected page.
        /// Values: 0(after), 1(before).
        /// </param>
        /// <since>6.2.0</since>
        
        public void InsertColdPage(string refUID, int before) {
            // before is an int rather than a bool, and values other than 0 and 1 are not rejected
            // here. They reach the native side unchanged.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try {
                // refUID is forwarded as given, without any hex-format check on the managed side.
                rc = UBIDoc_InsertColdPage(hObj, refUID, before);
            } catch (System.Exception e) {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

    }
}
