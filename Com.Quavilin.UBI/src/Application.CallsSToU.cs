/*
 * Wraps native UBIApp_* calls behind the Application object: user selection dialogs, viewer
 * display flags, licence counts, login, window and status line control, wait state, directory
 * synchronisation and session queries. Every method follows one path: call the native function
 * with the handle hObj, rethrow any managed exception from that call as a UBIRTException carrying
 * its text, then throw a UBIRCException with ErrText() for any return code other than ERR_OK. Most
 * overloads only fill in omitted arguments with fixed defaults before making the same native call.
 * String getters size a StringBuilder from defaultBufferSize and retry once when the native side
 * reports it needs more room.
 */
using System;
using System.Text;

namespace Com.Quavilin.UBI
{
    public partial class Application : UBIObject
    {
        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <param name="filter">expression of the search criterion</param>
        /// <param name="title">Titel</param>
        /// <returns>User-Id, see UBIObject.setItem</returns>
        public string[] SelectUser(string acl, string rights, string filter, string title)
        {
            // The native call hands its result set back through this pointer. The pointer is read
            // only after the return code has been checked, so a failed call never reaches the
            // UBICollection constructor.
            IntPtr collbuff = IntPtr.Zero;

            // The starting ERR_OK only satisfies definite assignment. The try either assigns the
            // real code or the catch throws, so this initial value is never the one that gets
            // checked.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {    
                // This overload passes the caller's title and fixes groups and orgUnits at 0, so
                // ACL groups and the org-unit tree are not requested. It is the only SelectUser
                // overload that forwards a title; every other one sends an empty string.
                rc = UBIApp_SelectUser(hObj, 0, acl, rights, 0, filter, title, out collbuff);
            }   catch (System.Exception e)
            {
                // Any exception raised by the call itself, such as a marshalling or loading
                // failure, is rethrown as UBIRTException. Only the text of e.ToString() is passed
                // on, so callers catch one type whatever went wrong underneath.
                throw new UBIRTException(e.ToString());
            }

            // ErrText is called straight after the failed call, with no other native call in
            // between. A nonzero code ends the method before the pointer is wrapped.
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // The native result set is wrapped so its entries can be read. Each entry becomes one
            // string of the returned array.
            UBICollection col = new UBICollection(collbuff);
            // The array length equals the entry count. When the collection has no entries the
            // result is a zero-length array, never null.
            string[] ret_value = new string[col.GetCount()];

            // GetCount is evaluated again on every pass. Item i of the collection lands at index
            // i, so the order the native side gives is kept.
            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <param name="orgUnits">show organizational units in tree</param>
        /// <param name="filter">expression of the search criterion</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl, string rights, bool orgUnits, string filter)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // This is the full form without a title. Each bool becomes 1 or 0 for its native
                // flag; for example, groups true and orgUnits false send 1 and 0. The title is
                // always sent as an empty string.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, rights, (orgUnits ? 1 : 0), filter, "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Same wrapping as in the first overload: a failed call has already thrown, so only a
            // successful result set is read here.
            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <param name="filter">expression of the search criterion</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl, string rights, string filter)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Same as the overload above, except orgUnits is fixed at 0, so the
                // organisational-unit tree is not requested.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, rights, 0, filter, "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <param name="filter">expression of the search criterion</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(string acl, string rights, string filter)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // groups and orgUnits are both 0, and the title is empty. acl, rights and filter
                // are forwarded as given.
                rc = UBIApp_SelectUser(hObj, 0, acl, rights, 0, filter, "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <param name="orgUnits">show organizational units in tree</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl, string rights, bool orgUnits)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // filter and title are both sent as empty strings. The two bools and the acl and
                // rights strings are forwarded.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, rights, (orgUnits ? 1 : 0), "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="orgUnits">show organizational units in tree</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl, bool orgUnits)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // rights is fixed to "R", so of the r/w flags only R is asked for. For example,
                // SelectUser(true, "A", false) sends 1, "A", "R", 0, "", "".
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, "R", (orgUnits ? 1 : 0), "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="orgUnits">show organizational units in tree</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, bool orgUnits)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // acl is empty and rights is "R". For example, SelectUser(false, true) sends
                // groups 0, acl "", rights "R", orgUnits 1, with filter and title empty.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), "", "R", (orgUnits ? 1 : 0), "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl, string rights)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // groups, acl and rights are forwarded, orgUnits is 0, and filter and title are
                // empty. The overloads (bool, string, string, bool) and (bool, string, string,
                // string) differ only in the type of the fourth argument, which decides whether it
                // is read as orgUnits or as filter.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, rights, 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <param name="rights">one or more r/w-flags (=R,W) that the selected user should have</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(string acl, string rights)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // groups and orgUnits are 0, and filter and title are empty. acl and rights come
                // from the caller.
                rc = UBIApp_SelectUser(hObj, 0, acl, rights, 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups, string acl)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // rights defaults to "R" and orgUnits to 0. Only groups and acl come from the
                // caller.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), acl, "R", 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="acl">one or more acl-flags (=A,D,I,R,S,U,X) that the selected user should have</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(string acl)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Only acl comes from the caller. rights is "R", groups and orgUnits are 0, and
                // filter and title are empty.
                rc = UBIApp_SelectUser(hObj, 0, acl, "R", 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <param name="groups">also include ACL-groups</param>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser(bool groups)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Only groups comes from the caller. acl is empty, rights is "R" and orgUnits is
                // 0.
                rc = UBIApp_SelectUser(hObj, (groups ? 1 : 0), "", "R", 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// shows dialog to select one ore more user
        /// </summary>
        /// <returns>User-Id, see UBIObject.GetItem</returns>
        public string[] SelectUser()
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // All defaults are used: groups 0, acl empty, rights "R", orgUnits 0, filter and
                // title empty. The native arguments are identical to those of SelectUser("").
                rc = UBIApp_SelectUser(hObj, 0, "", "R", 0, "", "", out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            UBICollection col = new UBICollection(collbuff);
            // As in every SelectUser overload, the entries are copied into a plain string array.
            // The UBICollection stays local to this method.
            string[] ret_value = new string[col.GetCount()];

            for (int i = 0; i < col.GetCount(); i++)
                ret_value[i] = col.GetItemString(i);

            return ret_value;
        }

        /// <summary>
        /// returns the serial number of the client
        /// </summary>
        public string GetSerialNo()
        {
            // The first attempt uses defaultBufferSize both as the builder's capacity and as the
            // length reported to the native call.
            int bufLen = defaultBufferSize;
            // The builder's capacity is the room the native call may fill. Its contents after a
            // successful call are the result.
            StringBuilder buf = new StringBuilder(bufLen);
            // len is filled through out. It is compared with bufLen to decide whether a second
            // attempt is made.
            int len = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // On return, len holds the length the native side reports for the serial number,
                // whether or not it fitted.
                rc = UBIApp_getSerialNo(hObj, buf, bufLen, out len);

                // A second attempt happens only when the call failed and asked for more than was
                // offered. For example, with bufLen 256 and len 300, a 300-capacity builder is
                // allocated and the call is repeated. A failure with len not above bufLen, or a
                // failed second attempt, falls through to the return-code check below.
                if (len > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = len;
                    // The old builder is dropped, and the second call writes into a new one sized
                    // exactly to the reported len.
                    buf = new StringBuilder(bufLen);
                    rc = UBIApp_getSerialNo(hObj, buf, bufLen, out len);
                }
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // There is no loop: the call is retried at most once. Whatever the last successful
            // call wrote is returned.
            return buf.ToString();
        }

        /// <summary>
        /// returns the current setting for "ShowIndex"
        /// </summary>
        public bool GetShowIndex()
        {
            // showIndex starts at 0 and is filled through out.
            int showIndex = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                rc = UBIApp_getShowIndex(hObj, out showIndex);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Only the value 1 counts as on; 0, 2 or -1 all read as false.
            return showIndex == 1;
        }

        /// <summary>
        /// set the status of "Show Index"
        /// </summary>
        public void SetShowIndex(bool showIndex)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // true becomes 1 and false becomes 0, which matches the value GetShowIndex treats
                // as on.
                rc = UBIApp_setShowIndex(hObj, showIndex ? 1 : 0);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// returns the current setting for "Show Load"
        /// </summary>
        public bool GetShowLoad()
        {
            int showLoad = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Same pattern as GetShowIndex, using the Show Load flag.
                rc = UBIApp_getShowLoad(hObj, out showLoad);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Only exactly 1 maps to true; any other integer the native side returns maps to
            // false.
            return showLoad == 1;
        }

        /// <summary>
        /// set the status of "Show Load"
        /// </summary>
        public void SetShowLoad(bool showLoad)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // The bool is sent as 1 or 0, the same encoding GetShowLoad reads back.
                rc = UBIApp_setShowLoad(hObj, showLoad ? 1 : 0);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// returns the current setting for "Show Scan"
        /// </summary>
        public bool GetShowScan()
        {
            int showScan = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Same pattern as the other display flags, using the Show Scan setting.
                rc = UBIApp_getShowScan(hObj, out showScan);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Only exactly 1 maps to true.
            return showScan == 1;
        }

        /// <summary>
        /// set the status of "Show Scan"
        /// </summary>
        public void SetShowScan(bool showScan)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // The bool is sent as 1 or 0, so a later GetShowScan returns the value set here if
                // the native call succeeded.
                rc = UBIApp_setShowScan(hObj, showScan ? 1 : 0);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }


        /// <summary>
        /// returns the max. available count for the requested license
        /// </summary>
        /// <param name="License"></param>
        /// <returns>max. available count</returns>
        public int GetLicenseCount(int License)
        {
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // License is forwarded unchanged; this method does not check it against any known
                // set of licences. The count comes back through result.
                rc = UBIApp_GetLicenseCount(hObj, License, out result);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // result is returned only after ERR_OK, so its initial 0 is never reported for a
            // failed call.
            return result;
        }

        /// <summary>
        /// sets in the used licenses
        /// </summary>
        /// <param name="License">license to set</param>
        /// <param name="Count">count</param>
        public void SetUsedLicense(int License, int Count)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Count is forwarded as given. It is not compared with GetLicenseCount here, and
                // zero or negative values are not rejected.
                rc = UBIApp_SetUsedLicense(hObj, License, Count);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// opens the login-dialog
        /// </summary>
        public void ShowLogin()
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Only the handle is passed. The method returns when the native call returns, and
                // a nonzero code throws as everywhere else.
                rc = UBIApp_showLogin(hObj);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

        }

        /// <summary>
        /// Set display status of application window
        /// </summary>
        /// <param name="displKind">min = 0, max = 1, show = 2, hide = 3, focus = 4, auto = 5 </param>
        public void ShowWindow(int displKind)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // displKind goes through unchanged. There is no check in this method that it lies
                // in the documented range 0 to 5.
                rc = UBIApp_ShowWindow(hObj, displKind);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Sets display status of application window to default 
        /// (old version of this function, call with argument is recommended)
        /// </summary>
        public void ShowWindow()
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Sends 5, which the documentation of the overload above lists as auto, so this
                // call is the same as ShowWindow(5).
                rc = UBIApp_ShowWindow(hObj, 5);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Enter state 'wait'
        /// </summary>
        public void StartWait()
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // Only the native call is made. No field here records that waiting began, so
                // pairing it with StopWait is left to the caller.
                rc = UBIApp_StartWait(hObj);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Sets a text in the status line of the application
        /// </summary>
        public void SetStatusLine(string line)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // line is passed unchanged; nothing here trims it or limits its length.
                rc = UBIApp_setStatusLine(hObj, line);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Pass the window handle to the UBI client for use as parent window for modal dialogs
        /// </summary>
        public void SetParenthWnd(IntPtr hWnd)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // hWnd is passed as given, and IntPtr.Zero is not filtered out here.
                rc = UBIApp_setParenthWnd(hObj, hWnd);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Leave state 'wait'
        /// </summary>
        public void StopWait()
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // This is the counterpart of StartWait. This class does not prevent a call without
                // a prior StartWait.
                rc = UBIApp_StopWait(hObj);
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }

            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }
        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        /// <param name="createOrgStruct">Keep organizational structure: create quavilin org units if required for synchronization</param>
        /// <param name="groupFilter">Filter to search groups</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting, bool global, bool createOrgStruct, string groupFilter)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // This is the full form. The three bools become 1 or 0 in the order useExisting,
                // global, createOrgStruct; for example, true, false, true sends 1, 0, 1. Every
                // other SyncLDAP overload calls the same native function, using 0 for a missing
                // flag and an empty string for a missing container, filter or groupFilter.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, global ? 1 : 0, createOrgStruct ? 1 : 0, groupFilter);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        /// <param name="groupFilter">Filter to search groups</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting, bool global, string groupFilter)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // createOrgStruct is fixed at 0. All strings, including groupFilter, come from the
                // caller.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, global ? 1 : 0, 0, groupFilter);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="groupFilter">Filter to search groups</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting, string groupFilter)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // global and createOrgStruct are both 0. useExisting and groupFilter are
                // forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, 0, 0, groupFilter);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="groupFilter">Filter to search groups</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, string groupFilter)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // All three flags are 0. This is the only overload with six strings, so a sixth
                // string argument is always read as groupFilter.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, 0, 0, 0, groupFilter);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }
        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        /// <param name="createOrgStruct">Keep organizational structure: create quavilin org units if required for synchronization</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting, bool global, bool createOrgStruct)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // All three flags come from the caller, and groupFilter is empty.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, global ? 1 : 0, createOrgStruct ? 1 : 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        /// <param name="createOrgStruct">Keep organizational structure: create quavilin org units if required for synchronization</param>
        public void SyncLDAP(string serverName, string user, string password, string container, bool useExisting, bool global, bool createOrgStruct)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // filter and groupFilter are empty. container and the three flags are forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, "", useExisting ? 1 : 0, global ? 1 : 0, createOrgStruct ? 1 : 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        /// <param name="createOrgStruct">Keep organizational structure: create quavilin org units if required for synchronization</param>
        public void SyncLDAP(string serverName, string user, string password, bool useExisting, bool global, bool createOrgStruct)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // container, filter and groupFilter are all empty. Only the server, the account
                // and the three flags are forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, "", "", useExisting ? 1 : 0, global ? 1 : 0, createOrgStruct ? 1 : 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting, bool global)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // createOrgStruct is 0 and groupFilter is empty. Everything else is forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, global ? 1 : 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        public void SyncLDAP(string serverName, string user, string password, string container, bool useExisting, bool global)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // filter and groupFilter are empty, and createOrgStruct is 0. container,
                // useExisting and global are forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, "", useExisting ? 1 : 0, global ? 1 : 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        /// <param name="global">syncronize with global catalog</param>
        public void SyncLDAP(string serverName, string user, string password, bool useExisting, bool global)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // container, filter and groupFilter are empty, and createOrgStruct is 0.
                // useExisting and global are forwarded.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, "", "", useExisting ? 1 : 0, global ? 1 : 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter, bool useExisting)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Of the flags, only useExisting is forwarded; global and createOrgStruct are 0,
                // and groupFilter is empty.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, useExisting ? 1 : 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        public void SyncLDAP(string serverName, string user, string password, string container, bool useExisting)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // filter and groupFilter are empty, and every flag except useExisting is 0.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, "", useExisting ? 1 : 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="useExisting">use existing object for syncronization</param>
        public void SyncLDAP(string serverName, string user, string password, bool useExisting)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // For example, SyncLDAP(s, u, p, true) sends container "", filter "", flags 1, 0,
                // 0 and groupFilter "".
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, "", "", useExisting ? 1 : 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        /// <param name="filter">Filter to search the tree</param>
        public void SyncLDAP(string serverName, string user, string password, string container, string filter)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // With five strings, the fifth is filter. All flags are 0 and groupFilter is
                // empty.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, filter, 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        /// <param name="container">contaier of the LDAP tree</param>
        public void SyncLDAP(string serverName, string user, string password, string container)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // Only container is added to the account details. filter and groupFilter are empty
                // and all flags are 0.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, container, "", 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize the users from LDAP
        /// </summary>
        /// <param name="serverName">LDAP server name</param>
        /// <param name="user">user name to use for account</param>
        /// <param name="password">password for the account</param>
        public void SyncLDAP(string serverName, string user, string password)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // This is the minimal form: empty container and filter, all flags 0, and an empty
                // groupFilter.
                rc = UBIApp_SyncLDAP(hObj, serverName, user, password, "", "", 0, 0, 0, "");
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Synchronize one quavilin Org Unit with an external directory service.
        /// </summary>
        /// <param name="name">name of the Organiszation Unit</param>
        /// <param name="type">type of the external directory service to use (drs_ldap, drs_adsi_ldap )</param>
        public void SyncUsers(string name, string type)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // name and type are forwarded unchanged. The type names listed in the
                // documentation above are not checked in this method.
                rc = UBIApp_SyncUsers(hObj, name, type);
            }
            catch (Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }


        /// <summary>
        /// returns the number of the current connection to archive server
        /// </summary>
        public int GetSysClient()
        {
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // The connection number arrives through result. It is returned only when the code
                // is ERR_OK.
                rc = UBIApp_getSysClient(hObj, out result);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // A failed call never reaches this line, so the initial 0 is never handed out as a
            // connection number.
            return result;
        }

        /// <summary>
        /// returns the name of the system client
        /// </summary>
        public string GetSysClientName()
        {
            int bufLen = defaultBufferSize;
            StringBuilder buf = new StringBuilder(bufLen);
            int len = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIApp_getSysClientName(hObj, buf, bufLen, out len);

                // Uses the same single-retry rule as GetSerialNo: retry only when the call failed
                // and len exceeds bufLen.
                if (len > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = len;
                    buf = new StringBuilder(bufLen);
                    rc = UBIApp_getSysClientName(hObj, buf, bufLen, out len);
                }
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Returns what the last successful call wrote into the builder.
            return buf.ToString();
        }

        /// <summary>
        /// returns a collection of system files
        /// </summary>
        public Collection<SystemFile> GetSystemFiles(int kind, string filter)
        {
            IntPtr collbuff = IntPtr.Zero;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // kind and filter go through unchanged, and the result set comes back through
                // collbuff.
                rc = UBIApp_getSystemFiles(hObj, kind, filter, out collbuff);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Unlike SelectUser, the native buffer is not copied into an array. A
            // Collection<SystemFile> built on collbuff is handed to the caller as is.
            return new Collection<SystemFile>(collbuff);
        }

        /// <summary>
        /// returns the system path of the given kind
        /// </summary>
        public string GetSystemPath(int kind)
        {
            int bufLen = defaultBufferSize;
            StringBuilder buf = new StringBuilder(bufLen);
            int len = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // kind is passed to both attempts, so the retry asks for the same path with a
                // larger buffer.
                rc = UBIApp_getSystemPath(hObj, kind, buf, bufLen, out len);

                // A second call is made only when the first one failed and reported a length
                // greater than bufLen.
                if (len > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = len;
                    buf = new StringBuilder(bufLen);
                    rc = UBIApp_getSystemPath(hObj, kind, buf, bufLen, out len);
                }
            }
            catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // The path text is returned as written by the native side, with no trimming or
            // normalisation here.
            return buf.ToString();
        }

        /// <summary>
        /// returns kind of a table
        /// </summary>
        public int GetTableKind(string ddcName)
        {
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // ddcName is forwarded unchanged, and the kind comes back through result.
                rc = UBIApp_getTableKind(hObj, ddcName, out result);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Returned only after ERR_OK; a failure throws before this line.
            return result;
        }

        /// <summary>
        /// Gets the Title of a Mailbox [MAILBOXID] or Ecode List [ECODELISTID]
        /// </summary>
        public string GetTitle()
        {
            int bufLen = defaultBufferSize;
            StringBuilder title = new StringBuilder(bufLen);
            int len = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // The builder here is named title, but it follows the same sizing and single-retry
                // scheme as GetSerialNo.
                rc = UBIApp_getTitle(hObj, title, bufLen, out len);

                // Only a failing first call that reports len greater than bufLen triggers the
                // second, larger attempt.
                if (len > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = len;
                    title = new StringBuilder(bufLen);
                    rc = UBIApp_getTitle(hObj, title, bufLen, out len);
                }
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            return title.ToString();
        }

        /// <summary>
        /// Sets the Title of a Mailbox [MAILBOXID] or Ecode List [ECODELISTID]
        /// </summary>
        public void SetTitle(string title)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // title is passed unchanged; nothing here limits its length.
                rc = UBIApp_setTitle(hObj, title);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Gets the count of the archives users
        /// </summary>
        public int GetUserCount()
        {
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // The count comes back through result and is returned only after ERR_OK.
                rc = UBIApp_getUserCount(hObj, out result);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            return result;
        }

        /// <summary>
        /// returns the id of the current user
        /// </summary>
        public int GetUserID()
        {
            int result = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                // The id comes back through result. A failure throws, so 0 is never returned for a
                // failed call.
                rc = UBIApp_getUserID(hObj, out result);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            return result;
        }

        /// <summary>
        /// saves all users to a text file
        /// </summary>
        /// <param name="path">path to save</param>
        public void UserExport(string path)
        {
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            try
            {
                // path is forwarded as given. This method does not check whether the file exists
                // or the folder is writable; any failure the native side reports arrives as a
                // UBIRCException.
                rc = UBIApp_UserExport(hObj, path);
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// return the full name of current user
        /// </summary>
        public string GetUserFullName()
        {
            int bufLen = defaultBufferSize;
            StringBuilder buf = new StringBuilder(bufLen);
            int len = 0;

            UBIReturnCode rc = UBIReturnCode.ERR_OK;
            try
            {
                rc = UBIApp_getUserFullName(hObj, buf, bufLen, out len);

                // Same single-retry rule as the other string getters. A success on the first call
                // returns at once, even if len exceeds bufLen.
                if (len > bufLen && rc != UBIReturnCode.ERR_OK)
                {
                    bufLen = len;
                    buf = new StringBuilder(bufLen);
                    rc = UBIApp_getUserFullName(hObj, buf, bufLen, out len);
                }
            }   catch (System.Exception e)
            {
                throw new UBIRTException(e.ToString());
            }
            if (rc != UBIReturnCode.ERR_OK) throw new UBIRCException(rc, ErrText());

            // Returns the contents of whichever builder the last call wrote into.
            return buf.ToString();
        }

    }
}
