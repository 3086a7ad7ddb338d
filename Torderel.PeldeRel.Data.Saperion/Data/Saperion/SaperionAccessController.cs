/*
 * The program's archive access controller (see ISaperionAccessController). The archive is the
 * archive client's application (ISaperionApplication of DmsServiceProvider): the workplace user
 * logs in without a password (the archive knows the user of the machine's login), on the first
 * call that needs the archive unless UserLogin was called before; the archive client is reached
 * at Initialize, and the outcome of a login that another thread makes is traced; documents are
 * found by queries on UNIQUE_DOK_ID, archived with their files and index values, and changed as
 * new revisions. Clients and the filing structure (areas, folders, registers) are read from the
 * reference tables of the DMS database through the data layer's connection manager.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Data.Saperion
{
    /// <summary>
    /// Through the [Service] attribute the plug-in manager registers this class as the
    /// ISaperionAccessController of the work item it is loaded into.
    /// </summary>
    [Service(typeof(ISaperionAccessController))]
    public class SaperionAccessController : ISaperionAccessController
    {
        private const string TraceCategory = "Torderel.PeldeRel.Data.Saperion";

        /// <summary>
        /// The framework injects this dependency; Read needs it for the connection manager, so an
        /// instance built outside the framework cannot query the reference tables.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>Reaches the archive client before its login and announces that login.</summary>
        public void Initialize()
        {
            // Reading the version reaches the archive client through DmsServiceProvider without
            // logging anyone in.
            Tracer.Information(TraceCategory, "Archiv {0}", Application.Version);
        }

        /// <summary>
        /// Both outcome methods only trace; the logged-in state is read from the application's
        /// UserName, not stored here.
        /// </summary>
        public void SetLogInSucceeded()
        {
            Tracer.Information(TraceCategory, "Anmeldung von {0} erfolgreich", Application.UserName);
        }

        public void SetLogInFailed()
        {
            Tracer.Information(TraceCategory, "Anmeldung gescheitert");
        }

        /// <summary>
        /// The application is fetched from DmsServiceProvider on every access rather than kept in a
        /// field.
        /// </summary>
        private static ISaperionApplication Application => DmsServiceProvider.GetService<ISaperionApplication>();

        /// <summary>The archive with the workplace user logged in.</summary>
        private ISaperionApplication Archive
        {
            get
            {
                // The archive login happens lazily here. If it fails, UserLogin has only traced
                // the error, so the application is still returned and the caller's call runs
                // without a logged-in user.
                if (!IsUserLogged)
                    UserLogin();
                return Application;
            }
        }

        /// <summary>
        /// An empty or null UserName of the archive application counts as not logged in.
        /// </summary>
        public bool IsUserLogged => !string.IsNullOrEmpty(Application.UserName);

        /// <summary>Logs the user in unless logged in already; a second call waits for the login being made.</summary>
        public void UserLogin()
        {
            using (Tracer.TraceMethod(Level.Method, TraceCategory, this))
            {
                // The check is repeated inside the lock, so a second thread waits for the first
                // login and then returns without logging in again.
                lock (login)
                {
                    if (IsUserLogged)
                        return;
                    try
                    {
                        // The login passes only the Windows user name of the process, with no
                        // password.
                        Application.Login(Environment.UserName);
                    }
                    catch (Exception exception)
                    {
                        // The exception is traced and swallowed; callers learn the outcome only
                        // from IsUserLogged.
                        Tracer.Error(TraceCategory, exception, "DMS Anmeldung gescheitert.");
                    }
                }
            }
        }

        private readonly object login = new object();

        public string ReadString(string section, string key, string defaultValue)
        {
            return Archive.ReadString(section, key, defaultValue);
        }

        public void WriteString(string section, string key, string value, SaperionWriteStringTarget target)
        {
            // Only USER_INI is written to the user INI; every other target maps to the local INI.
            Archive.WriteString(section, key, value, target == SaperionWriteStringTarget.USER_INI ? IniType.USER : IniType.Local);
        }

        public string GetCurrentUserLangname()
        {
            return Archive.UserFullName;
        }

        public bool IsArchivContainDocument(string table, string uniqueDocumentId)
        {
            // The cursor is disposed after counting, and an unknown id gives false rather than the
            // exception Load throws.
            using (ICursor cursor = Find(table, uniqueDocumentId))
                return cursor.Count > 0;
        }

        public IDictionary<string, string> GetDibuIndexData(string table, string uniqueDocumentId)
        {
            using (IDocument document = Load(table, uniqueDocumentId))
            {
                // The archive fields TORDEREL_INFO, BEMERKUNG and NOTIZEN are returned under the
                // keys TorderelInfo, Bemerkung and Notiz; Load throws FileNotFoundException for an
                // unknown id.
                return new Dictionary<string, string>
                {
                    { "TorderelInfo", document.GetProperty("TORDEREL_INFO") },
                    { "Bemerkung", document.GetProperty("BEMERKUNG") },
                    { "Notiz", document.GetProperty("NOTIZEN") }
                };
            }
        }

        public IList<string> GetDocumentPath(string uniqueDocumentId, string table, ref string fileName, ref string path, bool copy)
        {
            using (IDocument document = Load(table, uniqueDocumentId))
            {
                var files = new List<string>();
                // The copy folder is temp\PeldeRel\<HexUid>, so copies of the same document always
                // land in the same folder; it is created only when copying.
                string folder = Path.Combine(Path.GetTempPath(), "PeldeRel", document.HexUid);
                if (copy)
                    Directory.CreateDirectory(folder);
                // A document holds NumElems elements, each one file, visited by index from 0.
                for (int element = 0; element < document.NumElems; element++)
                {
                    using (IDocument part = document.SubDocument(element))
                    {
                        if (!copy)
                        {
                            files.Add(part.FileFullName);
                            continue;
                        }
                        string target = Path.Combine(folder, part.FileName);
                        // The parent document saves element number element under the part's own
                        // file name.
                        document.SaveAs(element, target);
                        files.Add(target);
                    }
                }
                // The ref arguments are set from the first file only when there is one. For copied
                // parts a.pdf and b.tif, fileName is "a.pdf" and path is the copy folder; with no
                // files both keep the caller's values.
                if (files.Count > 0)
                {
                    fileName = Path.GetFileName(files[0]);
                    path = Path.GetDirectoryName(files[0]);
                }
                return files;
            }
        }

        /// <summary>
        /// The filing location is part of the index values (ARP_*), so a document checked into the
        /// default folder is one whose values name it; the flag adds nothing beyond them.
        /// </summary>
        public bool AddNewDocument(string table, string documentName, List<string> files, IDictionary<string, string> indexValues, string acl = null, bool automaticallyCheckIntoDefaultFolder = false)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, TraceCategory, this, table, documentName))
            {
                using (IDocument document = Archive.CreateDoc())
                {
                    document.Dbname = table;
                    document.Name = documentName;
                    // An empty or null ACL leaves the archive's default in place.
                    if (!string.IsNullOrEmpty(acl))
                        document.Acl = acl;
                    // A null file list archives a document with index values only.
                    foreach (string file in files ?? new List<string>())
                        document.InsertFile(file);
                    foreach (var value in indexValues)
                        document.SetProperty(value.Key, value.Value);
                    // A failed store is reported by returning false, with LastErrorMsg traced, not
                    // by an exception.
                    bool stored = document.Store();
                    if (!stored)
                        Tracer.Error(TraceCategory, "Dokument nicht archiviert: {0}", document.LastErrorMsg);
                    Tracer.SetMethodReturnValue(trace, stored);
                    return stored;
                }
            }
        }

        public void UpdateDiBuDocument(string uniqueDocumentId, List<string> files, IDictionary<string, string> indexValues, string table)
        {
            using (Tracer.TraceMethod(Level.Method, TraceCategory, this, uniqueDocumentId, table))
            using (IDocument document = Load(table, uniqueDocumentId))
            {
                // The checkout must succeed before anything changes; otherwise the exception names
                // the user holding the document.
                if (!document.CheckOut(0))
                    throw new InvalidOperationException("Das Dokument " + uniqueDocumentId + " ist gesperrt von " + document.CheckedBy() + ".");
                // All existing elements, 0 to NumElems - 1, are deleted, so the new revision holds
                // only the files passed in.
                document.DeletePages(0, document.NumElems - 1);
                foreach (string file in files ?? new List<string>())
                    document.InsertFile(file);
                foreach (var value in indexValues)
                    document.SetProperty(value.Key, value.Value);
                // Checking in creates the new revision; a failure throws with the archive's last
                // error message.
                if (!document.CheckIn(0))
                    throw new InvalidOperationException(document.LastErrorMsg);
            }
        }

        public void SetDibuDocState(string uniqueDocumentId, string state, string table)
        {
            using (Tracer.TraceMethod(Level.Method, TraceCategory, this, uniqueDocumentId, state, table))
            using (IDocument document = Load(table, uniqueDocumentId))
            {
                // Only I_BELEG uses BELEG_STATUS; I_ARCHIV and I_KAMMER get DOKU_STATUS. The
                // change is saved in place without a checkout.
                document.SetProperty(table == "I_BELEG" ? "BELEG_STATUS" : "DOKU_STATUS", state);
                if (!document.SaveChanges())
                    throw new InvalidOperationException(document.LastErrorMsg);
            }
        }

        public string GetDiBuIndexMask(string table)
        {
            string mask = ReadString("TORDEREL pro", "Mask_DiBu_" + table, string.Empty);
            // For I_BELEG, an empty or whitespace Mask_DiBu_I_BELEG falls back to MASK_I_BELEG,
            // and if both are unset the result is an empty string.
            return string.IsNullOrWhiteSpace(mask) ? ReadString("TORDEREL pro", "MASK_" + table, string.Empty) : mask;
        }

        public IDictionary<string, string> GetNMandantValuesByMandantNr(string clientNumber)
        {
            var values = new Dictionary<string, string>();
            // Only the first matching row is read, and rows with SYSINDEXSTATE of 65000 or more
            // are left out. The keys are the column names, and a database null becomes an empty
            // string.
            Read("SELECT MANDANT_ID, MANDANT_NR, MANDANT_BEZ FROM N_MANDANT WHERE MANDANT_NR = @number AND SYSINDEXSTATE < 65000",
                 "@number", clientNumber,
                 reader =>
                 {
                     for (int column = 0; column < reader.FieldCount; column++)
                         values[reader.GetName(column)] = Convert.ToString(reader.GetValue(column));
                 });
            return values;
        }

        public string GetARPBereichNameById(string id)
        {
            // The area, folder and register lookups all return an empty string when the id is not
            // an integer or no row matches.
            return ReadName("SELECT ARP_BEREICH_BEZ FROM N_ARP_BEREICH WHERE ARP_BEREICH_ID = @id", id);
        }

        public string GetARPOrdnerNameById(string id)
        {
            return ReadName("SELECT ARP_ORDNER_BEZ FROM N_ARP_ORDNER WHERE ARP_ORDNER_ID = @id", id);
        }

        public string GetARPRegisterNameById(string id)
        {
            return ReadName("SELECT ARP_REGISTER_BEZ FROM N_ARP_REGISTER WHERE ARP_REGISTER_ID = @id", id);
        }

        private ICursor Find(string table, string uniqueDocumentId)
        {
            // A null id becomes empty, and single quotes are doubled inside the quoted literal,
            // e.g. AB'1 gives UNIQUE_DOK_ID = 'AB''1'.
            return Archive.SelectQuery(table, "UNIQUE_DOK_ID = '" + (uniqueDocumentId ?? string.Empty).Replace("'", "''") + "'");
        }

        /// <summary>The archived document of the table with the id; FileNotFoundException when there is none.</summary>
        private IDocument Load(string table, string uniqueDocumentId)
        {
            // The cursor is disposed here, but the returned document belongs to the caller; every
            // caller wraps it in a using block.
            using (ICursor cursor = Find(table, uniqueDocumentId))
            {
                // Without a first hit, FileNotFoundException reaches GetDibuIndexData,
                // GetDocumentPath, UpdateDiBuDocument and SetDibuDocState alike.
                if (!cursor.First())
                    throw new FileNotFoundException("Kein Dokument " + uniqueDocumentId + " in " + table + ".");
                return cursor.Document;
            }
        }

        private string ReadName(string statement, string id)
        {
            int number;
            // An id of "12" queries with 12, while "abc" or null returns an empty string without
            // touching the database.
            if (!int.TryParse(id, out number))
                return string.Empty;
            string name = string.Empty;
            Read(statement, "@id", number, reader => name = Convert.ToString(reader.GetValue(0)));
            return name;
        }

        private void Read(string statement, string parameter, object value, Action<SqlDataReader> row)
        {
            // A connection handler is taken from the data layer per call and disposed afterwards,
            // and the command joins the handler's transaction.
            using (IConnectionHandler handler = WorkItem.Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                // A null value is sent as DBNull.
                command.Parameters.AddWithValue(parameter, value ?? DBNull.Value);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // The callback sees at most the first row; with no rows it is not called and
                    // the caller's defaults stand.
                    if (reader.Read())
                        row(reader);
                }
            }
        }
    }
}
