/*
 * Exposes the document management system's late-bound COM application object as a typed service.
 * Each member forwards to a named COM method or property through the base class's Invoke, Property
 * or indexer, and wraps returned COM objects in typed wrappers such as cursors, masks, users and
 * collections. Nearly every member opens a diagnostic recorder scope before the COM call and sets
 * the scope's return value before the scope is disposed, so a trace shows both the input and the
 * outcome. The class holds no state of its own: session state lives in the COM object, so members
 * such as SysClient, CurrentUser and EffectiveUserIDs reflect whatever Login last established.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    [DmsService(typeof(ISaperionApplication))]
    public class SaperionApplication : LateBoundComObject, ISaperionApplication
    {
        /// <summary>
        /// Passes the base class the COM name Saperion.Application; every Invoke, Property and
        /// indexer access in this class goes to that one object.
        /// </summary>
        public SaperionApplication ()
            : base ("Saperion.Application")
        {
        }

        #region queries

        /// <summary>
        /// Runs the query of the given table without a condition and wraps the returned COM object
        /// as a cursor.
        /// </summary>
        public ICursor SelectQuery(string table)
        {
            // The using block disposes the scope even when Invoke throws, so the trace entry is
            // always closed.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectQuery, table))
            {
                
                ICursor result = Cursor.CreateObject(Invoke("SelectQuery", table));
                
                // Only whether a wrapper came back is recorded, not the cursor's content: a null
                // wrapper is traced as "fail".
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");

                return result;
            }
        }

        /// <summary>
        /// Same as the single-argument overload, but the condition string is forwarded as a second
        /// COM argument.
        /// </summary>
        public ICursor SelectQuery(string table, string condition)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectQuery, table))
            {
                // The condition is traced in full, so values it contains appear in the diagnostic
                // output.
                recorder.RecordInformation("Query condition: '{0}'", condition);

                ICursor result = Cursor.CreateObject(Invoke("SelectQuery", table, condition));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");

                return result;
            }
        }

        /// <summary>
        /// The statement is passed unchanged to the COM method SelectSQL, so its syntax is whatever
        /// the DMS accepts.
        /// </summary>
        public ICursor SelectSql(string table, string statement)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectSql, table))
            {
                recorder.RecordInformation("Query statement: '{0}'", statement);

                // The table is sent together with the statement, in that order.
                ICursor result = Cursor.CreateObject(Invoke("SelectSQL", table, statement));

                recorder.SetScopeReturnValue(result != null ? "success" : "fail");

                return result;
            }
        }

        /// <summary>
        /// The file name is handed to the COM call as is; the trace key is the same file name.
        /// </summary>
        public ICursor SelectFolder(string fileNameSdl)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectFolder, fileNameSdl))
            {
                ICursor result = Cursor.CreateObject(Invoke("SelectFolder", fileNameSdl));

                recorder.SetScopeReturnValue(result != null ? "success" : "fail");

                return result;
            }
        }

        #endregion

        #region wrapping methods to save and retrieve program options

        /// <summary>Reads a string to saperion ini-file. returns the default value
        ///          if id and/or section not found.</summary>
        public string ReadString (string section, string id, string defaultValue)
        {
            // The trace argument joins section, id and default, e.g. section "Login", id "User",
            // default "OCR" gives "[Login] User=OCR".
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.ReadString, string.Format("[{0}] {1}={2}", section, id, defaultValue)))
            {
                // A COM result that is not a string makes the cast throw InvalidCastException; a
                // null result passes through and is traced as it is.
                var result = (string)Invoke ("ReadString", section, id, defaultValue);
                recorder.SetScopeReturnValue(result);

                return result;
            }
        }

        ///<remarks>Will create a new ini-file If no existing ini-file was found.</remarks>
        public void WriteString (string section, string id, string value)
        {
            // The written value is part of the trace text, so anything stored through this method
            // appears in diagnostics.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.WriteString, string.Format("[{0}] {1}={2}", section, id, value)))
            {
                // Sends the user ini type, the same value as the typed overload given IniType.USER.
                Invoke ("WriteString", section, id, value, (int)IniType.USER);
            }
        }

        ///<remarks>Will create a new ini-file If no existing ini-file was found.</remarks>
        public void WriteString (string section, string id, string value, IniType type)
        {
            // The trace adds the enum name in parentheses, e.g. "[Sec] Key=1 (…)" with the
            // member's name in place of the dots.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.WriteString, string.Format("[{0}] {1}={2} ({3})", section, id, value, type)))
            {
                // The enum is cast to int so the late-bound call receives a plain numeric
                // argument.
                Invoke ("WriteString", section, id, value, (int)type);
            }
        }

        #endregion

        #region queries defintions

        /// <summary>Searches for documents by propagating a query condition.</summary>
        /// <param name="table">Specifies a database.</param>
        /// <param name="mask">Specifies a mask.</param>
        /// <param name="condition">
        /// Determines the DDC query condition, for example:
        /// "NrPerson='11' AND Diagnose='H01.1'
        ///</param>
        /// <returns>
        /// The dialogue with all the found documents if the search was
        /// successful and the appropriate mask was found.
        /// </returns>
        public string SelectDoc (string table, string mask, string condition)
        {
            // The trace key joins table and mask with a slash, e.g. table "Archive" and mask
            // "Invoice" give "Archive/Invoice".
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectDoc, string.Format("{0}/{1}", table, mask)))
            {
                recorder.RecordInformation("Query condition: '{0}'", condition);

                // A null result from the COM call is returned as null and traced as "fail".
                var result = (string)Invoke ("SelectDoc", table, mask, condition);
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        /// <summary>Searches for documents by creating a query dialogue.</summary>
        /// <param name="table">Specifies a database.</param>
        /// <param name="mask">Specifies a mask.</param>
        /// <returns>
        /// The dialogue with all the found documents if the search was
        /// successful and the appropriate mask was found.
        /// </returns>
        public string SelectDoc (string table, string mask)
        {
            // Without a condition the COM call gets only table and mask.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.QueriesModule.SelectDoc, string.Format("{0}/{1}", table, mask)))
            {
                var result = (string)Invoke ("SelectDoc", table, mask);
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        #endregion

        #region main object

        public IDocument CreateDoc ()
        {
            // Nothing is passed to the recorder as an argument, so the trace shows only the opcode
            // and the outcome.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ArchivingModule.CreateDoc, string.Empty))
            {
                // The COM call's result is wrapped as a document, and a null wrapper is traced as
                // "fail".
                IDocument result = Document.CreateObject (Invoke ("CreateDoc", null));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        ///<summary>Indexmasken Name von Dokumenttabelle</summary>
        public string Masks(string table)
        {
            // Opens no recorder scope, so calls to Masks leave no trace.
            return (string)Invoke("Masks", table);
        }

        public string Databases 
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.Databases, string.Empty))
                {
                    // Reads the COM property through the base indexer; the returned string is
                    // traced verbatim.
                    var result = (string)this["Databases"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public ISaperionCollection DdcFields (string database)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.DdcFields, database))
            {
                // DDCFields is a parameterised COM property, so the database name is passed as its
                // argument.
                var comObject = Property ("DDCFields", database);

                // The collection turns each COM element into a typed field through
                // DdcField.CreateObject, passed as a factory.
                var result = new SaperionCollection (comObject, DdcField.CreateObject);
                // Reading Count here touches the COM collection at once, so the trace reads e.g.
                // "Archive has 12 DDC fields".
                recorder.SetScopeReturnValue(string.Format("{0} has {1} DDC fields", database, result.Count));

                return result;
            }
        }

        public ISaperionCollection TopLevelWindows ()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.GuiModule.TopLevelWindows, string.Empty))
            {
                var comObject = Property ("TopLevelWindows");

                // The type is qualified with Api because inside this class the bare name
                // TopLevelWindows means this method.
                var result = new SaperionCollection (comObject, Api.TopLevelWindows.CreateObject);
                recorder.SetScopeReturnValue(string.Format("Found {0} top level windows", result.Count));

                return result;
            }
        }

        public ISaperionCollection Forms ()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.GuiModule.Forms, string.Empty))
            {
                var comObject = Property("Forms");

                // Forms come back as masks, so each element is wrapped by Mask.CreateObject.
                var result = new SaperionCollection(comObject, Mask.CreateObject);
                recorder.SetScopeReturnValue(string.Format("Found {0} forms", result.Count));

                return result;
            }
        }

        public string DocDefinition
        {
            get
            {
                // No variable is kept because no return value is recorded; the scope only marks
                // the call.
                using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.DocDefinition, string.Empty))
                {
                    return (string)this["DocDefinition"];
                }
            }
        }

        public string IndexMask
        {
            get
            {
                using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.IndexMask, string.Empty))
                {
                    return (string)this["IndexMask"];
                }
            }
        }

        public void ShowWindow(int show)
        {
            // The show value is formatted with the invariant culture so the trace text is the same
            // on every locale.
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.GuiModule.ShowWindow, show.ToString(CultureInfo.InvariantCulture)))
            {
                Invoke ("ShowWindow", show);
            }
        }

        /// <seealso cref="ISaperionApplication.FindMaskByName"/>
        public IMask FindMask (string title)
        {
            // Looks a mask up by title and opens no recorder scope; FindMaskByName does the same
            // lookup by file name.
            return Mask.CreateObject (Invoke ("FindMask", title));
        }

        public IMask FindMaskByName (string filename)
        {
            return Mask.CreateObject (Invoke ("FindMaskByName", filename));
        }

        public IMask OpenQuery (string dbname, string mask)
        {
            // The database name and mask are forwarded as given, and the COM result is wrapped as
            // a mask without tracing.
            return Mask.CreateObject (Invoke ("OpenQuery", dbname, mask));
        }

        public IMask UserQuery (string dbname, string mask)
        {
            return Mask.CreateObject (Invoke ("UserQuery", dbname, mask));
        }

        public string UserName
        {
            get
            {
                // UserName and UserFullName share the CurrentUser opcode; the text argument tells
                // the two apart in the trace.
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CurrentUser, "UserName"))
                {
                    var result = (string)this["UserName"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string UserFullName
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CurrentUser, "UserFullName"))
                {
                    var result = (string)this["UserFullName"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string Version
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.Version, string.Empty))
                {
                    // The version text is returned and traced exactly as the COM property gives
                    // it.
                    var result = (string)this["Version"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public bool Offline
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Offline, string.Empty))
                {
                    // The cast unboxes the COM value, so a non-boolean result throws instead of
                    // returning false.
                    var result = (bool)this["Offline"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        #endregion

        #region gui

        public string Title
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.GuiModule.Title, string.Empty))
                {
                    var result = (string)this["Title"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string StatusLine
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.GuiModule.StatusLine, string.Empty))
                {
                    var result = (string)this["StatusLine"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

         #endregion

        #region Login 

        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Login(string user)
        {
            // The tags "Login(1)" to "Login(5)" record which overload ran, counted by its number
            // of arguments.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Login, "Login(1)"))
            {
                // Only the user name is traced here, since this overload has no password.
                recorder.RecordInformation("Username:'{0}'", user);

                Invoke ("Login", user);
            }
        }

        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Login(string user, string passwd)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Login, "Login(2)"))
            {
                // Only the password's length is traced, never its text; passwd must not be null
                // because Length is read before the COM call.
                recorder.RecordInformation("Username:'{0}', PW with {1} characters", user, passwd.Length);

                Invoke ("Login", user, passwd);
            }
        }

        /// <summary>User, Password, Kind(20) (Windows processes Rolefeld (Kind=20) are supported)</summary> 
        /// <example>Login("OCR", "geheim")</example> 
        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Login(string user, string passwd, int userKind)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Login, "Login(3)"))
            {
                // The user kind is traced as a number, e.g. 20 as in the example above.
                recorder.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}", user, passwd.Length, userKind);

                Invoke ("Login", user, passwd, userKind);
            }
        }

        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Login(string user, string passwd, int userKind, bool multiple)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Login, "Login(4)"))
            {
                recorder.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}, Multiple:{3}",
                                           user, passwd.Length, userKind, multiple);

                // Arguments are forwarded in the same order the COM Login takes them: user,
                // password, kind, multiple.
                Invoke ("Login", user, passwd, userKind, multiple);
            }
        }

        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Login(string user, string passwd, int userKind, bool multiple, string client)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Login, "Login(5)"))
            {
                recorder.RecordInformation("Username:'{0}', PW with {1} characters, Userkind:{2}, Multiple:{3}, Client:'{4}'",
                                          user, passwd.Length, userKind, multiple, client);

                // The client string is the last COM argument and is traced in full between quotes.
                Invoke ("Login", user, passwd, userKind, multiple, client);
            }
        }

        /// <remarks>Authentication and Authorization are done by the underlying committed DMS server.</remarks>
        public void Logout ()
        {
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.Logout, "Logout"))
            {
                // Ends the session held by the COM object; members that read session state reflect
                // the next Login after this.
                Invoke ("Logout");
            }
        }

        public string FileText (string filename)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ArchivingModule.FileText, filename))
            {
                // The file's text is read in full by the COM call.
                var result = (string)Invoke ("FileText", filename);
                // Reading Length makes a null result throw, and the trace records only the size,
                // e.g. "Filetext containing 512 characters".
                recorder.SetScopeReturnValue(string.Format("Filetext containing {0} characters", result.Length));
                return result;
            }
        }

        public IUser CurrentUser
        {
            get
            {
                using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CurrentUser, "CurrentUser"))
                {
                    // The COM property's value is wrapped as a user without recording an outcome.
                    return User.CreateObject (this["CurrentUser"]);
                }
            }
        }

        #endregion

        #region Query rights management

        public IGroup SearchGroup (string name)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.SearchGroup, name))
            {
                // Searches by name and wraps the COM result as a group; a null wrapper is traced
                // as "fail".
                var result = Group.CreateObject(Invoke("SearchGroup", name));

                recorder.SetScopeReturnValue(result != null ? "success" : "fail");

                return result;
            }
        }

        public IUser SearchUser (string name)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.SearchUser, name))
            {
                // Searches by name and wraps the COM result as a user; a null wrapper is traced as
                // "fail".
                var result = User.CreateObject(Invoke("SearchUser", name));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public IProfile SearchProfile (string name)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.SearchProfile, name))
            {
                var result = Profile.CreateObject(Invoke("SearchProfile", name));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public IProfile SearchRole (string name)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.SearchRole, name))
            {
                // Roles are wrapped by Profile.CreateObject, so a role and a profile share the
                // IProfile type.
                var result = Profile.CreateObject(Invoke("SearchRole", name));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public bool CreateGlobal(string glblName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CreateGlobal, glblName))
            {
                // The COM call's boolean is unboxed and traced as it is.
                var result = (bool)Invoke("CreateGlobal", glblName);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool SetGlobal(string glblName, object val)
        {
            // val must not be null because its text is taken before the scope opens.
            var valText = val.ToString();

            // Only the first ten characters of the value are traced, e.g. "abcdefghijklmn" gives
            // "Name=abcdefghij"; Math.Min keeps shorter values from overrunning.
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.SetGlobal, string.Format("{0}={1}", glblName, valText.Substring(0, Math.Min(10, valText.Length)))))
            {
                // The original object, not its text, is sent to the COM call.
                var result = (bool)Invoke("SetGlobal", glblName, val);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }


        public string GetGlobal(string glblName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.GetGlobal, string.Format("{0}", glblName)))
            {
                var result = (string)Invoke("GetGlobal", glblName);
                // A null or empty value is traced as "<null>", any other as at most its first ten
                // characters; the full value is returned.
                recorder.SetScopeReturnValue(string.IsNullOrEmpty(result) ? "<null>" : result.Substring(0, Math.Min(10, result.Length)));
                return result;
            }
        }

        public bool DeleteGlobal(string glblName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.DeleteGlobal, string.Format("{0}", glblName)))
            {
                // Deletes the named global; the COM boolean is traced and returned.
                var result = (bool)Invoke("DeleteGlobal", glblName);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }

        public IAcl SearchAcl (string name)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.SearchAcl, name))
            {
                // The wrapper is cast to IAcl; a null wrapper is traced as "fail".
                IAcl result = (IAcl)Acl.CreateObject(Invoke("SearchACL", name));
                recorder.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public ISaperionAclCollection Acls
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.Acls, string.Empty))
                {
                    // ACLs is read as a COM property and wrapped element by element through
                    // Acl.CreateObject.
                    var comObject = Property("ACLs");

                    var result = new SaperionAclCollection(comObject, Acl.CreateObject);
                    // The trace reads -1 when the COM property was null, which tells a missing
                    // collection from an empty one with Count 0.
                    recorder.SetScopeReturnValue(comObject != null ? result.Count : -1);
                    return result;
                }
            }
        }

        #endregion

        #region features

        public bool IsIndexMask (string maskName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ConfigurationModule.IsIndexMask, maskName))
            {
                // Asks the COM object whether the named mask is an index mask; the boolean is
                // traced.
                var result = (bool)Invoke("IsIndexMask", maskName);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }

        public object RunScript(string sub, object arg)
        {
            using (DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.RunScript, sub))
            {
                // The argument is passed through unchanged and the raw COM result is returned
                // untyped; only the sub name is traced.
                return Invoke ("RunScript", sub, arg);
            }
        }

        public int GetUniqueId (string context, int initialStartValue)
        {
            // The trace key joins context and start value, e.g. "Invoice/1000".
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.ArchivingModule.GetUniqueId, string.Format("{0}/{1}", context, initialStartValue)))
            {
                // The COM result is unboxed to int, so a value of any other type throws.
                var result = (int)Invoke("GetUniqueId", context, initialStartValue);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }

        #endregion 

        #region multi tenant facilities

        /// <remarks>Valid after connecting to the DMS server.</remarks>
        public int SysClient 
        {
            get 
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CurrentTenant, "SysClient"))
                {
                    // The tenant number is unboxed to int and traced as a number.
                    var result = (int)this["SysClient"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        /// <remarks>Valid after connecting to the DMS server.</remarks>
        public string SysClientSuffix 
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.CurrentTenant, "SysClientSuffix"))
                {
                    // Reads the same COM property as SysClient but turns it into a suffix.
                    var client = (int)this["SysClient"];
                    var result = string.Empty;
                    // Zero or a negative number gives an empty suffix, so tenant-less names stay
                    // unchanged.
                    if (client > 0)
                    {
                        // The number is written in lowercase hexadecimal after an underscore, e.g.
                        // 26 gives "_1a" and 255 gives "_ff".
                        result = string.Format("_{0:x}", client);
                    }

                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Logs in with credentials stored in the ini section named by returnValue. Of the
        /// parameters only multiple and returnValue are used; the other values are replaced by what
        /// is read from the section, and no recorder scope is opened.
        /// </summary>
        public void GetSafeProcess(string process, string param, int processKind, bool multiple, string param2, string returnValue)
        {
            string subCon = param2;
            int pro = processKind;
            string userPwd = param;
            bool multi = multiple;
            string user = process;
            // User falls back to "OCR" when the section has no User entry; Mandant falls back to
            // an empty client string.
            user = ReadString(returnValue, "User", "OCR");
            userPwd = ReadString(returnValue, "Key", "<KEY_PLACEHOLDER>");
            subCon = ReadString(returnValue, "Mandant", "");
            // vBuf starts empty with room for 50 characters; vBuf2 holds the stored Key and vBuf3
            // the InitVector read from the same section.
            StringBuilder vBuf = new StringBuilder(50); vBuf.Insert(0, "");
            StringBuilder vBuf2 = new StringBuilder(50); vBuf2.Insert(0, userPwd);
            StringBuilder vBuf3 = new StringBuilder(50); vBuf3.Insert(0, ReadString(returnValue, "InitVector", "<INIT_VECTOR_PLACEHOLDER>"));

            // userKind defaults to 20; a non-numeric entry makes int.Parse throw FormatException
            // before any login is attempted.
            pro = int.Parse(ReadString(returnValue, "userKind", "20"));
            
            DllImportSap.A(vBuf, vBuf2, vBuf3);   //Decodieren   

            // Whatever vBuf holds after the DllImportSap.A call is sent as the password, together
            // with the user, kind, multiple flag and client read above.
            Invoke("Login", user, vBuf.ToString(), pro, multi, subCon);
        }
        #endregion multi tenant facilities

        #region administration
        public ISaperionGroupCollection Groups
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.Groups, string.Empty))
                {
                    // Reads the COM Groups property and wraps each element through
                    // Group.CreateObject.
                    var comObject = Property("Groups");
                    var result = new SaperionGroupCollection(comObject, Group.CreateObject);
                    // -1 in the trace marks a null COM property, as with Acls.
                    recorder.SetScopeReturnValue(comObject != null ? result.Count : -1);
                    return result;
                }
            }
        }
        
        public ISaperionUserCollection Users
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.Users, string.Empty))
                {
                    var comObject = Property("Users");
                    // Same pattern for users: elements are wrapped by User.CreateObject and the
                    // count or -1 is traced.
                    ISaperionUserCollection result = new SaperionUserCollection(comObject, User.CreateObject);
                    recorder.SetScopeReturnValue(comObject != null ? result.Count : -1);
                    return result;
                }
            }
        }

        public ISaperionProfileCollection Profiles
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.Profiles, string.Empty))
                {
                    var comObject = Property("Profiles");
                    // Profiles are wrapped element by element through Profile.CreateObject, and
                    // the trace records their count, or -1 when the COM property is null.
                    var result = new SaperionProfileCollection(comObject, Profile.CreateObject);
                    recorder.SetScopeReturnValue(comObject != null ? result.Count : -1);
                    return result;
                }
            }
        }

        public void AddGroup(string groupName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.AddGroup, groupName))
            {
                // Creates the group through the COM object; nothing is returned, so failures show
                // only as exceptions from Invoke.
                Invoke("AddGroup", groupName);
            }
        }

        public void AddUser(string userName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.AddUser, userName))
            {
                // Creates the user through the COM object; nothing is returned, so failures show
                // only as exceptions from Invoke.
                Invoke("AddUser", userName);
            }
        }

        public void AddRole(string roleName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.AddRole, roleName))
            {
                // Creates the role through the COM object; nothing is returned, so failures show
                // only as exceptions from Invoke.
                Invoke("AddRole", roleName);
            }
        }

        public void AddAcl(string aclName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.AddAcl, aclName))
            {
                // The COM method name is spelled AddACL, and late-bound names are passed exactly
                // as written here.
                Invoke("AddACL", aclName);
            }
        }

        public void DeleteGroup(string groupName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.DeleteGroup, groupName))
            {
                // Removes the named group through the COM object; the name is also the trace key.
                Invoke("DeleteGroup", groupName);
            }
        }

        public void DeleteUser(string userName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.DeleteUser, userName))
            {
                // Removes the named user through the COM object; the name is also the trace key.
                Invoke("DeleteUser", userName);
            }
        }

        public void DeleteRole(string roleName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.DeleteRole, roleName))
            {
                // Removes the named role through the COM object; the name is also the trace key.
                Invoke("DeleteRole", roleName);
            }
        }

        public void DeleteAcl(string aclName)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.DeleteAcl, aclName))
            {
                // Removes the named ACL through the COM object; the name is also the trace key.
                Invoke("DeleteAcl", aclName);
            }
        }

        public string EffectiveUserIDs
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.EffectiveUserIDs, string.Empty))
                {
                    // The IDs come back as a single string and are traced verbatim.
                    var result = (string) this["EffectiveUserIDs"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public void ShowLogin()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.ShowLogin, string.Empty))
            {
                // Asks the COM object to show its login dialog; the call returns nothing.
                Invoke("ShowLogin");
            }
        }

        public bool ErrorsEnabled
        {
            get
            {
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.ErrorsEnabled, "Get"))
                {
                    // Getter and setter share one opcode; the argument text "Get" or "Set(…)"
                    // tells them apart.
                    var result = (bool)this["ErrorsEnabled"];
                    recorder.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                // The new value is part of the trace text, e.g. setting true records "Set(True)".
                using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.SessionModule.ErrorsEnabled, string.Format("Set({0})", value)))
                {
                    // Assigning through the base indexer writes the COM property.
                    this["ErrorsEnabled"] = value;
                }
            }
        }

        public void UserExport(string path)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.UserExport, path))
            {
                // The export path is forwarded unchanged and is also the trace key.
                Invoke("UserExport", path);
            }
        }

        public void WriteEventLog(string title, string note, int kind)
        {
            // The format puts kind first, e.g. title "Import", note "done", kind 2 gives "2:
            // Import/done".
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.WriteEventLog, string.Format("{2}: {0}/{1}", title, note, kind)))
            {
                Invoke("WriteEventLog", title, note, kind);
            }
        }

        public void WriteEventLog(string title, string note)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.Diagnostic, OpCodes.AdministrationModule.WriteEventLog, string.Format("{0}/{1}", title, note)))
            {
                // Without a kind the COM call gets only title and note; the trace is "title/note".
                Invoke("WriteEventLog", title, note);
            }
        }

        #endregion
    }
}
