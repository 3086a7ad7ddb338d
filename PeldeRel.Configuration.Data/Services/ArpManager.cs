/*
 * The filing structure of the configuration tool (see IArpManager) in the DMS database: areas
 * (N_ARP_BEREICH, named in the DMS by ARP_BEREICH_BEZ_DMS), folders (N_ARP_ORDNER, linked to their
 * area) and registers (N_ARP_REGISTER, linked to their folder), each with its access list (an
 * access list of XSACL). New entries take the next free number of the database's procedures; an
 * entry's name is unique among its siblings. The documents filed under an entry are those of the
 * archive table I_ARCHIV whose ARP_*_ID names it: they are counted before a delete, moved to another
 * entry or given an entry's new names, document by document through the archive access, with the
 * progress told and a cancel asked about (the question's answer may withdraw it).
 */
namespace PeldeRel.Configuration.Data.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using PeldeRel.Configuration.Data.Business.ARP;
    using PeldeRel.Configuration.Data.Core;
    using PeldeRel.Configuration.Interface.Business.ARP;
    using PeldeRel.Configuration.Interface.Services;
    using PeldeRel.Configuration.Interface.Waiting;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.Shared.Saperion;
    using static DmsDataManager;

    /// <summary>
    /// Registered as the IArpManager service. WorkItem must be injected before the first call,
    /// because both the database wrapper and the archive access are reached through it.
    /// </summary>
    [Service(typeof(IArpManager))]
    public class ArpManager : IArpManager
    {
        /// <summary>
        /// Filter appended to every read and every existence check. Only rows with SYSINDEXSTATE
        /// null or below 65000 are seen. The inserts below write 0, so new rows pass at once.
        /// Deletes and updates do not use this filter.
        /// </summary>
        private const string Live = "(SYSINDEXSTATE IS NULL OR SYSINDEXSTATE < 65000)";

        /// <summary>
        /// Database wrapper cached for the lifetime of this instance. It is created by Db on first
        /// use and reused by every later call.
        /// </summary>
        private DmsDatabase database;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Builds the wrapper lazily from WorkItem, so it must not run before the service
        /// dependency has been set.
        /// </summary>
        private DmsDatabase Db => database ?? (database = new DmsDatabase(WorkItem));

        /// <summary>
        /// Loads the whole tree with three queries and joins it in memory. A folder row goes under
        /// the area whose Id equals its ARP_BEREICH_LINK, and a register under the folder named by
        /// its ARP_ORDNER_LINK. Example: area 3, folder 7 linked to 3 and register 12 linked to 7
        /// give 3 → 7 → 12. A folder linked to an area that is not live appears nowhere in the
        /// result.
        /// </summary>
        public IList<IArpBereich> GetBereichCollection()
        {
            var bereiche = Db.Rows("SELECT * FROM N_ARP_BEREICH WHERE " + Live + " ORDER BY ARP_BEREICH_ID").Select(ToBereich).ToList();
            var ordner = Db.Rows("SELECT * FROM N_ARP_ORDNER WHERE " + Live + " ORDER BY ARP_ORDNER_ID").ToList();
            var register = Db.Rows("SELECT * FROM N_ARP_REGISTER WHERE " + Live + " ORDER BY ARP_REGISTER_ID").ToList();
            foreach (ArpBereich bereich in bereiche)
            {
                // The lists are sorted by id, so the children of each parent keep ascending id
                // order.
                foreach (var row in ordner.Where(row => Int(row["ARP_BEREICH_LINK"]) == bereich.Id))
                {
                    var folder = ToOrdner(row, bereich);
                    foreach (var entry in register.Where(candidate => Int(candidate["ARP_ORDNER_LINK"]) == folder.Id))
                        folder.Register.Add(ToRegister(entry, folder));
                    bereich.Ordner.Add(folder);
                }
            }
            // Copies the list into one typed by the interface that callers receive.
            return bereiche.Cast<IArpBereich>().ToList();
        }

        /// <summary>The business-office installation files into the same structure.</summary>
        public IList<IArpBereich> GetBoBereichCollection() => GetBereichCollection();

        /// <summary>The area with the number; a new, empty area for no number.</summary>
        public IArpBereich GetBereich(string id)
        {
            // Each lookup rebuilds the whole tree, which costs three queries. The id is compared
            // as invariant text, so "07" does not match 7. An unknown id gives null; only an empty
            // id gives a new entry.
            return string.IsNullOrEmpty(id) ? new ArpBereich() : GetBereichCollection().FirstOrDefault(bereich => Same(bereich.Id, id));
        }

        /// <summary>The folder with the number; a new, empty folder for no number.</summary>
        public IArpOrdner GetOrdner(string id)
        {
            // Searches the folders of all live areas. A folder whose area is not live is not
            // found.
            return string.IsNullOrEmpty(id) ? new ArpOrdner() : GetBereichCollection().SelectMany(bereich => bereich.Ordner).FirstOrDefault(ordner => Same(ordner.Id, id));
        }

        /// <summary>The register with the number; a new, empty register for no number.</summary>
        public IArpRegister GetRegister(string id)
        {
            // Searches every register reachable through live areas and folders. An unknown id
            // gives null.
            return string.IsNullOrEmpty(id) ? new ArpRegister() : GetBereichCollection().SelectMany(bereich => bereich.Ordner).SelectMany(ordner => ordner.Register).FirstOrDefault(register => Same(register.Id, id));
        }

        /// <summary>
        /// The new register takes the folder's access list, or null when no folder is given. Its Id
        /// and SysrowId stay unset until AddRegister assigns them.
        /// </summary>
        public IArpRegister GetEmptyRegister(IArpOrdner ordner) => new ArpRegister(ordner) { Name = string.Empty, Zugriffsliste = ordner?.Zugriffsliste };

        public List<string> GetZugriffsliste()
        {
            // Returns only the names of live access lists, in alphabetical order.
            return Db.Rows("SELECT ACLNAME FROM XSACL WHERE " + Live + " ORDER BY ACLNAME").Select(row => Text(row["ACLNAME"])).ToList();
        }

        /// <summary>
        /// The duplicate check runs first, so a refused area draws no number and keeps its Id. Id
        /// and SysrowId are set before the insert, so they stay on the object even if no row is
        /// written. NameDms is stored in both name columns.
        /// </summary>
        public bool AddBereich(IArpBereich bereich)
        {
            if (ExistBereich(bereich))
                return false;
            bereich.Id = NextId("BEREICH");
            bereich.SysrowId = NewRowId();
            return Db.Execute("INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_ACL, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE, SYSROWID) " +
                              "VALUES (@id, @acl, @bez, @bez, @now, @user, 0, @rowid)",
                              "@id", bereich.Id, "@acl", bereich.Zugriffsliste, "@bez", bereich.NameDms, "@now", DateTime.Now, "@user", Environment.UserName, "@rowid", bereich.SysrowId) > 0;
        }

        /// <summary>
        /// The folder row also stores its area's DMS name as a copy in ARP_BEREICH_BEZ.
        /// UpdateArpCounters keeps that copy in step. With no area, both the link and the copied
        /// name are written as null.
        /// </summary>
        public bool AddOrdner(IArpOrdner ordner)
        {
            if (ExistOrdner(ordner))
                return false;
            ordner.Id = NextId("ORDNER");
            ordner.SysrowId = NewRowId();
            return Db.Execute("INSERT INTO N_ARP_ORDNER (ARP_ORDNER_ID, ARP_ORDNER_ACL, ARP_ORDNER_BEZ, ARP_BEREICH_LINK, ARP_BEREICH_BEZ, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE, SYSROWID) " +
                              "VALUES (@id, @acl, @bez, @bereich, @bereichBez, @now, @user, 0, @rowid)",
                              "@id", ordner.Id, "@acl", ordner.Zugriffsliste, "@bez", ordner.Name, "@bereich", ordner.Bereich?.Id, "@bereichBez", ordner.Bereich?.NameDms,
                              "@now", DateTime.Now, "@user", Environment.UserName, "@rowid", ordner.SysrowId) > 0;
        }

        /// <summary>
        /// The register row stores only the link to its folder, not the folder's name.
        /// </summary>
        public bool AddRegister(IArpRegister register)
        {
            if (ExistRegister(register))
                return false;
            register.Id = NextId("REGISTER");
            register.SysrowId = NewRowId();
            return Db.Execute("INSERT INTO N_ARP_REGISTER (ARP_REGISTER_ID, ARP_REGISTER_ACL, ARP_REGISTER_BEZ, ARP_ORDNER_LINK, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE, SYSROWID) " +
                              "VALUES (@id, @acl, @bez, @ordner, @now, @user, 0, @rowid)",
                              "@id", register.Id, "@acl", register.Zugriffsliste, "@bez", register.Name, "@ordner", register.Ordner?.Id,
                              "@now", DateTime.Now, "@user", Environment.UserName, "@rowid", register.SysrowId) > 0;
        }

        /// <summary>Deletes the area with its folders and their registers.</summary>
        public bool DeleteBereich(IArpBereich bereich)
        {
            // Child folders are collected into a list before any delete, so the read has finished
            // first. This query has no live filter, so folders that are not live are removed too.
            // Each one goes through DeleteOrdner so its registers go with it. The result reflects
            // only the area's own row.
            foreach (IArpOrdner ordner in Db.Rows("SELECT ARP_ORDNER_ID FROM N_ARP_ORDNER WHERE ARP_BEREICH_LINK = @id", "@id", bereich.Id).Select(row => new ArpOrdner { Id = Int(row["ARP_ORDNER_ID"]) }).ToList())
                DeleteOrdner(ordner);
            return Db.Execute("DELETE FROM N_ARP_BEREICH WHERE ARP_BEREICH_ID = @id", "@id", bereich.Id) > 0;
        }

        /// <summary>Deletes the folder with its registers.</summary>
        public bool DeleteOrdner(IArpOrdner ordner)
        {
            // Registers are removed before their folder, so none is left linked to a missing
            // folder. How many registers were removed is not reported.
            Db.Execute("DELETE FROM N_ARP_REGISTER WHERE ARP_ORDNER_LINK = @id", "@id", ordner.Id);
            return Db.Execute("DELETE FROM N_ARP_ORDNER WHERE ARP_ORDNER_ID = @id", "@id", ordner.Id) > 0;
        }

        /// <summary>
        /// Removes only the register row. Documents filed under it keep their values;
        /// CheckDocsBeforeDelete exists to count them first.
        /// </summary>
        public bool DeleteRegister(IArpRegister register) => Db.Execute("DELETE FROM N_ARP_REGISTER WHERE ARP_REGISTER_ID = @id", "@id", register.Id) > 0;

        /// <summary>The number of archived documents filed under the deepest entry given.</summary>
        public int CheckDocsBeforeDelete(IArpBereich bereich, IArpOrdner ordner = null, IArpRegister register = null)
        {
            // Select returns no cursor when all three entries are null, which gives 0. The cursor
            // is disposed after it is counted.
            using (ICursor cursor = Select(bereich, ordner, register))
                return cursor?.Count ?? 0;
        }

        /// <summary>Moves the documents of the deepest old entry to the new register (with its folder and area), else to the new folder.</summary>
        public bool ChangeArpValuesForDocument(IArpBereich oldBereich, IArpOrdner oldOrdner, IArpRegister oldRegister, IArpRegister newRegister, IArpOrdner newOrdner, IProgress progress)
        {
            // The new register's folder takes precedence over newOrdner. Example: a new register
            // in folder 7 of area 3 gives the documents area 3, folder 7 and that register. With
            // no register and folder 5, they get folder 5, its area, and an empty register.
            IArpOrdner targetOrdner = newRegister?.Ordner ?? newOrdner;
            // All document numbers are gathered first and the cursor is closed before any document
            // is changed. Editing therefore never runs while the selecting cursor is open.
            return ForDocuments(Numbers(oldBereich, oldOrdner, oldRegister), progress,
                number => Access.ChangeArpValuesForDocument(number, targetOrdner?.Bereich, targetOrdner, newRegister, false));
        }

        /// <summary>Gives the documents filed under the renamed entry (the deepest given) the entry's names now.</summary>
        public bool ChangeArpValuesForDocument(string oldName, IArpBereich bereich, IArpOrdner ordner, IArpRegister register, IProgress progress)
        {
            // The documents are chosen by the entry's id, so the same documents are found after
            // the rename. Each is rewritten with the current names, in edit mode.
            return ForDocuments(Numbers(register == null ? bereich : null, register == null ? ordner : null, register), progress,
                number => Access.ChangeArpValuesForDocument(number, bereich, ordner, register, true));
        }

        public bool ModifyBereich(IArpBereich bereich)
        {
            // The new DMS name goes into both name columns. UpdateArpCounters then copies it into
            // the folders of this area. The result reflects only the area update.
            bool changed = Db.Execute("UPDATE N_ARP_BEREICH SET ARP_BEREICH_BEZ = @bez, ARP_BEREICH_BEZ_DMS = @bez, ARP_BEREICH_ACL = @acl, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE ARP_BEREICH_ID = @id",
                                      "@bez", bereich.NameDms, "@acl", bereich.Zugriffsliste, "@now", DateTime.Now, "@user", Environment.UserName, "@id", bereich.Id) > 0;
            UpdateArpCounters();
            return changed;
        }

        public bool ModifyOrdner(IArpOrdner ordner)
        {
            // Changing the link moves the folder to another area. The copied area name is
            // rewritten in the same step.
            return Db.Execute("UPDATE N_ARP_ORDNER SET ARP_ORDNER_BEZ = @bez, ARP_ORDNER_ACL = @acl, ARP_BEREICH_LINK = @bereich, ARP_BEREICH_BEZ = @bereichBez, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE ARP_ORDNER_ID = @id",
                              "@bez", ordner.Name, "@acl", ordner.Zugriffsliste, "@bereich", ordner.Bereich?.Id, "@bereichBez", ordner.Bereich?.NameDms,
                              "@now", DateTime.Now, "@user", Environment.UserName, "@id", ordner.Id) > 0;
        }

        public bool ModifyRegister(IArpRegister register)
        {
            // Changing the link moves the register to another folder.
            return Db.Execute("UPDATE N_ARP_REGISTER SET ARP_REGISTER_BEZ = @bez, ARP_REGISTER_ACL = @acl, ARP_ORDNER_LINK = @ordner, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE ARP_REGISTER_ID = @id",
                              "@bez", register.Name, "@acl", register.Zugriffsliste, "@ordner", register.Ordner?.Id, "@now", DateTime.Now, "@user", Environment.UserName, "@id", register.Id) > 0;
        }

        public bool ExistBereich(IArpBereich bereich)
        {
            // Comparison ignores case through UPPER. Rows with the entry's own id are excluded, so
            // saving an unchanged name is not a clash. Area names must be unique across all live
            // areas.
            return Int(Db.Value("SELECT COUNT(*) FROM N_ARP_BEREICH WHERE UPPER(ARP_BEREICH_BEZ_DMS) = UPPER(@bez) AND ARP_BEREICH_ID <> @id AND " + Live,
                                "@bez", bereich.NameDms, "@id", bereich.Id)) > 0;
        }

        public bool ExistOrdner(IArpOrdner ordner)
        {
            // Folder names only need to be unique within their area. A folder without an area is
            // compared against link 0.
            return Int(Db.Value("SELECT COUNT(*) FROM N_ARP_ORDNER WHERE UPPER(ARP_ORDNER_BEZ) = UPPER(@bez) AND ARP_BEREICH_LINK = @bereich AND ARP_ORDNER_ID <> @id AND " + Live,
                                "@bez", ordner.Name, "@bereich", ordner.Bereich?.Id ?? 0, "@id", ordner.Id)) > 0;
        }

        public bool ExistRegister(IArpRegister register)
        {
            // Register names only need to be unique within their folder. A register without a
            // folder is compared against link 0.
            return Int(Db.Value("SELECT COUNT(*) FROM N_ARP_REGISTER WHERE UPPER(ARP_REGISTER_BEZ) = UPPER(@bez) AND ARP_ORDNER_LINK = @ordner AND ARP_REGISTER_ID <> @id AND " + Live,
                                "@bez", register.Name, "@ordner", register.Ordner?.Id ?? 0, "@id", register.Id)) > 0;
        }

        /// <summary>
        /// True only when two or more live rows share the id; exactly one row gives false.
        /// </summary>
        public bool ExistRegisterIdMultiple(int id) => Int(Db.Value("SELECT COUNT(*) FROM N_ARP_REGISTER WHERE ARP_REGISTER_ID = @id AND " + Live, "@id", id)) > 1;

        public bool ExistOrdnerIdMultiple(int id) => Int(Db.Value("SELECT COUNT(*) FROM N_ARP_ORDNER WHERE ARP_ORDNER_ID = @id AND " + Live, "@id", id)) > 1;

        public bool ExistBereichIdMultiple(int id) => Int(Db.Value("SELECT COUNT(*) FROM N_ARP_BEREICH WHERE ARP_BEREICH_ID = @id AND " + Live, "@id", id)) > 1;

        /// <summary>Keeps the area names the folders carry in step with their areas.</summary>
        public bool UpdateArpCounters()
        {
            // For each live area, rewrites the copied name in every folder whose copy is null or
            // different. Folders that already match are left untouched. The method always returns
            // true.
            foreach (var row in Db.Rows("SELECT ARP_BEREICH_ID, ARP_BEREICH_BEZ_DMS FROM N_ARP_BEREICH WHERE " + Live))
                Db.Execute("UPDATE N_ARP_ORDNER SET ARP_BEREICH_BEZ = @bez WHERE ARP_BEREICH_LINK = @id AND (ARP_BEREICH_BEZ IS NULL OR ARP_BEREICH_BEZ <> @bez)",
                           "@bez", row["ARP_BEREICH_BEZ_DMS"], "@id", row["ARP_BEREICH_ID"]);
            return true;
        }

        /// <summary>
        /// Fetched from the services on every use, as a required service.
        /// </summary>
        private ISaperionAccessController Access => WorkItem.Services.Get<ISaperionAccessController>(true);

        /// <summary>
        /// The level selects the stored procedure, for example "ORDNER" calls
        /// p_dms_GetNextFreeARP_ORDNER_ID. Its return value is selected and read as an int. It is
        /// only called with the three fixed levels.
        /// </summary>
        private int NextId(string level)
        {
            return Int(Db.Value("DECLARE @NEW_ID int; EXEC @NEW_ID = [TORDEREL].p_dms_GetNextFreeARP_" + level + "_ID; SELECT @NEW_ID"));
        }

        /// <summary>
        /// Filters I_ARCHIV on the deepest entry given, using its id as invariant text. For
        /// example, register 12 gives "ARP_REGISTER_ID = 12". When all three are null there is no
        /// query and the result is null. The query runs as the logged-in workplace user.
        /// </summary>
        private static ICursor Select(IArpBereich bereich, IArpOrdner ordner, IArpRegister register)
        {
            string condition = register != null ? "ARP_REGISTER_ID = " + register.Id.ToString(CultureInfo.InvariantCulture)
                : ordner != null ? "ARP_ORDNER_ID = " + ordner.Id.ToString(CultureInfo.InvariantCulture)
                : bereich != null ? "ARP_BEREICH_ID = " + bereich.Id.ToString(CultureInfo.InvariantCulture) : null;
            return condition == null ? null : SaperionAccessController.LoggedIn.SelectQuery("I_ARCHIV", condition);
        }

        /// <summary>
        /// Collects the DOKU_NR of every matching document, disposing each document after reading
        /// it. The result is empty when there is no entry or no match.
        /// </summary>
        private static IList<string> Numbers(IArpBereich bereich, IArpOrdner ordner, IArpRegister register)
        {
            var numbers = new List<string>();
            using (ICursor cursor = Select(bereich, ordner, register))
            {
                // The loop body never runs when there is no cursor or First finds nothing.
                for (bool found = cursor != null && cursor.First(); found; found = cursor.Next())
                {
                    using (IDocument document = cursor.Document)
                        numbers.Add(document.GetProperty("DOKU_NR"));
                }
            }
            return numbers;
        }

        /// <summary>Changes each document, telling the progress; a cancel stops after the question is answered, unless the answer withdrew it.</summary>
        private static bool ForDocuments(IList<string> numbers, IProgress progress, Func<string, bool> change)
        {
            // Maximum is set to the document count, so one PerformStep per document fills the bar.
            if (progress != null)
                progress.Maximum = numbers.Count;
            bool all = true;
            foreach (string number in numbers)
            {
                // While a cancel is pending, the loop polls every 50 ms until the question is
                // answered or the cancel is withdrawn.
                if (progress != null && progress.IsCanceled)
                {
                    while (!progress.IsQuestionAnswered && progress.IsCanceled)
                        Thread.Sleep(50);
                    progress.IsQuestionAnswered = false; // a later cancel waits for its own answer
                    // A cancel still set after the answer stops the run with false. Documents
                    // already handled keep their new values.
                    if (progress.IsCanceled)
                        return false;
                }
                // Work continues after a failed document; the result only records whether every
                // change succeeded. Example: with three documents where the second fails, the
                // third is still changed and the result is false.
                all &= change(number);
                // Steps after every document, whether its change failed or not.
                progress?.PerformStep();
            }
            return all;
        }

        /// <summary>
        /// Compares by text, so the id string must be the invariant decimal form without leading
        /// zeros.
        /// </summary>
        private static bool Same(int id, string text) => id.ToString(CultureInfo.InvariantCulture) == text;

        /// <summary>
        /// The DMS name falls back to the plain name when the DMS column reads as null.
        /// </summary>
        private static ArpBereich ToBereich(IDictionary<string, object> row)
        {
            return new ArpBereich
            {
                Id = Int(row["ARP_BEREICH_ID"]), Name = Text(row["ARP_BEREICH_BEZ"]), NameDms = Text(row["ARP_BEREICH_BEZ_DMS"]) ?? Text(row["ARP_BEREICH_BEZ"]),
                Zugriffsliste = Text(row["ARP_BEREICH_ACL"]), SysrowId = Text(row["SYSROWID"])
            };
        }

        private static ArpOrdner ToOrdner(IDictionary<string, object> row, IArpBereich bereich)
        {
            // The parent area is passed in so that each folder refers back to the area it was
            // built under.
            return new ArpOrdner(bereich) { Id = Int(row["ARP_ORDNER_ID"]), Name = Text(row["ARP_ORDNER_BEZ"]), Zugriffsliste = Text(row["ARP_ORDNER_ACL"]), SysrowId = Text(row["SYSROWID"]) };
        }

        private static ArpRegister ToRegister(IDictionary<string, object> row, IArpOrdner ordner)
        {
            // The parent folder is passed in so that each register refers back to its folder.
            return new ArpRegister(ordner) { Id = Int(row["ARP_REGISTER_ID"]), Name = Text(row["ARP_REGISTER_BEZ"]), Zugriffsliste = Text(row["ARP_REGISTER_ACL"]), SysrowId = Text(row["SYSROWID"]) };
        }
    }
}
