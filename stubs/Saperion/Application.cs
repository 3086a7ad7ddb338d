/*
 * Stand-in for the archive client's application object (ProgID Saperion.Application): the login
 * against the users of the settings, the tables and masks, queries over the document store in the
 * archive's dialect, new documents, the forms that are open, the client's INI files, global
 * variables of the session, unique numbers, the event log (EventLog.txt in the documents folder)
 * and the administration of users, groups, roles, profiles and access control lists in the
 * settings. The client's scripts, its windows and its login dialog are not rebuilt: RunScript
 * gives nothing, ShowWindow and ShowLogin do nothing.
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
    /// <summary>
    /// Answers the client's calls from the settings, the session and the documents folder. The
    /// globals dictionary, keyed without regard to case, is its only state: Logout clears it, and
    /// CreateGlobal calls Session.Require while SetGlobal, GetGlobal and DeleteGlobal do not.
    /// GetUniqueId locks on that dictionary while it reads, raises and rewrites the context's line
    /// in UniqueIds.txt; a stored 41 with start value 10 yields Max(10, 42) = 42. Queries go to
    /// Query.Run, and form lookups take the last matching form of Mask.Forms. The administration
    /// lists wrap each settings element in its class and give Collection an add that returns the
    /// new entry and a remove that deletes by name; Add throws ArgumentException on an empty or
    /// existing name, Delete on a missing one, and both save the settings after a change.
    /// </summary>
    [ProgId("Saperion.Application")]
    public sealed class Application
    {
        private readonly Dictionary<string, object> globals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        #region session

        public void Login(string user) => Session.Login(user, null, null);

        public void Login(string user, string passwd) => Session.Login(user, passwd, null);

        public void Login(string user, string passwd, int userKind) => Session.Login(user, passwd, null);

        public void Login(string user, string passwd, int userKind, bool multiple) => Session.Login(user, passwd, null);

        public void Login(string user, string passwd, int userKind, bool multiple, string client) => Session.Login(user, passwd, client);

        public void Logout()
        {
            Session.Logout();
            globals.Clear();
        }

        public void ShowLogin()
        {
        }

        public string UserName => Session.Current?.UserName ?? string.Empty;

        public string UserFullName => (string)Session.Current?.User.Attribute("Fullname") ?? string.Empty;

        public User CurrentUser => Session.Current == null ? null : new User(Session.Current.User);

        /// <summary>The number of the user and of the user's groups, separated by ";".</summary>
        public string EffectiveUserIDs
        {
            get
            {
                var user = Session.Require().User;
                return string.Join(";", new[] { (string)user.Attribute("ID") }.Concat(
                    Entry.Names((string)user.Attribute("Groups")).Select(g => (string)Settings.Find("Groups", g)?.Attribute("ID")))
                    .Where(id => !string.IsNullOrEmpty(id)));
            }
        }

        public int SysClient => Session.Require().SysClient;

        /// <summary>The suffix the tables of the session's tenant carry; empty, as the stand-in has no tenants.</summary>
        public string SysClientSuffix => string.Empty;

        public string Version => (string)Settings.Root.Attribute("Version") ?? string.Empty;

        public string Title => (string)Settings.Root.Attribute("Title") ?? string.Empty;

        public string StatusLine => string.Empty;

        public bool Offline => false;

        public bool ErrorsEnabled { get; set; } = true;

        public void ShowWindow(int show)
        {
        }

        #endregion

        #region tables, queries and documents

        public string Databases => string.Join(";", Settings.List("Databases").Elements().Select(d => (string)d.Attribute("Name")));

        [IndexerName("DDCFields")]
        public Collection this[string database] => new Collection(() =>
            (Settings.Database(database)?.Elements("Field") ?? Enumerable.Empty<XElement>()).Select(f => (object)new DdcField(f)));

        /// <summary>The names of the masks of the table, separated by ";".</summary>
        public string Masks(string table) => string.Join(";", MaskDefinition.All()
            .Where(d => string.Equals(d.Database, table, StringComparison.OrdinalIgnoreCase)).Select(d => d.Name));

        public bool IsIndexMask(string maskName) => !string.IsNullOrEmpty(MaskDefinition.Find(maskName)?.Database);

        public Cursor SelectQuery(string table) => Query.Run(table, null);

        public Cursor SelectQuery(string table, string condition) => Query.Run(table, condition);

        public Cursor SelectSQL(string table, string statement) => Query.Run(table, statement);

        /// <summary>Runs the statement that the file holds.</summary>
        public Cursor SelectFolder(string fileNameSdl) => Query.Run(null, File.ReadAllText(fileNameSdl));

        /// <summary>The hex UID of the first document that the mask's query form finds; null when it finds none.</summary>
        public string SelectDoc(string table, string mask) => SelectDoc(table, mask, null);

        public string SelectDoc(string table, string mask, string condition)
        {
            var form = Mask.OpenQueryForm(table, mask);
            if (form == null)
                throw new ArgumentException("No mask " + mask + ".");
            form.SearchSQL(condition, false);
            form.Cancel();
            return form.Cursor.First() ? form.Cursor.Document.HexUID : null;
        }

        public Document CreateDoc()
        {
            Session.Require();
            return new Document();
        }

        public string FileText(string filename) => File.ReadAllText(filename);

        /// <summary>The next number of the context, at least the start value; the numbers are kept in the documents folder.</summary>
        public int GetUniqueId(string context, int initialStartValue)
        {
            Session.Require();
            var file = Path.Combine(Settings.Folder("Documents"), "UniqueIds.txt");
            lock (globals)
            {
                var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
                var index = lines.FindIndex(l => l.StartsWith(context + "=", StringComparison.Ordinal));
                var next = index < 0 ? initialStartValue : Math.Max(initialStartValue, int.Parse(lines[index].Substring(context.Length + 1), CultureInfo.InvariantCulture) + 1);
                if (index < 0)
                    lines.Add(context + "=" + next);
                else
                    lines[index] = context + "=" + next;
                File.WriteAllLines(file, lines);
                return next;
            }
        }

        #endregion

        #region forms

        public Collection Forms => new Collection(() => Mask.Forms);

        public Collection TopLevelWindows => new Collection(() => Mask.Forms.Select(f => (object)new TopLevelWindow(f.Title, f.HWnd)));

        /// <summary>The mask of the last index form that is open.</summary>
        public string IndexMask => Mask.Forms.LastOrDefault(f => f.Document != null)?.Name ?? string.Empty;

        /// <summary>The table of the last index form that is open.</summary>
        public string DocDefinition => Mask.Forms.LastOrDefault(f => f.Document != null)?.DBName ?? string.Empty;

        public Mask FindMask(string title) => Mask.Forms.LastOrDefault(f => string.Equals(f.Title, title, StringComparison.OrdinalIgnoreCase));

        public Mask FindMaskByName(string filename) => Mask.Forms.LastOrDefault(f => string.Equals(f.Name, Path.GetFileNameWithoutExtension(filename), StringComparison.OrdinalIgnoreCase));

        public Mask OpenQuery(string dbname, string mask) => Mask.OpenQueryForm(dbname, mask);

        public Mask UserQuery(string dbname, string mask) => Mask.OpenQueryForm(dbname, mask);

        #endregion

        #region settings, globals, scripts and the event log

        public string ReadString(string section, string id, string defaultValue) => IniFile.Read(section, id) ?? defaultValue;

        public void WriteString(string section, string id, string value, int type) => IniFile.Write(section, id, value, type);

        public bool CreateGlobal(string glblName)
        {
            Session.Require();
            if (globals.ContainsKey(glblName))
                return false;
            globals[glblName] = null;
            return true;
        }

        public bool SetGlobal(string glblName, object val)
        {
            if (!globals.ContainsKey(glblName))
                return false;
            globals[glblName] = val;
            return true;
        }

        public string GetGlobal(string glblName)
        {
            object value;
            return globals.TryGetValue(glblName, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        public bool DeleteGlobal(string glblName) => globals.Remove(glblName);

        public object RunScript(string sub, object arg) => null;

        public void WriteEventLog(string title, string note) => WriteEventLog(title, note, 0);

        public void WriteEventLog(string title, string note, int kind)
        {
            File.AppendAllText(Path.Combine(Settings.Folder("Documents"), "EventLog.txt"),
                string.Format(CultureInfo.InvariantCulture, "{0:s} {1} {2}: {3}{4}", DateTime.Now, kind, title, note, Environment.NewLine));
        }

        #endregion

        #region administration

        public Collection Users => List("Users", e => new User(e), AddUser);

        public Collection Groups => List("Groups", e => new Group(e), AddGroup);

        public Collection Profiles => List("Profiles", e => new Profile(e), null);

        public Collection ACLs => List("ACLs", e => new Acl(e), AddACL);

        public User SearchUser(string name) => Wrap(Settings.Find("Users", name), e => new User(e));

        public Group SearchGroup(string name) => Wrap(Settings.Find("Groups", name), e => new Group(e));

        public Profile SearchProfile(string name) => Wrap(Settings.Find("Profiles", name), e => new Profile(e));

        public Profile SearchRole(string name) => Wrap(Settings.Find("Roles", name), e => new Profile(e));

        public Acl SearchACL(string name) => Wrap(Settings.Find("ACLs", name), e => new Acl(e));

        public void AddUser(string userName) => Add("Users", "User", userName);

        public void AddGroup(string groupName) => Add("Groups", "Group", groupName);

        public void AddRole(string roleName) => Add("Roles", "Role", roleName);

        public void AddACL(string aclName) => Add("ACLs", "ACL", aclName);

        public void DeleteUser(string userName) => Delete("Users", userName);

        public void DeleteGroup(string groupName) => Delete("Groups", groupName);

        public void DeleteRole(string roleName) => Delete("Roles", roleName);

        public void DeleteAcl(string aclName) => Delete("ACLs", aclName);

        /// <summary>Writes a line per user: name, full name, e-mail and groups, separated by ";".</summary>
        public void UserExport(string path)
        {
            Session.Require();
            File.WriteAllLines(path, Settings.List("Users").Elements().Select(u => string.Join(";",
                new[] { "Name", "Fullname", "EMail", "Groups" }.Select(a => (string)u.Attribute(a) ?? string.Empty))));
        }

        private static Collection List(string list, Func<XElement, object> wrap, Action<string> add)
        {
            Session.Require();
            return new Collection(() => Settings.List(list).Elements().Select(wrap),
                add == null ? (Func<object[], object>)null : args =>
                {
                    add((string)args[0]);
                    return wrap(Settings.Find(list, (string)args[0]));
                },
                item => Delete(list, (string)((Entry)item).Element.Attribute("Name")));
        }

        private static T Wrap<T>(XElement element, Func<XElement, T> wrap) where T : class
        {
            Session.Require();
            return element == null ? null : wrap(element);
        }

        private static void Add(string list, string kind, string name)
        {
            Session.Require();
            if (string.IsNullOrEmpty(name) || Settings.Find(list, name) != null)
                throw new ArgumentException("The archive " + kind.ToLowerInvariant() + " '" + name + "' cannot be added.");
            Settings.List(list).Add(new XElement(kind, new XAttribute("Name", name)));
            Settings.Save();
        }

        private static void Delete(string list, string name)
        {
            Session.Require();
            var element = Settings.Find(list, name);
            if (element == null)
                throw new ArgumentException("There is no archive entry '" + name + "' in " + list + ".");
            element.Remove();
            Settings.Save();
        }

        #endregion
    }
}
