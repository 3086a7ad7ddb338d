/*
 * Stand-in for the archive client: an open form of a mask. An index form shows a document: its
 * fields start with the document's index values, and Ok writes the input fields that the table
 * defines back into the document and archives it (Store, or SaveChanges for an archived one). A
 * query form searches its table: Search, SearchSQL and their cursor forms take the filled input
 * fields as conditions (=, or LIKE for a value with * or %) and a query in the archive's dialect.
 * Opening a form puts its definition into the client's cache of system files (Folders/@SysFileCache),
 * where SaveAsXML writes it as XML. Templates are the field values kept in a file of the INI
 * folder. Cancel, Ignore and Ok close the form. Recognition (OCR), baskets and the client's dialogs
 * are not rebuilt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Saperion
{
    public sealed class Mask
    {
        private static readonly List<Mask> Open = new List<Mask>();
        private readonly MaskDefinition definition;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Control> controls;
        private Cursor cursor;

        private Mask(MaskDefinition definition, string database, Document document, int type)
        {
            this.definition = definition;
            DBName = database;
            Document = document;
            Type = type;
            HWnd = Handles.Next();
            controls = definition.Fields.Select((f, i) => new Control(this, f.Item1, f.Item2, i)).ToList();
            foreach (var field in definition.Fields.Where(f => f.Item2 == 1))
                values[field.Item1] = document?.GetProperty(field.Item1) ?? string.Empty;
            File.Copy(definition.File, Path.Combine(Settings.Folder("SysFileCache"), definition.Name + ".QBE"), true);
            lock (Open)
                Open.Add(this);
        }

        internal static IList<Mask> Forms
        {
            get
            {
                lock (Open)
                    return Open.ToList();
            }
        }

        public string Name => definition.Name;

        public string Title => definition.Title;

        public string DBName { get; }

        /// <summary>1 for an index form, 2 for a query form.</summary>
        public int Type { get; }

        public string ACL => (string)definition.Xml.Root.Attribute("ACL") ?? string.Empty;

        public Document Document { get; }

        public Cursor Cursor => cursor;

        public string Selected => string.Empty;

        internal int HWnd { get; }

        public Collection Controls => new Collection(() => controls);

        internal static Mask OpenIndexForm(string name, Document document)
        {
            Session.Require();
            var definition = MaskDefinition.Find(name);
            if (definition == null)
                return null;
            if (string.IsNullOrEmpty(document.Dbname))
                document.Dbname = definition.Database;
            document.IndexForm = definition.Name;
            return new Mask(definition, document.Dbname, document, 1);
        }

        internal static Mask OpenQueryForm(string database, string name)
        {
            Session.Require();
            var definition = MaskDefinition.Find(name);
            return definition == null ? null : new Mask(definition, string.IsNullOrEmpty(database) ? definition.Database : database, null, 2);
        }

        #region fields

        /// <summary>The value of an input field; null for a name the form has no input field for.</summary>
        public string Field(string fieldName)
        {
            string value;
            return values.TryGetValue(fieldName, out value) ? value : null;
        }

        public string Field(string fieldName, int limit) => Field(fieldName);

        public string Field(string fieldName, string lookupField) => Field(fieldName);

        public string Field(string fieldName, int limit, string lookupField) => Field(fieldName);

        public void SetField(string fieldName, string content)
        {
            if (!values.ContainsKey(fieldName))
                throw new ArgumentException("The mask " + Name + " has no field " + fieldName + ".");
            values[fieldName] = content ?? string.Empty;
        }

        public void SetField(string fieldName, string content, int limit) => SetField(fieldName, content);

        public int FieldID(string fieldName) => controls.FirstOrDefault(c => string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase))?.IDNr ?? 0;

        public int FieldID(string fieldName, int limit) => FieldID(fieldName);

        public void SetString(int fieldId, string value) => SetField(ById(fieldId).Name, value);

        public void Enable(int fieldId, bool enabled) => ById(fieldId).Enabled = enabled;

        public void Recalc(int fieldId)
        {
        }

        private Control ById(int fieldId)
        {
            var index = fieldId - Control.FirstId;
            if (index < 0 || index >= controls.Count)
                throw new ArgumentOutOfRangeException(nameof(fieldId), "The mask " + Name + " has no control " + fieldId + ".");
            return controls[index];
        }

        #endregion

        #region searching

        public void Search() => cursor = Query.Run(DBName, FieldCondition());

        public Cursor SearchCursor()
        {
            Search();
            return cursor;
        }

        /// <summary>With useField, the filled input fields narrow the rows of the query.</summary>
        public void SearchSQL(string query, bool useField)
        {
            cursor = Query.Run(DBName, query);
            if (useField)
                cursor = cursor.Within(Query.Run(DBName, FieldCondition()));
        }

        public Cursor SearchSQLCursor(string query)
        {
            SearchSQL(query, false);
            return cursor;
        }

        public Cursor SearchSQLCursor(string query, bool useField)
        {
            SearchSQL(query, useField);
            return cursor;
        }

        private string FieldCondition()
        {
            return string.Join(" AND ", values.Where(v => v.Value.Length > 0 && Settings.Database(DBName)?.Elements("Field")
                    .Any(f => string.Equals((string)f.Attribute("Name"), v.Key, StringComparison.OrdinalIgnoreCase)) != false)
                .Select(v => v.Key + (v.Value.IndexOfAny(new[] { '*', '%' }) >= 0 ? " LIKE '" : " = '") + v.Value.Replace("'", "''") + "'"));
        }

        #endregion

        #region buttons and templates

        public void Ok()
        {
            if (Document == null)
            {
                Search();
                return;
            }
            var tableFields = Settings.Database(DBName)?.Elements("Field").Select(f => (string)f.Attribute("Name")).ToList();
            foreach (var value in values.Where(v => tableFields == null || tableFields.Contains(v.Key, StringComparer.OrdinalIgnoreCase)))
                Document.SetProperty(value.Key, value.Value);
            if (!Document.Store())
                throw new InvalidOperationException(Document.LastErrorMsg);
            Close();
        }

        public void Cancel() => Close();

        public void Ignore() => Close();

        public void PushButton(int buttonId) => ById(buttonId);

        public void SetFocus()
        {
        }

        public void RefreshList()
        {
        }

        public void RefreshList(bool all)
        {
        }

        public void OCR()
        {
        }

        public void Forward(int basket, string user)
        {
        }

        public void SelectTemplate(bool forSave)
        {
        }

        public void SaveTemplate(string template)
        {
            File.WriteAllLines(TemplateFile(template), values.Select(v => v.Key + "=" + v.Value));
        }

        public void LoadTemplate(string template)
        {
            foreach (var line in File.ReadAllLines(TemplateFile(template)).Where(l => l.Contains("=")))
            {
                var pair = line.Split(new[] { '=' }, 2);
                if (values.ContainsKey(pair[0]))
                    values[pair[0]] = pair[1];
            }
        }

        public void SaveAsXML()
        {
            definition.Xml.Save(Path.Combine(Settings.Folder("SysFileCache"), definition.Name + ".QBE"));
        }

        private string TemplateFile(string template)
        {
            var folder = Path.Combine(Settings.Folder("Ini"), "Templates", Name);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, template + ".txt");
        }

        private void Close()
        {
            lock (Open)
                Open.Remove(this);
        }

        #endregion
    }
}
