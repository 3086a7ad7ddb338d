/*
 * Wraps an input form on the late-bound COM object: field lookup and editing, templates, searches
 * that yield cursors, forwarding to a basket and the form's buttons. Almost every member opens a
 * recorder scope, invokes the named COM member inside it and, for getters, stores a return value
 * or a success/fail marker before returning, so each call leaves one trace entry. The SetField and
 * Field overloads skip the recorder and call the COM object directly. Long SQL text is cut by
 * ShortenQuery for the trace only; the COM call always gets the full query.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.PeldeRel.Shared.Saperion.OpCodes;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Mask : LateBoundComObject, IMask
    {
        public Mask(object o)
            : base(o)
        {
        }

        #region IMask members

        public string Acl
        {
            get
            {
                // The scope is opened before the COM read, and its return value is set only after
                // the read succeeds; using disposes the scope even when the read throws.
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Acl))
                {
                    var res = (string) this["ACL"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public MaskType Type
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Type))
                {
                    // Unboxing to the enum needs a boxed int-compatible value; for a number with
                    // no MaskType name, ToString records just the digits.
                    var type = (MaskType) this["Type"];
                    scope.SetScopeReturnValue(type.ToString());
                    return type;
                }
            }
        }

        public string DbName
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.DbName))
                {
                    var res = (string) this["DBName"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public IDocument Document
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Document))
                {
                    // A null COM property becomes a null IDocument, and the trace records "fail"
                    // without any exception.
                    var res = Api.Document.CreateObject(this["Document"]);
                    scope.SetScopeReturnValue(res != null ? "success" : "fail");
                    return res;
                }
            }
        }

        public string Name
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Name))
                {
                    var res = (string) this["Name"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public ISaperionCollection Controls
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Controls))
                {
                    // The collection is built even when the property is null; only the trace shows
                    // "fail" in that case, so callers cannot tell from the returned object alone.
                    var controlsProp = Property("Controls");
                    var res = new SaperionCollection(controlsProp, Control.CreateObject);
                    scope.SetScopeReturnValue(controlsProp != null ? "success" : "fail");
                    return res;
                }
            }
        }

        public string Selected
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Selected))
                {
                    var res = (string) this["Selected"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public ICursor Cursor
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.Cursor))
                {
                    // Same null handling as Document: no cursor gives null plus a "fail" trace
                    // entry.
                    var res = Api.Cursor.CreateObject(this["Cursor"]);
                    scope.SetScopeReturnValue(res != null ? "success" : "fail");
                    return res;
                }
            }
        }

        public void Cancel()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Cancel))
            {
                Invoke("Cancel");
            }
        }

        public void Enable(int fieldId, bool enabled)
        {
            // Traced as, for example, "12=True" for field 12 being enabled.
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Enable, "{0}={1}", fieldId, enabled))
            {
                Invoke("Enable", fieldId, enabled);
            }
        }

        public int FieldId(string fieldName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.FieldId, fieldName))
            {
                // The result is unboxed, so a COM return that is not a boxed int throws
                // InvalidCastException inside the scope.
                var res = (int) Invoke("FieldID", fieldName);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public int FieldId(string fieldName, FieldLimits limit)
        {
            // The limit is traced by its enum name but sent to COM as its underlying int value.
            using (
                var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.FieldId, "{0} ({1})", fieldName,
                    limit.ToString()))
            {
                var res = (int) Invoke("FieldID", fieldName, (int) limit);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public void Forward(BasketType basket, string user)
        {
            // The basket is traced by name and passed to COM as an int; the user name appears in
            // the trace as given.
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Forward, "{0} {1}", basket.ToString(), user))
            {
                Invoke("Forward", (int) basket, user);
            }
        }

        public void Ignore()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Ignore))
            {
                Invoke("Ignore");
            }
        }

        public void SelectTemplate(bool forSave)
        {
            // When forSave is false the trace argument is an empty string, so only the true case
            // is visible in the trace.
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.SelectTemplate, forSave ? "forSave" : ""))
            {
                Invoke("SelectTemplate", forSave);
            }
        }

        public void LoadTemplate(string template)
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.LoadTemplate, template))
            {
                Invoke("LoadTemplate", template);
            }
        }

        public void SaveTemplate(string template)
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.SaveTemplate, template))
            {
                Invoke("SaveTemplate", template);
            }
        }

        public void Ocr()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Ocr))
            {
                Invoke("OCR");
            }
        }

        public void Ok()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Ok))
            {
                Invoke("Ok");
            }
        }

        public void PushButton(int buttonId)
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.PushButton, "{0}", buttonId))
            {
                Invoke("PushButton", buttonId);
            }
        }

        public void Recalc(int fieldId)
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Recalc, "{0}", fieldId))
            {
                Invoke("Recalc", fieldId);
            }
        }

        public void RefreshList()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.RefreshList))
            {
                Invoke("RefreshList");
            }
        }

        public void RefreshList(bool all)
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.RefreshList, all ? "all" : ""))
            {
                Invoke("RefreshList", all);
            }
        }

        public void Search()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.Search))
            {
                Invoke("Search");
            }
        }

        public ICursor SearchCursor()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.SearchCursor))
            {
                var res = Api.Cursor.CreateObject(Invoke("SearchCursor"));
                scope.SetScopeReturnValue(res != null ? "success" : "fail");
                return res;
            }
        }

        public ICursor SearchSqlCursor(string query)
        {
            // Only the traced text is shortened; a null query throws inside ShortenQuery before
            // the scope opens or COM is called.
            using (var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.SearchSqlCursor, ShortenQuery(query)))
            {
                var res = Api.Cursor.CreateObject(Invoke("SearchSQLCursor", query));
                scope.SetScopeReturnValue(res != null ? "success" : "fail");
                return res;
            }
        }

        public ICursor SearchSqlCursor(string query, bool useField)
        {
            using (
                var scope = DmsRecorder.RecordScope(Reasons.API, MasksModule.SearchSqlCursor, "{0} ({1})",
                    ShortenQuery(query), useField ? "useField" : ""))
            {
                var res = Api.Cursor.CreateObject(Invoke("SearchSQLCursor", query, useField));
                scope.SetScopeReturnValue(res != null ? "success" : "fail");
                return res;
            }
        }

        public void SetFocus()
        {
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.SetFocus))
            {
                Invoke("SetFocus");
            }
        }

        public void SetString(int fieldId, string value)
        {
            // The value is written to the trace in full, with no shortening.
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.SetString, "{0}={1}", fieldId, value))
            {
                Invoke("SetString", fieldId, value);
            }
        }

        public void SearchSql(string query, bool useField)
        {
            using (
                DmsRecorder.RecordScope(Reasons.API, MasksModule.SearchSql, "{0} ({1})", ShortenQuery(query),
                    useField ? "useField" : ""))
            {
                Invoke("SearchSQL", query, useField);
            }
        }

        /// <summary>
        /// This overload and the SetField and Field overloads below bypass the recorder, so they
        /// leave no trace entry.
        /// </summary>
        public void SetField(string fieldName, string content)
        {
            Invoke("SetField", fieldName, content);
        }

        /// <summary>
        /// Here the limit is a plain int, unlike FieldId, which takes a FieldLimits and converts
        /// it.
        /// </summary>
        public void SetField(string fieldName, string content, int limit)
        {
            Invoke("SetField", fieldName, content, limit);
        }

        public string Field(string fieldName)
        {
            // The reference cast lets a null field value come back as null.
            return (string) Invoke("Field", fieldName);
        }

        public string Field(string fieldName, int limit)
        {
            return (string) Invoke("Field", fieldName, limit);
        }

        public string Field(string fieldName, int limit, string lookupField)
        {
            return (string) Invoke("Field", fieldName, limit, lookupField);
        }

        public string Field(string fieldName, string lookupField)
        {
            return (string) Invoke("Field", fieldName, lookupField);
        }

        public void SaveAsXml()
        {
            // The trace gets a fixed description in place of call arguments.
            using (DmsRecorder.RecordScope(Reasons.API, MasksModule.SaveAsXml, "Saving Mask as XML"))
            {
                Invoke("SaveAsXML");
            }
        }

        #endregion

        /// <summary>
        /// Cuts text to its first 100 characters for tracing: a 250-character query is traced as
        /// characters 0–99, while a query of 100 characters or fewer is traced whole.
        /// </summary>
        private static string ShortenQuery(string query)
        {
            return query.Length > 100 ? query.Substring(0, 100) : query;
        }

        /// <summary>
        /// Internal factory that maps null to null, so absent forms never get a wrapper.
        /// </summary>
        internal static IMask CreateObject(object o)
        {
            return o == null ? null : new Mask(o);
        }
    }
}
