/*
 * Exposes the application handle hObj to .NET through instance methods that each make one native
 * UBIApp_ call and turn its output into managed values. Every method takes the same path: make the
 * call inside a try, rethrow any managed exception from it as UBIRTException, then throw
 * UBIRCException with the return code and ErrText() when the code is not ERR_OK. Text results pass
 * through a StringBuilder sized to defaultBufferSize, with at most one retry at
 * the size the native side reports. List results arrive as a pointer that UBICollection copies
 * into a string array or that Collection<T> wraps, and integer flags map to Boolean as 1 and 0.
 * The class is partial and derives from UBIObject; every method reads the shared hObj and keeps no
 * state of its own between calls.
 */
namespace Com.Quavilin.UBI
{
    using System;
    using System.Text;

    public partial class Application:UBIObject
        {
        /// <summary>
        /// Copies the native list for dbName into a new string array. An empty list gives an empty
        /// array, never null, because the array is sized from GetCount().
        /// </summary>
        public string[] Fields(string dbName)
        {
          // Holds the collection pointer the native call writes. If the call throws, the catch
          // rethrows before the pointer is read, so IntPtr.Zero never reaches UBICollection.
          IntPtr bufSizeCol = IntPtr.Zero;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              // Any managed exception raised while calling into native code, such as a missing
              // entry point, is caught below. The same wrapping is repeated in every method of the
              // class.
              rc = UBIApp_Fields(this.hObj, dbName, out bufSizeCol);
          }
          catch (Exception ex)
          {
            // Only the text of the original exception is passed on, as type, message and stack
            // trace, so callers catch UBIRTException rather than the original exception type.
            throw new UBIRTException(ex.ToString());
          }
          // The return code is checked outside the try, so the UBIRCException thrown here is never
          // caught and rewrapped as UBIRTException.
          if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());

          // GetCount() is evaluated once for the array size and again on every pass of the loop,
          // so it must return the same count throughout or the loop and the array would disagree.
          UBICollection aCol = new UBICollection(bufSizeCol);
          string[] aStrArray = new string[aCol.GetCount()];
          for (int i = 0; i < aCol.GetCount(); i++)
          {
            // Items are copied in index order, so aStrArray[i] matches item i of the native list.
            // With three items the loop reads indexes 0, 1 and 2 and stops when i reaches 3.
            aStrArray[i] = aCol.GetItemString(i);
          }
            return aStrArray;
        }
        /// <summary>
        /// Returns the text the native create-dialog call writes for defaultName. It uses the same
        /// grow-once buffer rule as every other text getter in this class.
        /// </summary>
        public string FileCreateDlg(string defaultName)
        {
            // Starts at the shared default capacity, and bufLen is passed next to the buffer so
            // the native side knows its size. The native side reports the size it needs in
            // bufNeeded.
            int bufLen = defaultBufferSize;
            StringBuilder buf = new StringBuilder(bufLen);

            int bufNeeded = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
              rc = UBIApp_FileCreateDlg(this.hObj, defaultName, buf, bufLen, out bufNeeded);
              // The retry runs only when the call both failed and reported a larger size. For
              // example, with bufLen 256 and bufNeeded 400 a second call gets a 400-character
              // buffer. If the call returns ERR_OK, no retry happens whatever bufNeeded says. A
              // second failure is not retried and falls through to the return-code check.
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                bufLen = bufNeeded;
                // A new StringBuilder is created at the new size so that the buffer marshalled to
                // native code is as large as the bufLen passed beside it.
                buf = new StringBuilder(bufLen);
                rc = UBIApp_FileCreateDlg(this.hObj, defaultName, buf, bufLen, out bufNeeded);
              }
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            // Reached only after ERR_OK, so the text comes from the call that succeeded, either
            // the first call or the single retry.
            return buf.ToString();
        }
      /// <summary>
      /// Behaves like FileCreateDlg(string) but passes the wildcard pattern *.* as the default
      /// name. The retry logic is duplicated, so a change to one overload has to be made in the
      /// other.
      /// </summary>
      public string FileCreateDlg()
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_FileCreateDlg(this.hObj, "*.*", buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_FileCreateDlg(this.hObj, "*.*", buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Returns the raw Int32 from the native getter without any range check. The value 0 that
      /// aVal starts with is only returned if the native call itself wrote 0.
      /// </summary>
      public Int32 GetFileLoadMode()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getFileLoadMode(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return aVal;
      }
      /// <summary>
      /// loadMode is passed through unchanged. A value the native side rejects shows up only as a
      /// non-OK return code, and therefore as a UBIRCException.
      /// </summary>
      public void SetFileLoadMode(Int32 loadMode)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setFileLoadMode(this.hObj, loadMode);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Works like FileCreateDlg(string), but for the open-dialog entry point, and uses the same
      /// one-retry buffer rule.
      /// </summary>
      public string FileOpenDlg(string defaultName)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_FileOpenDlg(this.hObj, defaultName, buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_FileOpenDlg(this.hObj, defaultName, buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Passes *.* as the default name, just as the parameterless FileCreateDlg does, and repeats
      /// the same retry block.
      /// </summary>
      public string FileOpenDlg()
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_FileOpenDlg(this.hObj, "*.*", buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_FileOpenDlg(this.hObj, "*.*", buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Returns the text the native side produces for fileName. Text longer than defaultBufferSize
      /// arrives whole only if the first call fails and reports the size it needs.
      /// </summary>
      public string FileText(string fileName)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
            rc = UBIApp_FileText(this.hObj, fileName, buf, bufLen, out bufNeeded);
            if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
            {
              bufLen = bufNeeded;
              buf = new StringBuilder(bufLen);
              rc = UBIApp_FileText(this.hObj, fileName, buf, bufLen, out bufNeeded);
            }
          }
          catch (Exception ex)
          {
            throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// commit is converted to 1 for true and 0 for false, because the native call takes an
      /// integer. taStr is passed through as given.
      /// </summary>
      public void FinishTransaction(string taStr, Boolean commit)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          // The ternary is the only conversion made here; there is no check that taStr refers to
          // an open transaction.
          rc = UBIApp_FinishTransaction(this.hObj, taStr, commit?1:0);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// tableName, folderId and aclName go straight to the native call without a check here. A
      /// null string is marshalled as a null pointer, as usual for Platform Invoke string
      /// parameters.
      /// </summary>
      public void SetFolderACL(string tableName, string folderId, string aclName)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setFolderACL(this.hObj, tableName, folderId, aclName);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Returns the native rights text for the folder in tableName, identified by folderId, using
      /// the growable buffer. The text is returned as one string, and no parsing happens here.
      /// </summary>
      public string GetFolderRights(string tableName, string folderId)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
            rc = UBIApp_getFolderRights(this.hObj, tableName, folderId, buf, bufLen, out bufNeeded);
            if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
            {
              bufLen = bufNeeded;
              buf = new StringBuilder(bufLen);
              rc = UBIApp_getFolderRights(this.hObj, tableName, folderId, buf, bufLen, out bufNeeded);
            }
          }
          catch (Exception ex)
          {
            throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Uses the same copy from collection to array as Fields, but takes no database argument. An
      /// empty native list gives a zero-length array.
      /// </summary>
      public string[] GetFolders()
      {
        IntPtr bufSizeCol = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getFolders(this.hObj, out bufSizeCol);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        UBICollection aCol = new UBICollection(bufSizeCol);
        string[] aStrArray = new string[aCol.GetCount()];
        for (int i = 0; i < aCol.GetCount(); i++)
        {
          aStrArray[i] = aCol.GetItemString(i);
        }
        return aStrArray;
      }
      /// <summary>
      /// Follows the same pattern as GetFolders, with the forms entry point. Each call builds a new
      /// array, so changes the caller makes to it do not affect later calls.
      /// </summary>
      public string[] GetForms()
      {
        IntPtr bufSizeCol = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getForms(this.hObj, out bufSizeCol);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        UBICollection aCol = new UBICollection(bufSizeCol);
        string[] aStrArray = new string[aCol.GetCount()];
        for (int i = 0; i < aCol.GetCount(); i++)
        {
          aStrArray[i] = aCol.GetItemString(i);
        }
        return aStrArray;
      }
      /// <summary>
      /// Returns the full-text options as one string. SetFullTextOptions takes the same form, so
      /// text read here can be edited and written back unchanged in shape.
      /// </summary>
      public string GetFullTextOptions()
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
            // Uses the same grow-once rule, so options text longer than the default buffer needs a
            // failing first call that reports bufNeeded.
            rc = UBIApp_getFullTextOptions(this.hObj, buf, bufLen, out bufNeeded);
            if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
            {
              bufLen = bufNeeded;
              buf = new StringBuilder(bufLen);
              rc = UBIApp_getFullTextOptions(this.hObj, buf, bufLen, out bufNeeded);
            }
          }
          catch (Exception ex)
          {
            throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// ftOptions is passed as given. An invalid value surfaces only through the native return
      /// code.
      /// </summary>
      public void SetFullTextOptions(string ftOptions)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setFullTextOptions(this.hObj, ftOptions);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Returns the rights text for aclName from the native side, using the same buffer growth as
      /// the other text getters.
      /// </summary>
      public string GetACLRights(string aclName)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_GetACLRights(this.hObj, aclName, buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_GetACLRights(this.hObj, aclName, buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Passes context and oldID to the native call and returns the Int32 it writes back. This
      /// code enforces no relation between oldID and the result.
      /// </summary>
      public Int32 GetUniqueID(string context, Int32 oldID)
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_GetUniqueID(this.hObj, context, oldID, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());

        return aVal;
      }
      /// <summary>
      /// Wraps the returned handle in a new User on every call, so two calls for the same userNr
      /// give two separate User objects. A User is built only after ERR_OK, never from a failed
      /// call.
      /// </summary>
      public User GetUser(Int32 userNr)
      {
        IntPtr hUser = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_GetUser(this.hObj, userNr, out hUser);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return new User(hUser);
      }
      /// <summary>
      /// Unlike the string-list methods, the pointer is handed unread to Collection&lt;Group&gt;,
      /// so its items are produced by that wrapper rather than copied here.
      /// </summary>
      public Collection<Group> GetGroups()
      {
        IntPtr hCol = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getGroups(this.hObj, out hCol);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return new Collection<Group>(hCol);
      }
      /// <summary>
      /// Returns the native noise setting as a raw Int32, with no range check on either side of the
      /// call.
      /// </summary>
      public Int32 GetImageNoise()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getImageNoise(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return aVal;
      }
      /// <summary>
      /// noise is forwarded without validation. A rejected value becomes a UBIRCException carrying
      /// the return code.
      /// </summary>
      public void SetImageNoise(Int32 noise)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setImageNoise(this.hObj, noise);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Returns the raw rotation value from the native getter and does not convert it to degrees
      /// or any other unit.
      /// </summary>
      public Int32 GetImageRotation()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getImageRotation(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
        return aVal;
      }
      /// <summary>
      /// imgRot is passed unchanged, and any normalisation of the value is left to the native side.
      /// </summary>
      public void SetImageRotation(Int32 imgRot)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setImageRotation(this.hObj, imgRot);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Reads the current index mask as text, using the same buffer rule as the other string
      /// getters.
      /// </summary>
      public string GetIndexMask()
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
            rc = UBIApp_getIndexMask(this.hObj, buf, bufLen, out bufNeeded);
            if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
            {
              bufLen = bufNeeded;
              buf = new StringBuilder(bufLen);
              rc = UBIApp_getIndexMask(this.hObj, buf, bufLen, out bufNeeded);
            }
          }
          catch (Exception ex)
          {
            throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Stores mask as given. GetIsIndexMask tests a mask string through its own native call.
      /// </summary>
      public void SetIndexMask(string mask)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setIndexMask(this.hObj, mask);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Only a native result of exactly 1 counts as true, so 2 or -1 read as false. The same rule
      /// holds for every Boolean getter in this class.
      /// </summary>
      public Boolean GetIsIndexMask(string mask)
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getIsIndexMask(this.hObj, mask, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
        return (aVal==1);
      }
      /// <summary>
      /// Reports whether aclName is accepted by the native side, again true only when the returned
      /// value is 1.
      /// </summary>
      public Boolean GetIsValidACL(string aclName)
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getIsValidACL(this.hObj, aclName, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
        return (aVal == 1);
      }
      /// <summary>
      /// Returns the count from the native getter as it is; there is no setter for it in this
      /// class.
      /// </summary>
      public Int32 GetLicensedUsers()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getLicensedUsers(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return aVal;
      }
      /// <summary>
      /// Maps the native flag to Boolean, where 1 is true and anything else is false.
      /// </summary>
      public Boolean GetLoadDocumentVector()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getLoadDocumentVector(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return(aVal==1);
      }
      /// <summary>
      /// Sends 1 for true and 0 for false, so a value written here reads back as the same Boolean
      /// through GetLoadDocumentVector.
      /// </summary>
      public void SetLoadDocumentVector(Boolean loadDocVec)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setLoadDocumentVector(this.hObj, loadDocVec?1:0);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// setupFile is forwarded as given. A missing or unreadable file is reported only through the
      /// native return code.
      /// </summary>
      public void LoadScanSetup(string setupFile)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_LoadScanSetup(this.hObj, setupFile);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Looks up text by its numeric idNr and returns it through the growable buffer.
      /// </summary>
      public string LoadString(Int32 idNr)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_LoadString(this.hObj, idNr, buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_LoadString(this.hObj, idNr, buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
        /// <summary>
        /// Returns the text for sKey in language sLang, using the same grow-once buffer.
        /// </summary>
        public string LocalizeString(string sLang, string sKey)
        {
            int bufLen = defaultBufferSize;
            StringBuilder buf = new StringBuilder(bufLen);

            int bufNeeded = 0;
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIApp_LocalizeString(this.hObj, sLang, sKey, buf, bufLen, out bufNeeded);
                if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = bufNeeded;
                    buf = new StringBuilder(bufLen);
                    rc = UBIApp_LocalizeString(this.hObj, sLang, sKey, buf, bufLen, out bufNeeded);
                }
            }
            catch (Exception ex)
            {
                throw new UBIRTException(ex.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
            return buf.ToString();
        }
        /// <summary>
        /// Identical to LocalizeString except for the entry point it calls. Any change to the
        /// buffer logic has to be made in both methods.
        /// </summary>
        public string LocalizeStringU(string sLang, string sKey)
      {
          int bufLen = defaultBufferSize;
          StringBuilder buf = new StringBuilder(bufLen);

          int bufNeeded = 0;
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_LocalizeStringU(this.hObj, sLang, sKey, buf, bufLen, out bufNeeded);
              if (bufNeeded > bufLen && rc != UBIReturnCode.ERR_OK)
              {
                  bufLen = bufNeeded;
                  buf = new StringBuilder(bufLen);
                  rc = UBIApp_LocalizeStringU(this.hObj, sLang, sKey, buf, bufLen, out bufNeeded);
              }
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
          return buf.ToString();
      }
      /// <summary>
      /// Wraps the native pointer in a new Collection&lt;Location&gt; on each call, in the same way
      /// GetGroups does.
      /// </summary>
      public Collection<Location> GetLocations()
      {
        IntPtr hCol = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getLocations(this.hObj, out hCol);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return new Collection<Location>(hCol);
      }
      /// <summary>
      /// Reads the lock flag; a native result of 1 means locked and any other value means unlocked.
      /// </summary>
      public Boolean GetLock()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getLock(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
        return (aVal==1);
      }
      /// <summary>
      /// locked becomes 1 or 0 before the native call, so a round trip through GetLock returns the
      /// same value.
      /// </summary>
      public void SetLock(Boolean locked)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setLock(this.hObj, locked?1:0);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// This is the full form; every other Login overload makes the same native call and fills in
      /// the omitted arguments. type defaults to 1, multi to 0, pwd to an empty string and mandant
      /// to "System".
      /// </summary>
      public void Login(string user, string pwd, Int32 type, Int32 multi, string mandant)
      {
          UBIReturnCode rc = UBIReturnCode.ERR_OK;
          try
          {
              rc = UBIApp_Login(this.hObj, user, pwd, type, multi, mandant);
          }
          catch (Exception ex)
          {
              throw new UBIRTException(ex.ToString());
          }
          if (rc != UBIReturnCode.ERR_OK)
              throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes 0 for multi and keeps the caller's type and mandant.
      /// </summary>
      public void Login(string user, string pwd, Int32 type, string mandant)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Login(this.hObj, user, pwd, type, 0, mandant);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes 1 for type and 0 for multi, the same defaults the shorter overloads use.
      /// </summary>
      public void Login(string user, string pwd, string mandant)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            // With mandant given, only type and multi are filled in here.
            rc = UBIApp_Login(this.hObj, user, pwd, 1, 0, mandant);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Fills mandant with "System" and keeps the caller's type and multi.
      /// </summary>
      public void Login(string user, string pwd, Int32 type, Int32 multi)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Login(this.hObj, user, pwd, type, multi, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Sends an empty string, not null, as the password, together with "System" as mandant.
      /// </summary>
      public void Login(string user, Int32 type, Int32 multi)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Login(this.hObj, user, "", type, multi, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes multi 0 and mandant "System".
      /// </summary>
      public void Login(string user, string pwd, Int32 type)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Login(this.hObj, user, pwd, type, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Sends an empty password, multi 0 and mandant "System".
      /// </summary>
      public void Login(string user, Int32 type)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Login(this.hObj, user, "", type, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes type 1, multi 0 and "System", so Login(user, pwd) matches Login(user, pwd, 1, 0,
      /// "System").
      /// </summary>
      public void Login(string user, string pwd)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            rc = UBIApp_Login(this.hObj, user, pwd, 1, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Login(user) makes the same native call as Login(user, "", 1, 0, "System").
      /// </summary>
      public void Login(string user)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            rc = UBIApp_Login(this.hObj, user, "", 1, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Pairs by name with the Login overloads; the ThreadLogin overloads pair with ThreadLogout
      /// instead.
      /// </summary>
      public void Logout()
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Logout(this.hObj);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Takes the same arguments as Login but calls the thread entry point. The shorter overloads
      /// below fill in the same defaults as the Login overloads.
      /// </summary>
      public void ThreadLogin(string user, string pwd, Int32 type, Int32 multi, string mandant)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, pwd, type, multi, mandant);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes 0 for multi and keeps type and mandant.
      /// </summary>
      public void ThreadLogin(string user, string pwd, Int32 type, string mandant)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, pwd, type, 0, mandant);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes 1 for type and 0 for multi.
      /// </summary>
      public void ThreadLogin(string user, string pwd, string mandant)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            rc = UBIApp_ThreadLogin(this.hObj, user, pwd, 1, 0, mandant);
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Fills mandant with "System".
      /// </summary>
      public void ThreadLogin(string user, string pwd, Int32 type, Int32 multi)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, pwd, type, multi, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Sends an empty password and mandant "System".
      /// </summary>
      public void ThreadLogin(string user, Int32 type, Int32 multi)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, "", type, multi, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Passes multi 0 and mandant "System".
      /// </summary>
      public void ThreadLogin(string user, string pwd, Int32 type)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, pwd, type, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Sends an empty password, multi 0 and mandant "System".
      /// </summary>
      public void ThreadLogin(string user, Int32 type)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogin(this.hObj, user, "", type, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// ThreadLogin(user, pwd) makes the same native call as ThreadLogin(user, pwd, 1, 0,
      /// "System").
      /// </summary>
      public void ThreadLogin(string user, string pwd)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            rc = UBIApp_ThreadLogin(this.hObj, user, pwd, 1, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// ThreadLogin(user) makes the same native call as ThreadLogin(user, "", 1, 0, "System").
      /// </summary>
      public void ThreadLogin(string user)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
            rc = UBIApp_ThreadLogin(this.hObj, user, "", 1, 0, "System");
        }
        catch (Exception ex)
        {
          throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
          throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Pairs by name with ThreadLogin and makes a different native call from Logout.
      /// </summary>
      public void ThreadLogout()
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_ThreadLogout(this.hObj);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Returns true only when the native flag is exactly 1.
      /// </summary>
      public Boolean GetMarkDeletions()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getMarkDeletions(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
        return (aVal==1);
      }
      /// <summary>
      /// markDel becomes 1 or 0 for the native call.
      /// </summary>
      public void SetMarkDeletions(Boolean markDel)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setMarkDeletions(this.hObj, markDel?1:0);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// targetpath and systemfiles are forwarded unchanged, and no path check is made here.
      /// </summary>
      public void MakeDoc(String targetpath, String systemfiles)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_makeDoc(this.hObj, targetpath, systemfiles);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Follows the same copy pattern as Fields for the mask entry point. An empty list gives a
      /// zero-length array.
      /// </summary>
      public string[] Masks(string dbName)
      {
        IntPtr bufSizeCol = IntPtr.Zero;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Masks(this.hObj, dbName, out bufSizeCol);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
        
        UBICollection aCol = new UBICollection(bufSizeCol);
        string[] aStrArray = new string[aCol.GetCount()];
        for (int i = 0; i < aCol.GetCount(); i++)
        {
          aStrArray[i] = aCol.GetItemString(i);
        }
        return aStrArray;
      }
      /// <summary>
      /// cmd is passed to the native call as given. Only the return code shows whether it was
      /// accepted.
      /// </summary>
      public void Menu(string cmd)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_Menu(this.hObj, cmd);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
      /// <summary>
      /// Maps the native flag to Boolean, where only 1 is true.
      /// </summary>
      public Boolean GetMicroficheDisplay()
      {
        Int32 aVal = 0;
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_getMicroficheDisplay(this.hObj, out aVal);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
          return(aVal==1);
      }
      /// <summary>
      /// microfiche becomes 1 or 0, so GetMicroficheDisplay reads back the same Boolean.
      /// </summary>
      public void SetMicroficheDisplay(Boolean microfiche)
      {
        UBIReturnCode rc = UBIReturnCode.ERR_OK;
        try
        {
          rc = UBIApp_setMicroficheDisplay(this.hObj, microfiche?1:0);
        }
        catch (Exception ex)
        {
            throw new UBIRTException(ex.ToString());
        }
        if (rc != UBIReturnCode.ERR_OK)
            throw new UBIRCException(rc, ErrText());
      }
        }
}
