/*
 * Stand-in for the archive client: an archive document (ProgID Saperion.Document). It holds the
 * table (Dbname), the index values (properties; those added as not persistent are not stored) and
 * the files (elements) of the document. Store archives a new document: it gets a hex UID, the next
 * row number of its table and a first revision, and its files are copied into the document store;
 * SaveChanges writes the values of an archived one as a new revision. Load reads one by its hex
 * UID. Locks, check-out and check-in are lock files of the store. The index state (SYSINDEXSTATE) is
 * read and set as a property and stored with the document: 65000 and above is a document in the
 * archive's recycle bin. Delete removes an archived document for good. Index, TryIndex and EditIndex
 * open a mask as the document's index form (see Mask). Viewing, editing and printing images, baskets,
 * annotations and bitmaps belong to the client's viewer and are not rebuilt: they do nothing or
 * give nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Saperion
{
    [ProgId("Saperion.Document")]
    public sealed class Document
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> temporary = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private List<string> files = new List<string>();
        private List<XElement> revisions = new List<XElement>();
        private Document parent;
        private Document linkTarget;
        private int rowId;
        private int indexState;

        public Document()
        {
            Name = FormatName = ACL = IndexForm = string.Empty;
        }

        public string Dbname { get; set; }

        public string HexUID { get; set; }

        public string UID { get { return HexUID; } set { HexUID = value; } }

        public string DirectUID { set { HexUID = value; } }

        public string RevisionUID => (string)revisions.LastOrDefault()?.Attribute("UID");

        public string Name { get; set; }

        public string FormatName { get; set; }

        public string ACL { get; set; }

        public string IndexForm { get; internal set; }

        public int LastError { get; private set; }

        public string LastErrorMsg { get; private set; } = string.Empty;

        public int PageID { get; set; }

        public int NumElems => files.Count;

        public string NumPages => files.Count.ToString(CultureInfo.InvariantCulture);

        public int DocType => files.Count > 0 ? 1 : 0;

        public object Root => parent ?? this;

        public Collection Frames => new Collection(() => new object[0]);

        public int ArchivedSize => Stored ? files.Where(File.Exists).Sum(f => (int)new FileInfo(f).Length) : 0;

        public string FileFullName => files.FirstOrDefault() ?? string.Empty;

        public string FileName => Path.GetFileName(FileFullName);

        public string FilePath => files.Count > 0 ? Path.GetDirectoryName(FileFullName) : string.Empty;

        public string FileDate => files.Count > 0 ? File.GetLastWriteTime(FileFullName).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;

        public string FileTime => files.Count > 0 ? File.GetLastWriteTime(FileFullName).ToString("HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;

        /// <summary>The user who has the document locked or checked out; empty when nobody has.</summary>
        [IndexerName("CheckedBy")]
        public string this[int elem] => Stored ? DocumentStore.LockHolder(Dbname, HexUID) ?? string.Empty : string.Empty;

        private bool Stored => !string.IsNullOrEmpty(HexUID) && !string.IsNullOrEmpty(Dbname) && File.Exists(DocumentStore.File(Dbname, HexUID));

        #region index values

        /// <summary>Null for a property the document does not have.</summary>
        public string GetProperty(string fieldName)
        {
            string value;
            if (IsIndexState(fieldName))
                return indexState.ToString(CultureInfo.InvariantCulture);
            return values.TryGetValue(fieldName, out value) ? value : Field(fieldName) != null ? string.Empty : null;
        }

        /// <summary>One value of a multi-value field: the values are split at the field's separators.</summary>
        public string GetProperty(string fieldName, int index)
        {
            var field = Field(fieldName);
            var separators = ((string)field?.Attribute("MultiValueSeparators") ?? ";").ToCharArray();
            var parts = (GetProperty(fieldName) ?? string.Empty).Split(separators);
            return index >= 0 && index < parts.Length ? parts[index] : null;
        }

        public void SetProperty(string fieldName, string content)
        {
            if (IsIndexState(fieldName))
                indexState = int.Parse(content, CultureInfo.InvariantCulture);
            else
                values[fieldName] = content ?? string.Empty;
        }

        public void SetProperty(string fieldName, string content, bool index)
        {
            SetProperty(fieldName, content);
        }

        public void AddProperty(string fieldName, bool persistent)
        {
            AddProperty(fieldName, persistent, null);
        }

        public void AddProperty(string name, bool persistent, object initialvalue)
        {
            values[name] = Convert.ToString(initialvalue, CultureInfo.InvariantCulture) ?? string.Empty;
            if (persistent)
                temporary.Remove(name);
            else
                temporary.Add(name);
        }

        public void RemoveProperty(string fieldName)
        {
            values.Remove(fieldName);
            temporary.Remove(fieldName);
        }

        public int GetFieldLen(string fieldName)
        {
            return (int?)Field(fieldName)?.Attribute("Length") ?? (GetProperty(fieldName) ?? string.Empty).Length;
        }

        internal IEnumerable<KeyValuePair<string, string>> Values => values;

        private static bool IsIndexState(string fieldName) => string.Equals(fieldName, "SYSINDEXSTATE", StringComparison.OrdinalIgnoreCase);

        private XElement Field(string fieldName)
        {
            return Dbname == null ? null : Settings.Database(Dbname)?.Elements("Field")
                .FirstOrDefault(f => string.Equals((string)f.Attribute("Name"), fieldName, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region storing and loading

        public bool Store()
        {
            if (Stored)
                return SaveChanges();
            var session = Session.Require();
            if (string.IsNullOrEmpty(Dbname) || Settings.Database(Dbname) == null)
                return Fail(1, "The document has no archive table (Dbname).");
            HexUID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            rowId = DocumentStore.NextRowId(Dbname);
            var folder = Path.Combine(DocumentStore.TableFolder(Dbname), HexUID);
            Directory.CreateDirectory(folder);
            files = files.Select((f, i) => References.Contains(f) ? f : Copy(f, Path.Combine(folder, i + "_" + Path.GetFileName(f)))).ToList();
            return Write(session);
        }

        public bool SaveChanges()
        {
            return SaveChanges(true);
        }

        public bool SaveChanges(bool saveIndex)
        {
            var session = Session.Require();
            if (!Stored)
                return Fail(2, "The document is not archived.");
            var holder = DocumentStore.LockHolder(Dbname, HexUID);
            if (holder != null && !string.Equals(holder, session.UserName, StringComparison.OrdinalIgnoreCase))
                return Fail(3, "The document is locked by " + holder + ".");
            return Write(session);
        }

        public void Load()
        {
            Load(HexUID);
        }

        public void Load(string uid)
        {
            Session.Require();
            var found = DocumentStore.Find(uid);
            if (found == null)
                throw new FileNotFoundException("No archive document " + uid + ".");
            Read(found.Item1, found.Item2);
        }

        /// <summary>Removes the archived document with its stored files and its lock.</summary>
        public bool Delete()
        {
            var session = Session.Require();
            if (!Stored)
                return Fail(2, "The document is not archived.");
            var holder = DocumentStore.LockHolder(Dbname, HexUID);
            if (holder != null && !string.Equals(holder, session.UserName, StringComparison.OrdinalIgnoreCase))
                return Fail(3, "The document is locked by " + holder + ".");
            DocumentStore.Remove(Dbname, HexUID);
            DmsTables.Delete(Dbname, HexUID);
            LastError = 0;
            LastErrorMsg = string.Empty;
            return true;
        }

        public void New()
        {
            var table = Dbname;
            CopyFrom(new Document());
            Dbname = table;
        }

        public Document ResolveLink() => linkTarget ?? this;

        private bool Write(Session session)
        {
            // Files inserted into an archived document are copied into its folder as Store does.
            var folder = Path.Combine(DocumentStore.TableFolder(Dbname), HexUID);
            Directory.CreateDirectory(folder);
            files = files.Select((f, i) => References.Contains(f) || string.Equals(Path.GetDirectoryName(f), folder, StringComparison.Ordinal)
                ? f : Copy(f, FreeName(folder, i + "_" + Path.GetFileName(f)))).ToList();
            revisions.Add(new XElement("Revision", new XAttribute("UID", Guid.NewGuid().ToString("N").ToUpperInvariant()),
                new XAttribute("Date", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)), new XAttribute("User", session.UserName)));
            var element = new XElement("Document",
                new XAttribute("HexUID", HexUID), new XAttribute("RowID", rowId), new XAttribute("IndexState", indexState),
                new XAttribute("Name", Name), new XAttribute("FormatName", FormatName), new XAttribute("ACL", ACL), new XAttribute("IndexForm", IndexForm),
                values.Where(v => !temporary.Contains(v.Key)).Select(v => new XElement("Value", new XAttribute("Name", v.Key), v.Value)),
                revisions,
                files.Select(f => new XElement("File", new XAttribute("Path", f), new XAttribute("Reference", References.Contains(f)))));
            element.Save(DocumentStore.File(Dbname, HexUID));
            DmsTables.Write(Dbname, HexUID, rowId, indexState, ACL, session.UserName, values.Where(v => !temporary.Contains(v.Key)));
            LastError = 0;
            LastErrorMsg = string.Empty;
            return true;
        }

        internal void Read(string table, XElement element)
        {
            CopyFrom(new Document());
            Dbname = table;
            HexUID = (string)element.Attribute("HexUID");
            rowId = (int)element.Attribute("RowID");
            indexState = (int?)element.Attribute("IndexState") ?? 0;
            Name = (string)element.Attribute("Name") ?? string.Empty;
            FormatName = (string)element.Attribute("FormatName") ?? string.Empty;
            ACL = (string)element.Attribute("ACL") ?? string.Empty;
            IndexForm = (string)element.Attribute("IndexForm") ?? string.Empty;
            foreach (var value in element.Elements("Value"))
                values[(string)value.Attribute("Name")] = value.Value;
            revisions = element.Elements("Revision").ToList();
            files = element.Elements("File").Select(f => (string)f.Attribute("Path")).ToList();
            References.UnionWith(element.Elements("File").Where(f => (bool)f.Attribute("Reference")).Select(f => (string)f.Attribute("Path")));
        }

        private void CopyFrom(Document other)
        {
            values.Clear();
            foreach (var value in other.values)
                values[value.Key] = value.Value;
            temporary.Clear();
            temporary.UnionWith(other.temporary);
            files = other.files.ToList();
            References.Clear();
            References.UnionWith(other.References);
            revisions = new List<XElement>();
            Dbname = other.Dbname;
            HexUID = null;
            rowId = 0;
            indexState = 0;
            Name = other.Name;
            FormatName = other.FormatName;
            ACL = other.ACL;
            IndexForm = string.Empty;
        }

        private bool Fail(int code, string message)
        {
            LastError = code;
            LastErrorMsg = message;
            return false;
        }

        private static string FreeName(string folder, string name)
        {
            var target = Path.Combine(folder, name);
            for (var n = 1; File.Exists(target); n++)
                target = Path.Combine(folder, n + "_" + name);
            return target;
        }

        private static string Copy(string source, string target)
        {
            File.Copy(source, target, true);
            return target;
        }

        #endregion

        #region files

        private HashSet<string> References { get; } = new HashSet<string>(StringComparer.Ordinal);

        public void InsertFile(string fileName) => Insert(fileName, files.Count, false);

        public void InsertFile(string fileName, int before) => Insert(fileName, before, false);

        public void InsertImage(string fileName) => Insert(fileName, files.Count, false);

        public void InsertImage(string fileName, int before) => Insert(fileName, before, false);

        public bool InsertImageRef(string fileName) => Insert(fileName, files.Count, true);

        public bool InsertImageRef(string fileName, int before) => Insert(fileName, before, true);

        public void DeletePages(int from, int to)
        {
            for (var i = Math.Min(to, files.Count - 1); i >= Math.Max(from, 0); i--)
                files.RemoveAt(i);
        }

        public void SaveAs(int elem, string destinationFilename)
        {
            File.Copy(files[elem], destinationFilename, true);
        }

        public void SaveAs(int elem, string destinationFilename, int compression, bool notes)
        {
            SaveAs(elem, destinationFilename);
        }

        public Document SubDocument(int elem)
        {
            if (elem < 0 || elem >= files.Count)
                return null;
            var sub = Clone();
            sub.files = new List<string> { files[elem] };
            sub.parent = this;
            return sub;
        }

        public object Bitmap() => null;

        private bool Insert(string fileName, int before, bool reference)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("No file " + fileName + ".", fileName);
            var path = Path.GetFullPath(fileName);
            files.Insert(Math.Max(0, Math.Min(before, files.Count)), path);
            if (reference)
                References.Add(path);
            return true;
        }

        #endregion

        #region locks

        public bool Lock()
        {
            return TryLock() == null;
        }

        /// <summary>Null when the document is locked for the session's user now; else who holds it.</summary>
        public string TryLock()
        {
            var user = Session.Require().UserName;
            if (!Stored)
                return null;
            var holder = DocumentStore.LockHolder(Dbname, HexUID);
            if (holder != null && !string.Equals(holder, user, StringComparison.OrdinalIgnoreCase))
                return holder;
            DocumentStore.SetLock(Dbname, HexUID, user);
            return null;
        }

        public void Unlock()
        {
            var user = Session.Require().UserName;
            if (Stored && string.Equals(DocumentStore.LockHolder(Dbname, HexUID), user, StringComparison.OrdinalIgnoreCase))
                DocumentStore.SetLock(Dbname, HexUID, null);
        }

        public bool CheckOut(int elem) => Lock();

        public bool CheckIn(int elem)
        {
            var saved = SaveChanges();
            if (saved)
                Unlock();
            return saved;
        }

        /// <summary>Drops the changes made since the document was loaded and gives up its lock.</summary>
        public void Discard(int elem)
        {
            Unlock();
            if (Stored)
                Load(HexUID);
        }

        public string CheckRootUID() => ((Document)Root).HexUID;

        /// <summary>
        /// True when the document names no access control list, or when the user's rights on it
        /// (through the user and the user's groups) hold every letter asked for.
        /// </summary>
        public bool CheckAccess(string rights)
        {
            var session = Session.Require();
            var acl = Settings.Find("ACLs", ACL);
            if (string.IsNullOrEmpty(ACL) || acl == null)
                return string.IsNullOrEmpty(ACL);
            var granted = new Acl(acl).RightsOf(session.User);
            return (rights ?? string.Empty).All(r => granted.IndexOf(r.ToString(), StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #endregion

        #region index forms

        public bool Index(string mask) => Mask.OpenIndexForm(mask, this) != null;

        public bool EditIndex(string maskName) => Index(maskName);

        /// <summary>Without the user's editing, the form is confirmed at once with the document's values.</summary>
        public bool TryIndex(string mask, bool userEdit)
        {
            var form = Mask.OpenIndexForm(mask, this);
            if (form != null && !userEdit)
                form.Ok();
            return form != null && (userEdit || Stored);
        }

        #endregion

        #region copies and links

        public Document Clone()
        {
            var clone = new Document();
            clone.CopyFrom(this);
            return clone;
        }

        public Document CreateLink()
        {
            var link = new Document { Dbname = Dbname, linkTarget = this };
            return link;
        }

        #endregion

        #region viewer, printing and baskets (not rebuilt)

        public void View(int elem, bool useExistingViewer, bool displayPage)
        {
        }

        public void EditImage()
        {
        }

        public void EditImage(bool useExistingViewer, bool displayPage)
        {
        }

        public void EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMdi)
        {
        }

        public void EditRevisions()
        {
        }

        public void PrintImage(int elem, string options)
        {
        }

        public void Copy(int basket, string user)
        {
        }

        public void Copy(int basket, string user, bool autoMode)
        {
        }

        #endregion
    }
}
