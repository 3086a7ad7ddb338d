/*
 * The configuration tool's access to the archive (see ISaperionAccessController), through the
 * archive client's application of the program (ISaperionApplication of DmsServiceProvider). The
 * workplace user logs in without a password (the archive knows the user of the machine's login);
 * the tool may be used by the members of the archive groups Administratoren, Kanzleileitung and
 * Rechtsanwalt. Settings are the archive client's INI settings: type 0 the user's own, type 1 the
 * machine's (the settings of another user than the logged-in one are not within reach of the
 * client, so their default is read); deleting a key leaves it empty. The documents are those of
 * the archive tables I_ARCHIV (DOKU_NR, DOKU_STATUS, ARP_*) and I_BELEG (BELEG_NR, BELEG_STATUS):
 * a document checked out or locked by another user keeps its values and is reported. The stamps of
 * the database are written to the INI section Stamps (the office's to the machine's settings, the
 * user's to the user's own) in the entry form the stamp import reads. A table is backed up as a
 * semicolon-separated file <table>.csv in the given folder.
 */
namespace PeldeRel.Configuration.Data.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using PeldeRel.Configuration.Data.Core;
    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Business.ARP;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Saperion;

    [Service(typeof(ISaperionAccessController))]
    public class SaperionAccessController : ISaperionAccessController
    {
        public const string AdminGroup = "Administratoren";
        public const string KanzleileitungGroup = "Kanzleileitung";
        public const string RechtsanwaltGroup = "Rechtsanwalt";

        private const string TraceCategory = "PeldeRel.Configuration";

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>The archive client's application of the program.</summary>
        internal static ISaperionApplication Archive => DmsServiceProvider.GetService<ISaperionApplication>();

        /// <summary>The archive client's application with the workplace user logged in.</summary>
        internal static ISaperionApplication LoggedIn
        {
            get
            {
                if (string.IsNullOrEmpty(Archive.UserName))
                    Archive.Login(Environment.UserName);
                return Archive;
            }
        }

        public bool Initialize()
        {
            Tracer.Information(TraceCategory, "Archiv {0}", Archive.Version);
            return true;
        }

        public bool UserLogin()
        {
            try
            {
                if (string.IsNullOrEmpty(Archive.UserName))
                    Archive.Login(Environment.UserName);
                return !string.IsNullOrEmpty(Archive.UserName);
            }
            catch (Exception exception)
            {
                Tracer.Error(TraceCategory, exception, "DMS Anmeldung gescheitert.");
                return false;
            }
        }

        public bool IsCurrentUserMemberOfGroups()
        {
            return IsCurrentUserMemberOfAdminGroup() || IsCurrentUserMemberOfKanzleileitungGroup() || IsCurrentUserMemberOfRechtsanwaltGroup();
        }

        public bool IsCurrentUserMemberOfAdminGroup() => IsMember(AdminGroup);

        public bool IsCurrentUserMemberOfKanzleileitungGroup() => IsMember(KanzleileitungGroup);

        public bool IsCurrentUserMemberOfRechtsanwaltGroup() => IsMember(RechtsanwaltGroup);

        public string GetCurrentUser() => Archive.UserName;

        public int GetCurrentUserId()
        {
            int id;
            return int.TryParse(Archive.CurrentUser?.Id, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : 0;
        }

        public string ReadString(string section, string key, string defaultValue) => Archive.ReadString(section, key, defaultValue);

        public string ReadString(string section, string key, string defaultValue, int iniType) => Archive.ReadString(section, key, defaultValue);

        public string ReadString(string section, string key, string defaultValue, int iniType, int userId)
        {
            return userId == GetCurrentUserId() ? Archive.ReadString(section, key, defaultValue) : defaultValue;
        }

        public bool WriteString(string section, string key, string value) => WriteString(section, key, value, (int)IniType.USER);

        public bool WriteString(string section, string key, string value, int iniType)
        {
            Archive.WriteString(section, key, value ?? string.Empty, (IniType)iniType);
            return true;
        }

        public bool WriteString(string section, string key, string value, int iniType, int userId)
        {
            return userId == GetCurrentUserId() && WriteString(section, key, value, iniType);
        }

        public bool DeleteString(string section, string key, int iniType) => WriteString(section, key, string.Empty, iniType);

        /// <summary>The client's settings cannot list the keys of a section, so a section cannot be deleted.</summary>
        public bool DeleteSection(string section, int iniType) => false;

        public bool ChangeArpValuesForDocument(string docNr, IArpBereich bereich, IArpOrdner ordner, IArpRegister register, bool editMode)
        {
            IReturnFailChanges error;
            Change("I_ARCHIV", "DOKU_NR", docNr, out error, document =>
            {
                document.SetProperty("ARP_BEREICH_ID", bereich == null ? string.Empty : bereich.Id.ToString(CultureInfo.InvariantCulture));
                document.SetProperty("ARP_BEREICH_BEZ", bereich?.NameDms ?? string.Empty);
                document.SetProperty("ARP_ORDNER_ID", ordner == null ? string.Empty : ordner.Id.ToString(CultureInfo.InvariantCulture));
                document.SetProperty("ARP_ORDNER_BEZ", ordner?.Name ?? string.Empty);
                document.SetProperty("ARP_REGISTER_ID", register == null ? string.Empty : register.Id.ToString(CultureInfo.InvariantCulture));
                document.SetProperty("ARP_REGISTER_BEZ", register?.Name ?? string.Empty);
            });
            return error == null;
        }

        public void ChangeDokuStatusForDocument(string dokuStatus, string dokuNr, out IReturnFailChanges error)
        {
            Change("I_ARCHIV", "DOKU_NR", dokuNr, out error, document => document.SetProperty("DOKU_STATUS", dokuStatus));
        }

        public void ChangeDokuStatusForBeleg(string belegStatus, string dokuNr, out IReturnFailChanges error)
        {
            Change("I_BELEG", "BELEG_NR", dokuNr, out error, document => document.SetProperty("BELEG_STATUS", belegStatus));
        }

        public IList<string> GetFormsIArchiv() => Split(Archive.Masks("I_ARCHIV"));

        public IList<string> GetFormsIBeleg() => Split(Archive.Masks("I_BELEG"));

        public bool IsDdcField(string fieldName, string ddcName) => GetDdcFields(ddcName).Contains(fieldName, StringComparer.OrdinalIgnoreCase);

        /// <summary>The UX id stored for the context in the machine's settings (section UxId); 0 when none is stored.</summary>
        public int GetUxId(string context)
        {
            int id;
            return int.TryParse(Archive.ReadString("UxId", context, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : 0;
        }

        public int SetUxId(string context, int newId)
        {
            int previous = GetUxId(context);
            Archive.WriteString("UxId", context, newId.ToString(CultureInfo.InvariantCulture), IniType.Local);
            return previous;
        }

        public void WriteStampsFromDbToInis()
        {
            var data = WorkItem.Services.Get<IDmsDataManger>(true);
            WriteStamps(data.GetStempel(-1), IniType.Local);
            WriteStamps(data.GetStempel(GetCurrentUserId()), IniType.USER);
        }

        public string[] GetMaskNames(string ddc) => Split(Archive.Masks(ddc)).ToArray();

        public IEnumerable<string> GetDdcList() => Split(Archive.Databases);

        public bool BackUpTable(string tableName, string backUpPath)
        {
            try
            {
                var rows = new DmsDatabase(WorkItem).Rows("SELECT * FROM " + tableName);
                Directory.CreateDirectory(backUpPath);
                var text = new StringBuilder();
                if (rows.Count > 0)
                    text.AppendLine(string.Join(";", rows[0].Keys));
                foreach (var row in rows)
                    text.AppendLine(string.Join(";", row.Values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture)?.Replace(";", ","))));
                File.WriteAllText(Path.Combine(backUpPath, tableName + ".csv"), text.ToString(), Encoding.UTF8);
                return true;
            }
            catch (Exception exception)
            {
                Tracer.Error(TraceCategory, exception, "Sicherung von " + tableName + " gescheitert.");
                return false;
            }
        }

        public IEnumerable<string> GetDdcFields(string dbName)
        {
            var fields = new List<string>();
            foreach (object entry in Archive.DdcFields(dbName))
            {
                var field = entry as IDdcField;
                if (field != null)
                    fields.Add(field.Name);
            }
            return fields;
        }

        private bool IsMember(string group)
        {
            return UserLogin() && (Archive.CurrentUser?.Groups ?? string.Empty).Split(';').Any(name => string.Equals(name.Trim(), group, StringComparison.OrdinalIgnoreCase));
        }

        private static IList<string> Split(string names)
        {
            return (names ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim()).ToList();
        }

        /// <summary>Changes the index values of the document with the number; error tells why it could not be changed.</summary>
        private void Change(string table, string numberField, string number, out IReturnFailChanges error, Action<IDocument> change)
        {
            error = null;
            UserLogin();
            using (ICursor cursor = Archive.SelectQuery(table, numberField + " = " + ToNumber(number)))
            {
                if (!cursor.First())
                {
                    error = new ReturnFailChanges { DokuNr = number, Error = ErrorType.Acl, Ursache = "Dokument nicht gefunden", Info = table };
                    return;
                }
                using (IDocument document = cursor.Document)
                {
                    string lockedBy = document.CheckedBy();
                    if (!string.IsNullOrEmpty(lockedBy) && !string.Equals(lockedBy, Archive.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        error = new ReturnFailChanges { DokuNr = number, Error = ErrorType.CheckedOut, Ursache = "Ausgecheckt von " + lockedBy, Info = document.Name };
                        return;
                    }
                    change(document);
                    if (!document.SaveChanges())
                        error = new ReturnFailChanges { DokuNr = number, Error = ErrorType.Locked, Ursache = document.LastErrorMsg, Info = document.Name };
                }
            }
        }

        private static string ToNumber(string number)
        {
            long value;
            return long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value.ToString(CultureInfo.InvariantCulture) : "'" + (number ?? string.Empty).Replace("'", "''") + "'";
        }

        private static void WriteStamps(IList<IStempel> stamps, IniType type)
        {
            Archive.WriteString("Stamps", "Count", stamps.Count.ToString(CultureInfo.InvariantCulture), type);
            for (int index = 0; index < stamps.Count; index++)
            {
                IStempel s = stamps[index];
                string entry = string.Join(",", s.Pfad ?? string.Empty, s.Skaliert.ToString(CultureInfo.InvariantCulture), s.Position.ToString(CultureInfo.InvariantCulture), "0",
                    string.Join("°", (s.Text ?? string.Empty) + "~", s.Name ?? string.Empty, s.Schriftart ?? string.Empty,
                                s.Textgroesse.ToString(CultureInfo.InvariantCulture), s.TextForm.ToString(CultureInfo.InvariantCulture), s.Textfarbe.ToString(CultureInfo.InvariantCulture)));
                Archive.WriteString("Stamps", "Stamp" + (index + 1).ToString(CultureInfo.InvariantCulture), entry, type);
            }
        }
    }
}
