/*
 * The archive client's application, the program's one way into the archive: session (login,
 * logout, user and tenant), queries in the archive's own dialect that give cursors, documents,
 * masks and forms, the client's INI settings, global variables and scripts, and the administration
 * of users, groups, roles, profiles and access control lists.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    /// <summary>
    /// Declares all that the program calls on the archive client as one interface, so callers get
    /// cursors, masks, documents and user objects from it rather than building them. Results come
    /// back as other interfaces of this namespace: queries give ICursor or IMask, lookups by name
    /// give IUser, IGroup, IProfile or IAcl, and the collection properties give typed collections
    /// whose Add returns the item type. Many members share a name with an op code of the modules
    /// under OpCodes, such as SelectQuery, Login and SearchAcl.
    /// </summary>
    public interface ISaperionApplication
    {
        /// <summary>
        /// SelectQuery and SelectSql give a cursor over a table, picked by an optional condition or
        /// by a full statement.
        /// </summary>
        ICursor SelectQuery(string table);
        ICursor SelectQuery(string table, string condition);
        ICursor SelectSql(string table, string statement);
        ICursor SelectFolder(string fileNameSdl);
        string ReadString(string section, string id, string defaultValue);
        void WriteString(string section, string id, string value);
        /// <summary>
        /// The type picks the INI file, USER being 0 and Local 1; the three-argument overload
        /// passes none.
        /// </summary>
        void WriteString(string section, string id, string value, IniType type);
        string SelectDoc(string table, string mask, string condition);
        string SelectDoc(string table, string mask);
        IDocument CreateDoc();
        string Masks(string table);
        string Databases { get; }
        ISaperionCollection DdcFields(string database);
        ISaperionCollection TopLevelWindows();
        ISaperionCollection Forms();
        string DocDefinition { get; }
        string IndexMask { get; }
        void ShowWindow(int show);
        IMask FindMask(string title);
        IMask FindMaskByName(string filename);
        IMask OpenQuery(string dbname, string mask);
        IMask UserQuery(string dbname, string mask);
        string UserName { get; }
        string UserFullName { get; }
        string Version { get; }
        bool Offline { get; }
        string Title { get; }
        string StatusLine { get; }
        /// <summary>
        /// Each Login overload adds one trailing parameter to the one before it: the password, then
        /// an int user kind, then the multiple flag, then the client.
        /// </summary>
        void Login(string user);
        void Login(string user, string passwd);
        void Login(string user, string passwd, int userKind);
        void Login(string user, string passwd, int userKind, bool multiple);
        void Login(string user, string passwd, int userKind, bool multiple, string client);
        void Logout();
        string FileText(string filename);
        IUser CurrentUser { get; }
        IGroup SearchGroup(string name);
        IUser SearchUser(string name);
        IProfile SearchProfile(string name);
        /// <summary>
        /// Roles come back as IProfile, the same type SearchProfile returns, and are added and
        /// deleted by name through AddRole and DeleteRole.
        /// </summary>
        IProfile SearchRole(string name);
        bool CreateGlobal(string glblName);
        /// <summary>
        /// SetGlobal takes any object, but GetGlobal hands the value back as a string, so a
        /// non-string value does not come back with its type.
        /// </summary>
        bool SetGlobal(string glblName, object val);
        string GetGlobal(string glblName);
        bool DeleteGlobal(string glblName);
        IAcl SearchAcl(string name);
        ISaperionAclCollection Acls { get; }
        bool IsIndexMask(string maskName);
        object RunScript(string sub, object arg);
        int GetUniqueId(string context, int initialStartValue);
        int SysClient { get; }
        string SysClientSuffix { get; }
        void GetSafeProcess(string process, string param, int processKind, bool multiple, string param2, string returnValue);
        ISaperionGroupCollection Groups { get; }
        ISaperionUserCollection Users { get; }
        ISaperionProfileCollection Profiles { get; }
        void AddGroup(string groupName);
        void AddUser(string userName);
        void AddRole(string roleName);
        void AddAcl(string aclName);
        void DeleteGroup(string groupName);
        void DeleteUser(string userName);
        void DeleteRole(string roleName);
        void DeleteAcl(string aclName);
        string EffectiveUserIDs { get; }
        void ShowLogin();
        bool ErrorsEnabled { get; set; }
        void UserExport(string path);
        void WriteEventLog(string title, string note, int kind);
        void WriteEventLog(string title, string note);
    }
}
