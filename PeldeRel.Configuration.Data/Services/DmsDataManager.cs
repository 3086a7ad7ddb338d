/*
 * The configuration tool's data manager (see IDmsDataManger) on the DMS database: the document and
 * voucher statuses (N_DOKU_STATUS, N_BELEG_STATUS; a removed status keeps its row with index state
 * 65000 where documents or filters may still name it), the subject rules (N_BETREFF_EXT), the
 * reference lists behind them (document types, senders/recipients, filing structure, the
 * business-office lists), the users (XSUSR_Schema), the stamps (u_dms_stempel with their users), the
 * saved filters (u_dms_filter), the properties (u_dms_eigenschaften, e.g. the install scenario) and
 * the scheme of the system row (SYS_TORDEREL). The documents that carry a status are found in the
 * archive (I_ARCHIV: DOKU_STATUS, I_BELEG: BELEG_STATUS). The field list for the format rules is
 * the index fields of the archive table I_ARCHIV.
 */
namespace PeldeRel.Configuration.Data.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using PeldeRel.Configuration.Data.Business;
    using PeldeRel.Configuration.Data.Core;
    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Saperion;
    using Field = PeldeRel.Configuration.Interface.Business.Field;

    /// <summary>
    /// Registered as the IDmsDataManger service. Every database call goes through the lazily
    /// created Db, and every archive call goes through SaperionAccessController. Removed statuses,
    /// subject rules and reference rows are hidden by the Live condition rather than deleted.
    /// </summary>
    [Service(typeof(IDmsDataManger))]
    public class DmsDataManager : IDmsDataManger
    {
        /// <summary>Index state of a removed row.</summary>
        public const int Removed = 65000;

        /// <summary>
        /// A row counts as live when its index state is unset or below 65000, the same threshold as
        /// Removed. Every read and existence check that appends this condition skips deactivated
        /// rows.
        /// </summary>
        private const string Live = "(SYSINDEXSTATE IS NULL OR SYSINDEXSTATE < 65000)";

        /// <summary>
        /// Backing field for Db; it stays null until the first database call.
        /// </summary>
        private DmsDatabase database;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Builds the DmsDatabase on first use from WorkItem and reuses it afterwards, so WorkItem
        /// must already be injected when the first call comes in.
        /// </summary>
        private DmsDatabase Db => database ?? (database = new DmsDatabase(WorkItem));

        /// <summary>
        /// The Windows account name of the running process, written into SYSMODIFYUSER on each
        /// insert or update that stamps the row.
        /// </summary>
        private static string User => Environment.UserName;

        #region Statuses

        /// <summary>
        /// Reads live document statuses without the non-editable ones; the overload below can
        /// include them.
        /// </summary>
        public IList<IStatus> GetDokumentstatusData() => ReadStatus("DOKU", false);

        public IList<IStatus> GetDokumentstatusData(bool withNichtEditierbar) => ReadStatus("DOKU", withNichtEditierbar);

        public IList<IStatus> GetBelegstatusData() => ReadStatus("BELEG", false);

        public IList<IStatus> GetBelegstatusData(bool withNichtEditierbar) => ReadStatus("BELEG", withNichtEditierbar);

        /// <summary>
        /// Includes non-editable statuses and maps id to name for a combo box. ToDictionary throws
        /// if two live rows share an id.
        /// </summary>
        public IDictionary<int, string> GetDokuStatusDataForCombo()
        {
            return ReadStatus("DOKU", true).ToDictionary(status => status.StatusId, status => status.StatusBez);
        }

        /// <summary>
        /// AddStatus fills in the id, order and row id on the passed object, so the caller sees the
        /// values it was stored with.
        /// </summary>
        public void AddNewDokumentstatus(IStatus dokumentstatus) => AddStatus("DOKU", dokumentstatus);

        public void AddNewBelegstatus(IStatus belegstatus) => AddStatus("BELEG", belegstatus);

        /// <summary>Saves the list as it stands: each status gets its place in it and its flags.</summary>
        public void SetDokumentstatus(IList<IStatus> list) => SetStatus("DOKU", list);

        public void SetBelegstatus(IList<IStatus> list) => SetStatus("BELEG", list);

        /// <summary>
        /// Creates the four booking statuses only where no live status of the same name exists
        /// (case-insensitive), so calling it again adds nothing.
        /// </summary>
        public void SetBelegstatusForUMarktRp() => AddMissing("BELEG", new[] { "zu buchen", "gebucht", "erledigt", "löschen" });

        public void SetDokumentstatusForUMarktRp() => AddMissing("DOKU", new[] { "offen", "in Bearbeitung", "erledigt", "löschen" });

        public void RenameDokumentstatus(IStatus status) => RenameStatus("DOKU", status);

        public void RenameBelegstatus(IStatus status) => RenameStatus("BELEG", status);

        /// <summary>
        /// Removes the row outright. DeactivateDokumentstatus instead keeps the row and only marks
        /// it removed.
        /// </summary>
        public void DeleteDokumentstatus(IStatus status) => Db.Execute("DELETE FROM N_DOKU_STATUS WHERE DOKU_STATUS_ID = @id", "@id", status.StatusId);

        public void DeleteBelegstatus(IStatus status) => Db.Execute("DELETE FROM N_BELEG_STATUS WHERE BELEG_STATUS_ID = @id", "@id", status.StatusId);

        public bool ExistDokumentstatus(IStatus status) => ExistStatus("DOKU", status);

        public bool ExistBelegstatus(IStatus status) => ExistStatus("BELEG", status);

        public void DeactivateDokumentstatus(IStatus status) => Deactivate("DOKU", status);

        public void DeactivateBelegstatus(IStatus status) => Deactivate("BELEG", status);

        /// <summary>
        /// Finds the saved filters that test a column against a value, for example before a status
        /// is renamed or removed. The column name is compared case-insensitively and the value
        /// exactly. DISTINCT lists a filter once even if several of its rows match.
        /// </summary>
        public IList<IFilter> GetFilterWhereStatusChange(string spalte, string wert)
        {
            return Db.Rows("SELECT DISTINCT ersteller, filtername FROM u_dms_filter WHERE UPPER(spalte) = UPPER(@spalte) AND wert = @wert ORDER BY filtername",
                           "@spalte", spalte, "@wert", wert)
                     .Select(row => (IFilter)new Filter { Ersteller = Text(row["ersteller"]), Filtername = Text(row["filtername"]) }).ToList();
        }

        /// <summary>
        /// Archived documents are matched by the status name (StatusBez), not by its id.
        /// </summary>
        public IList<string> ExistDocumentsWithDokumentstatus(IStatus status) => Documents("I_ARCHIV", "DOKU_STATUS", "DOKU_NR", status.StatusBez);

        public IList<string> ExistDocumentsWithBelegStatus(IStatus status) => Documents("I_BELEG", "BELEG_STATUS", "BELEG_NR", status.StatusBez);

        public void SaveReihenfolgeDokumentstatus(IStatus status) => SaveOrder("DOKU", status);

        public void SaveReihenfolgeBelegstatus(IStatus status) => SaveOrder("BELEG", status);

        public void SaveDokuStatusKontextOrKoliChanges(IStatus status) => SaveFlags("DOKU", status);

        public void SaveBelegStatusKontextOrKoliChanges(IStatus status) => SaveFlags("BELEG", status);

        /// <summary>
        /// Builds the table and column prefix from kind ("DOKU" gives N_DOKU_STATUS and
        /// DOKU_STATUS_ID and so on). Rows come back in saved order, with the id breaking ties.
        /// </summary>
        private IList<IStatus> ReadStatus(string kind, bool withNichtEditierbar)
        {
            string t = kind + "_STATUS";
            return Db.Rows("SELECT * FROM N_" + t + " WHERE " + Live + (withNichtEditierbar ? string.Empty : " AND (" + t + "_NICHTEDITIERBAR IS NULL OR " + t + "_NICHTEDITIERBAR = 0)") +
                           " ORDER BY " + t + "_REIHENFOLGE, " + t + "_ID")
                     .Select(row => (IStatus)new Status
                     {
                         // Kontext is compared as the text "1" while Koli and Nichteditierbar are
                         // compared as the number 1, matching the way AddStatus and SaveFlags
                         // write them.
                         StatusId = Int(row[t + "_ID"]),
                         StatusBez = Text(row[t + "_BEZ"]),
                         StatusKontext = Text(row[t + "_KONTEXT"]) == "1",
                         StatusKoli = Int(row[t + "_KOLI"]) == 1,
                         StatusStandard = Int(row[t + "_STANDARD"]).ToString(CultureInfo.InvariantCulture),
                         StatusReihenfolge = Int(row[t + "_REIHENFOLGE"]),
                         StatusNichteditierbar = Int(row[t + "_NICHTEDITIERBAR"]) == 1,
                         StatusSysrowid = Text(row["SYSROWID"])
                     }).ToList();
        }

        /// <summary>
        /// Adds a status at the end of the visible order and writes the new id, order and row id
        /// back into the passed object.
        /// </summary>
        private void AddStatus(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            // The id is one above the highest id of all rows, removed ones included, so a
            // deactivated row's id is never handed out again. If MAX yields null on an empty
            // table, Int turns it into 0 and the first id becomes 1.
            status.StatusId = Int(Db.Value("SELECT MAX(" + t + "_ID) FROM N_" + t)) + 1;
            // The order counts only live rows. Example: live orders 1 to 4 and a removed row with
            // order 7 give the new status order 5.
            status.StatusReihenfolge = Int(Db.Value("SELECT MAX(" + t + "_REIHENFOLGE) FROM N_" + t + " WHERE " + Live)) + 1;
            status.StatusSysrowid = NewRowId();
            Db.Execute("INSERT INTO N_" + t + " (" + t + "_ID, " + t + "_BEZ, " + t + "_KONTEXT, " + t + "_KOLI, " + t + "_STANDARD, " + t + "_REIHENFOLGE, " + t + "_NICHTEDITIERBAR, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE, SYSROWID) " +
                       "VALUES (@id, @bez, @kontext, @koli, @standard, @reihenfolge, @fest, @now, @user, 0, @rowid)",
                       "@id", status.StatusId, "@bez", status.StatusBez, "@kontext", status.StatusKontext ? "1" : "0", "@koli", status.StatusKoli ? 1 : 0,
                       "@standard", status.StatusStandard == "1" ? 1 : 0, "@reihenfolge", status.StatusReihenfolge, "@fest", status.StatusNichteditierbar ? 1 : 0,
                       "@now", DateTime.Now, "@user", User, "@rowid", status.StatusSysrowid);
        }

        /// <summary>
        /// Renumbers the statuses by their position in the list, starting at 1, and also saves each
        /// one's Kontext and Koli flags. Example: a list of three gets orders 1, 2 and 3. Rows not
        /// in the list keep their old order.
        /// </summary>
        private void SetStatus(string kind, IList<IStatus> list)
        {
            for (int index = 0; index < list.Count; index++)
            {
                list[index].StatusReihenfolge = index + 1;
                SaveOrder(kind, list[index]);
                SaveFlags(kind, list[index]);
            }
        }

        /// <summary>
        /// Each missing name is added as a standard status (StatusStandard "1"). A deactivated
        /// status with the same name does not count as existing, so a new live row is created
        /// beside it.
        /// </summary>
        private void AddMissing(string kind, IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                var status = new Status { StatusBez = name, StatusStandard = "1" };
                if (!ExistStatus(kind, status))
                    AddStatus(kind, status);
            }
        }

        /// <summary>
        /// Changes only the name and standard flag, matched by id; order and flags stay as they
        /// are.
        /// </summary>
        private void RenameStatus(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            Db.Execute("UPDATE N_" + t + " SET " + t + "_BEZ = @bez, " + t + "_STANDARD = @standard, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE " + t + "_ID = @id",
                       "@bez", status.StatusBez, "@standard", status.StatusStandard == "1" ? 1 : 0, "@now", DateTime.Now, "@user", User, "@id", status.StatusId);
        }

        /// <summary>
        /// Compares names case-insensitively among live rows only, so "Erledigt" matches "erledigt"
        /// but a removed "erledigt" does not.
        /// </summary>
        private bool ExistStatus(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            return Int(Db.Value("SELECT COUNT(*) FROM N_" + t + " WHERE UPPER(" + t + "_BEZ) = UPPER(@bez) AND " + Live, "@bez", status.StatusBez)) > 0;
        }

        /// <summary>
        /// Marks the row removed (index state 65000) instead of deleting it, so the Live filter
        /// hides it while documents and filters that name it still find the row.
        /// </summary>
        private void Deactivate(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            Db.Execute("UPDATE N_" + t + " SET SYSINDEXSTATE = @removed, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE " + t + "_ID = @id",
                       "@removed", Removed, "@now", DateTime.Now, "@user", User, "@id", status.StatusId);
        }

        /// <summary>
        /// Writes only the order column. Unlike SaveFlags, it does not touch the timestamp or
        /// modify user.
        /// </summary>
        private void SaveOrder(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            Db.Execute("UPDATE N_" + t + " SET " + t + "_REIHENFOLGE = @reihenfolge WHERE " + t + "_ID = @id", "@reihenfolge", status.StatusReihenfolge, "@id", status.StatusId);
        }

        /// <summary>
        /// Kontext is stored as the text "1" or "0" and Koli as the number 1 or 0, which ReadStatus
        /// reads back the same way.
        /// </summary>
        private void SaveFlags(string kind, IStatus status)
        {
            string t = kind + "_STATUS";
            Db.Execute("UPDATE N_" + t + " SET " + t + "_KONTEXT = @kontext, " + t + "_KOLI = @koli, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE " + t + "_ID = @id",
                       "@kontext", status.StatusKontext ? "1" : "0", "@koli", status.StatusKoli ? 1 : 0, "@now", DateTime.Now, "@user", User, "@id", status.StatusId);
        }

        /// <summary>The numbers of the archived documents of the table whose field holds the value.</summary>
        private static IList<string> Documents(string table, string field, string numberField, string value)
        {
            // Collects the number property of each matching document; the list is empty when
            // nothing matches.
            var numbers = new List<string>();
            // Queries the archive through the session that is already logged in, not through Db.
            ISaperionApplication archive = SaperionAccessController.LoggedIn;
            // Single quotes in the value are doubled, so a name like O'Neil becomes O''Neil in the
            // filter. A null value searches for the empty string.
            using (ICursor cursor = archive.SelectQuery(table, field + " = '" + (value ?? string.Empty).Replace("'", "''") + "'"))
            {
                // Steps through the cursor with First and then Next until one of them reports no
                // more rows.
                for (bool found = cursor.First(); found; found = cursor.Next())
                {
                    // Each document is disposed as soon as its number has been read.
                    using (IDocument document = cursor.Document)
                        numbers.Add(document.GetProperty(numberField));
                }
            }
            return numbers;
        }

        #endregion

        #region Subject rules

        /// <summary>
        /// New objects carry IsNew so callers can tell them from rows loaded from the table.
        /// </summary>
        public IBetreff CreateNewBetreff() => new Betreff { IsNew = true };

        public IBoBetreff CreateNewBoBetreff() => new BoBetreff { IsNew = true };

        /// <summary>
        /// Returns live subject rules sorted by subject text.
        /// </summary>
        public IList<IBetreff> GetBetreffList()
        {
            return Db.Rows("SELECT * FROM N_BETREFF_EXT WHERE " + Live + " ORDER BY BETREFF_EXT").Select(row => (IBetreff)ToBetreff(row)).ToList();
        }

        /// <summary>The subject rules in the business-office shape: the same rows with their filing place and format rule.</summary>
        public IList<IBoBetreff> GetBoBetreffList()
        {
            // Copies only the filing place, format rule, processing name and row fields. The PE/PA
            // document types, sender/recipient, statuses and Handakte flag are left out of the
            // business-office shape.
            return GetBetreffList().Select(betreff => (IBoBetreff)new BoBetreff
            {
                BetreffExt = betreff.BetreffExt, ArpBereichBez = betreff.ArpBereichBez, ArpBereichId = betreff.ArpBereichId, ArpOrdnerBez = betreff.ArpOrdnerBez,
                ArpOrdnerId = betreff.ArpOrdnerId, ArpRegisterBez = betreff.ArpRegisterBez, ArpRegisterId = betreff.ArpRegisterId, Formatregel = betreff.Formatregel,
                WiBez = betreff.WiBez, Sysrowid = betreff.Sysrowid, Sysmodifyuser = betreff.Sysmodifyuser, Systimestamp = betreff.Systimestamp, Sysindexstate = betreff.Sysindexstate
            }).ToList();
        }

        /// <summary>The index fields of the archive table I_ARCHIV, for the format rules.</summary>
        public IList<Field> GetFieldsList()
        {
            // Only entries that are IDdcField are taken. The field name fills both the database
            // name and the mask label.
            var fields = new List<Field>();
            foreach (object entry in SaperionAccessController.Archive.DdcFields("I_ARCHIV"))
            {
                var field = entry as IDdcField;
                if (field != null)
                    fields.Add(new Field { FeldbezeichnungDb = field.Name, FeldbezeichnungMaske = field.Name });
            }
            return fields;
        }

        /// <summary>
        /// Live incoming document types sorted by name; a missing number stays null instead of
        /// becoming 0.
        /// </summary>
        public IList<IPeDokuArt> GetPeDokuArt()
        {
            return Db.Rows("SELECT PE_DOKUART_NR, PE_DOKUART_BEZ, PE_DOKUART_GUID FROM N_PE_DOKUART WHERE " + Live + " ORDER BY PE_DOKUART_BEZ")
                     .Select(row => (IPeDokuArt)new PeDokuArt { PeDokuartNr = NullableInt(row["PE_DOKUART_NR"]), PeDokuartBez = Text(row["PE_DOKUART_BEZ"]), PeDokuartGuid = Text(row["PE_DOKUART_GUID"]) }).ToList();
        }

        public IList<IPaDokuArt> GetPaDokuArt()
        {
            return Db.Rows("SELECT PA_DOKUART_NR, PA_DOKUART_BEZ, PA_DOKUART_GUID FROM N_PA_DOKUART WHERE " + Live + " ORDER BY PA_DOKUART_BEZ")
                     .Select(row => (IPaDokuArt)new PaDokuArt { PaDokuartNr = NullableInt(row["PA_DOKUART_NR"]), PaDokuartBez = Text(row["PA_DOKUART_BEZ"]), PaDokuartGuid = Text(row["PA_DOKUART_GUID"]) }).ToList();
        }

        /// <summary>
        /// Live senders/recipients sorted by name. Both PE senders and PA recipients are checked
        /// against this single list.
        /// </summary>
        public IList<IAbsenderEmpfaenger> GetAbsEmpf()
        {
            return Db.Rows("SELECT ABS_EMPF_NR, ABS_EMPF_BEZ FROM N_ABS_EMPF WHERE " + Live + " ORDER BY ABS_EMPF_BEZ")
                     .Select(row => (IAbsenderEmpfaenger)new AbsenderEmpfaenger { AbsEmpfNr = Text(row["ABS_EMPF_NR"]), AbsEmpfBez = Text(row["ABS_EMPF_BEZ"]) }).ToList();
        }

        /// <summary>
        /// Converts the flag texts to booleans, where only "1" means true. The insert in
        /// AddBeschreibung always writes index state 0, whatever sysindexstate holds.
        /// </summary>
        public void ImportBeschreibungen(string betreffExt, string arpBereichBez, int arpBereichId, string arpOrdnerBez, int arpOrdnerId, string arpRegisterBez, int arpRegisterId,
            int peDokuartNr, string peDokuartBez, string peAbsenderBez, int paDokuartNr, string paDokuartBez, string paEmpfaengerBez, string paStatus, string peStatus, int sysindexstate,
            string wiBez, string formatregel, string handakteCheck, string sysrowid)
        {
            AddBeschreibung(new Betreff
            {
                BetreffExt = betreffExt, ArpBereichBez = arpBereichBez, ArpBereichId = arpBereichId, ArpOrdnerBez = arpOrdnerBez, ArpOrdnerId = arpOrdnerId,
                ArpRegisterBez = arpRegisterBez, ArpRegisterId = arpRegisterId, PeDokuartNr = peDokuartNr, PeDokuartBez = peDokuartBez, PeAbsenderBez = peAbsenderBez,
                PaDokuartNr = paDokuartNr, PaDokuartBez = paDokuartBez, PaEmpfaengerBez = paEmpfaengerBez, PaStatus = paStatus == "1", PeStatus = peStatus == "1",
                Sysindexstate = sysindexstate, WiBez = wiBez, Formatregel = formatregel, HandakteCheck = handakteCheck == "1", Sysrowid = sysrowid
            });
        }

        /// <summary>
        /// Deletes the row outright by row id and reports whether any row was removed.
        /// </summary>
        public bool DeleteBeschreibung(string sysrowid) => Db.Execute("DELETE FROM N_BETREFF_EXT WHERE SYSROWID = @rowid", "@rowid", sysrowid) > 0;

        public bool DeleteBoBeschreibung(string sysrowid) => DeleteBeschreibung(sysrowid);

        /// <summary>
        /// Keeps a row id that is already given, or else creates one and stores it on the object.
        /// Returns true when the insert wrote a row.
        /// </summary>
        public bool AddBeschreibung(IBetreff betreff)
        {
            betreff.Sysrowid = string.IsNullOrEmpty(betreff.Sysrowid) ? NewRowId() : betreff.Sysrowid;
            return Db.Execute("INSERT INTO N_BETREFF_EXT (BETREFF_EXT, WI_BEZ, FORMATREGEL, HANDAKTE_CHECK, ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_ORDNER_ID, ARP_ORDNER_BEZ, ARP_REGISTER_ID, ARP_REGISTER_BEZ, " +
                              "PA_DOKUART_NR, PA_DOKUART_BEZ, PA_EMPFAENGER_BEZ, PA_STATUS, PE_DOKUART_NR, PE_DOKUART_BEZ, PE_ABSENDER_BEZ, PE_STATUS, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE, SYSROWID) " +
                              "VALUES (@betreff, @wi, @formatregel, @handakte, @bereichId, @bereich, @ordnerId, @ordner, @registerId, @register, @paNr, @pa, @empfaenger, @paStatus, @peNr, @pe, @absender, @peStatus, @now, @user, 0, @rowid)",
                              BetreffValues(betreff)) > 0;
        }

        /// <summary>
        /// FromBo carries no PE/PA, status or Handakte values, so the row is written with Handakte
        /// 0 and statuses "0" in addition to the empty type and partner fields.
        /// </summary>
        public bool AddBoBeschreibung(IBoBetreff betreff) => AddBeschreibung(FromBo(betreff));

        /// <summary>
        /// Matches the row by SYSROWID, so the subject text itself can change. Returns false when
        /// no row has that row id.
        /// </summary>
        public bool UpdateBeschreibung(IBetreff betreff)
        {
            return Db.Execute("UPDATE N_BETREFF_EXT SET BETREFF_EXT = @betreff, WI_BEZ = @wi, FORMATREGEL = @formatregel, HANDAKTE_CHECK = @handakte, ARP_BEREICH_ID = @bereichId, ARP_BEREICH_BEZ = @bereich, " +
                              "ARP_ORDNER_ID = @ordnerId, ARP_ORDNER_BEZ = @ordner, ARP_REGISTER_ID = @registerId, ARP_REGISTER_BEZ = @register, PA_DOKUART_NR = @paNr, PA_DOKUART_BEZ = @pa, " +
                              "PA_EMPFAENGER_BEZ = @empfaenger, PA_STATUS = @paStatus, PE_DOKUART_NR = @peNr, PE_DOKUART_BEZ = @pe, PE_ABSENDER_BEZ = @absender, PE_STATUS = @peStatus, " +
                              "SYSTIMESTAMP = @now, SYSMODIFYUSER = @user WHERE SYSROWID = @rowid",
                              BetreffValues(betreff)) > 0;
        }

        /// <summary>
        /// Goes through FromBo too, so this update also overwrites the PE/PA columns, sets
        /// HANDAKTE_CHECK to 0 and sets both statuses to "0".
        /// </summary>
        public bool UpdateBoBeschreibung(IBoBetreff betreff) => UpdateBeschreibung(FromBo(betreff));

        /// <summary>
        /// Each distinct non-empty format rule of the live rows, in alphabetical order.
        /// </summary>
        public IList<string> GetFormatregeln()
        {
            return Db.Rows("SELECT DISTINCT FORMATREGEL FROM N_BETREFF_EXT WHERE FORMATREGEL IS NOT NULL AND FORMATREGEL <> '' AND " + Live + " ORDER BY FORMATREGEL")
                     .Select(row => Text(row["FORMATREGEL"])).ToList();
        }

        /// <summary>
        /// Case-insensitive among live rules, so "Miete" matches an existing "MIETE".
        /// </summary>
        public bool ExistBeschreibung(string beschreibung)
        {
            return Int(Db.Value("SELECT COUNT(*) FROM N_BETREFF_EXT WHERE UPPER(BETREFF_EXT) = UPPER(@betreff) AND " + Live, "@betreff", beschreibung)) > 0;
        }

        /// <summary>
        /// Checks every subject rule against the reference lists: its filing place (area, folder,
        /// register by number and name), its document types and its sender/recipient must exist.
        /// The rules with a fault come back with it (Fehler).
        /// </summary>
        public List<IBetreff> RunCheckVerschlagwortungsknigge()
        {
            // Each reference table is read once into a dictionary or set before the rules are
            // checked. The area's name is taken from its DMS name column ARP_BEREICH_BEZ_DMS.
            var bereiche = Ids("SELECT ARP_BEREICH_ID AS ID, ARP_BEREICH_BEZ_DMS AS BEZ FROM N_ARP_BEREICH WHERE " + Live);
            var ordner = Ids("SELECT ARP_ORDNER_ID AS ID, ARP_ORDNER_BEZ AS BEZ FROM N_ARP_ORDNER WHERE " + Live);
            var register = Ids("SELECT ARP_REGISTER_ID AS ID, ARP_REGISTER_BEZ AS BEZ FROM N_ARP_REGISTER WHERE " + Live);
            // Document type and partner names are compared case-insensitively, matching the name
            // check in Check.
            var peArten = new HashSet<string>(GetPeDokuArt().Select(art => art.PeDokuartBez), StringComparer.OrdinalIgnoreCase);
            var paArten = new HashSet<string>(GetPaDokuArt().Select(art => art.PaDokuartBez), StringComparer.OrdinalIgnoreCase);
            var partner = new HashSet<string>(GetAbsEmpf().Select(entry => entry.AbsEmpfBez), StringComparer.OrdinalIgnoreCase);
            var faulty = new List<IBetreff>();
            foreach (IBetreff betreff in GetBetreffList())
            {
                // Collects every fault of one rule, so a rule with several problems is reported
                // once with all of them.
                var faults = new List<string>();
                Check(faults, "Bereich", betreff.ArpBereichId, betreff.ArpBereichBez, bereiche);
                Check(faults, "Ordner", betreff.ArpOrdnerId, betreff.ArpOrdnerBez, ordner);
                Check(faults, "Register", betreff.ArpRegisterId, betreff.ArpRegisterBez, register);
                // Empty type and partner names are not checked; only a filled-in name that is not
                // in its list counts as a fault.
                if (!string.IsNullOrEmpty(betreff.PeDokuartBez) && !peArten.Contains(betreff.PeDokuartBez))
                    faults.Add("Dokumentart PE \"" + betreff.PeDokuartBez + "\" fehlt");
                if (!string.IsNullOrEmpty(betreff.PaDokuartBez) && !paArten.Contains(betreff.PaDokuartBez))
                    faults.Add("Dokumentart PA \"" + betreff.PaDokuartBez + "\" fehlt");
                if (!string.IsNullOrEmpty(betreff.PeAbsenderBez) && !partner.Contains(betreff.PeAbsenderBez))
                    faults.Add("Absender \"" + betreff.PeAbsenderBez + "\" fehlt");
                if (!string.IsNullOrEmpty(betreff.PaEmpfaengerBez) && !partner.Contains(betreff.PaEmpfaengerBez))
                    faults.Add("Empfänger \"" + betreff.PaEmpfaengerBez + "\" fehlt");
                if (faults.Count == 0)
                    continue;
                // Faults are joined with "; " into Fehler. Rules without a fault are neither
                // returned nor changed.
                betreff.Fehler = string.Join("; ", faults);
                faulty.Add(betreff);
            }
            return faulty;
        }

        /// <summary>
        /// Skips a level that has neither id nor name. A name without an id, or an id missing from
        /// the table, gives "fehlt". A known id whose stored name differs gives "heißt". Example:
        /// register 12 stored as "Steuer" but named "Steuern" in the rule gives: Register 12 heißt
        /// "Steuer".
        /// </summary>
        private static void Check(List<string> faults, string level, int? id, string name, IDictionary<int, string> entries)
        {
            if (!id.HasValue && string.IsNullOrEmpty(name))
                return;
            string known;
            // When the id is known but the rule has no name, the comparison with null fails, so
            // the fault reports the table's name.
            if (!id.HasValue || !entries.TryGetValue(id.Value, out known))
                faults.Add(level + " " + id + " \"" + name + "\" fehlt");
            else if (!string.Equals(known, name, StringComparison.OrdinalIgnoreCase))
                faults.Add(level + " " + id + " heißt \"" + known + "\"");
        }

        /// <summary>
        /// Expects the statement to select columns named ID and BEZ. A later row with the same id
        /// replaces an earlier one.
        /// </summary>
        private IDictionary<int, string> Ids(string statement)
        {
            var ids = new Dictionary<int, string>();
            foreach (var row in Db.Rows(statement))
                ids[Int(row["ID"])] = Text(row["BEZ"]);
            return ids;
        }

        /// <summary>
        /// Only the shared fields are copied; everything else keeps the default of a new Betreff.
        /// </summary>
        private static IBetreff FromBo(IBoBetreff bo)
        {
            return new Betreff
            {
                BetreffExt = bo.BetreffExt, ArpBereichBez = bo.ArpBereichBez, ArpBereichId = bo.ArpBereichId, ArpOrdnerBez = bo.ArpOrdnerBez, ArpOrdnerId = bo.ArpOrdnerId,
                ArpRegisterBez = bo.ArpRegisterBez, ArpRegisterId = bo.ArpRegisterId, Formatregel = bo.Formatregel, WiBez = bo.WiBez, Sysrowid = bo.Sysrowid
            };
        }

        /// <summary>
        /// Nullable columns become null ids instead of 0. A timestamp that is not a DateTime, for
        /// example null, becomes DateTime.MinValue.
        /// </summary>
        private static Betreff ToBetreff(IDictionary<string, object> row)
        {
            return new Betreff
            {
                BetreffExt = Text(row["BETREFF_EXT"]), WiBez = Text(row["WI_BEZ"]), Formatregel = Text(row["FORMATREGEL"]), HandakteCheck = Int(row["HANDAKTE_CHECK"]) == 1,
                ArpBereichId = NullableInt(row["ARP_BEREICH_ID"]), ArpBereichBez = Text(row["ARP_BEREICH_BEZ"]), ArpOrdnerId = NullableInt(row["ARP_ORDNER_ID"]),
                ArpOrdnerBez = Text(row["ARP_ORDNER_BEZ"]), ArpRegisterId = NullableInt(row["ARP_REGISTER_ID"]), ArpRegisterBez = Text(row["ARP_REGISTER_BEZ"]),
                PaDokuartNr = NullableInt(row["PA_DOKUART_NR"]), PaDokuartBez = Text(row["PA_DOKUART_BEZ"]), PaEmpfaengerBez = Text(row["PA_EMPFAENGER_BEZ"]),
                PaStatus = Text(row["PA_STATUS"]) == "1", PeDokuartNr = NullableInt(row["PE_DOKUART_NR"]), PeDokuartBez = Text(row["PE_DOKUART_BEZ"]),
                PeAbsenderBez = Text(row["PE_ABSENDER_BEZ"]), PeStatus = Text(row["PE_STATUS"]) == "1", Sysindexstate = Int(row["SYSINDEXSTATE"]),
                Sysrowid = Text(row["SYSROWID"]), Sysmodifyuser = Text(row["SYSMODIFYUSER"]), Systimestamp = row["SYSTIMESTAMP"] as DateTime? ?? DateTime.MinValue
            };
        }

        /// <summary>
        /// Name/value pairs for the insert and update statements. Flags become 1/0, but PA and PE
        /// status become the text "1"/"0", which ToBetreff reads back as text.
        /// </summary>
        private static object[] BetreffValues(IBetreff b)
        {
            return new object[]
            {
                "@betreff", b.BetreffExt, "@wi", b.WiBez, "@formatregel", b.Formatregel, "@handakte", b.HandakteCheck == true ? 1 : 0,
                "@bereichId", b.ArpBereichId, "@bereich", b.ArpBereichBez, "@ordnerId", b.ArpOrdnerId, "@ordner", b.ArpOrdnerBez,
                "@registerId", b.ArpRegisterId, "@register", b.ArpRegisterBez, "@paNr", b.PaDokuartNr, "@pa", b.PaDokuartBez,
                "@empfaenger", b.PaEmpfaengerBez, "@paStatus", b.PaStatus == true ? "1" : "0", "@peNr", b.PeDokuartNr, "@pe", b.PeDokuartBez,
                "@absender", b.PeAbsenderBez, "@peStatus", b.PeStatus == true ? "1" : "0", "@now", DateTime.Now, "@user", User, "@rowid", b.Sysrowid
            };
        }

        #endregion

        #region Stamps, users, groups, properties

        /// <summary>The stamps assigned to the user (all stamps for a negative id other than -1: the office's, id -1).</summary>
        public List<IStempel> GetStempel(int filterByUserId)
        {
            // Any id below -1 selects every stamp; the user parameter is passed but not used by
            // that statement. Id -1 and all other ids select the stamps linked to that user id.
            var stamps = Db.Rows(filterByUserId < -1
                                     ? "SELECT * FROM u_dms_stempel ORDER BY name"
                                     : "SELECT s.* FROM u_dms_stempel s WHERE s.stempel_guid IN (SELECT stempel_guid FROM u_dms_stempel_user WHERE user_id = @user) ORDER BY s.name",
                                 "@user", filterByUserId)
                           .Select(ToStempel).ToList();
            // Loads the user links of each stamp with one extra query per stamp.
            foreach (var stamp in stamps)
                stamp.UserIds = Db.Rows("SELECT user_id FROM u_dms_stempel_user WHERE stempel_guid = @guid", "@guid", stamp.Guid.ToString()).Select(row => Int(row["user_id"])).ToList();
            return stamps;
        }

        /// <summary>
        /// Returns null when no stamp has the GUID. Otherwise the stamp's user links are loaded as
        /// well.
        /// </summary>
        public IStempel GetStempel(Guid guidStempel)
        {
            var stamp = Db.Rows("SELECT * FROM u_dms_stempel WHERE stempel_guid = @guid", "@guid", guidStempel.ToString()).Select(ToStempel).FirstOrDefault();
            if (stamp != null)
                stamp.UserIds = Db.Rows("SELECT user_id FROM u_dms_stempel_user WHERE stempel_guid = @guid", "@guid", stamp.Guid.ToString()).Select(row => Int(row["user_id"])).ToList();
            return stamp;
        }

        /// <summary>
        /// Gives the stamp a new GUID if it has none and the next id above the current maximum,
        /// then writes its user links. Both values are stored on the passed object.
        /// </summary>
        public void AddStempel(IStempel stempel)
        {
            if (stempel.Guid == Guid.Empty)
                stempel.Guid = Guid.NewGuid();
            stempel.Id = Int(Db.Value("SELECT MAX(stempel_id) FROM u_dms_stempel")) + 1;
            Db.Execute("INSERT INTO u_dms_stempel (stempel_id, stempel_guid, name, pfad, text, schriftart, textgroesse, textfarbe, textform, skaliert, position, gueltigkeit) " +
                       "VALUES (@id, @guid, @name, @pfad, @text, @schriftart, @groesse, @farbe, @form, @skaliert, @position, @gueltigkeit)", StempelValues(stempel));
            SaveUsers(stempel);
        }

        /// <summary>
        /// Matches by GUID and leaves the id column unchanged, then replaces the user links.
        /// </summary>
        public void EditStempel(IStempel stempel)
        {
            Db.Execute("UPDATE u_dms_stempel SET name = @name, pfad = @pfad, text = @text, schriftart = @schriftart, textgroesse = @groesse, textfarbe = @farbe, textform = @form, " +
                       "skaliert = @skaliert, position = @position, gueltigkeit = @gueltigkeit WHERE stempel_guid = @guid", StempelValues(stempel));
            SaveUsers(stempel);
        }

        /// <summary>
        /// The user links are removed before the stamp itself.
        /// </summary>
        public void DeleteStempel(IStempel stempel)
        {
            Db.Execute("DELETE FROM u_dms_stempel_user WHERE stempel_guid = @guid", "@guid", stempel.Guid.ToString());
            Db.Execute("DELETE FROM u_dms_stempel WHERE stempel_guid = @guid", "@guid", stempel.Guid.ToString());
        }

        /// <summary>
        /// Empties both stamp tables, links first.
        /// </summary>
        public void ClearStempelTables()
        {
            Db.Execute("DELETE FROM u_dms_stempel_user");
            Db.Execute("DELETE FROM u_dms_stempel");
        }

        /// <summary>
        /// Replaces the links: all old ones are deleted, then each distinct user id is inserted
        /// once. A null list leaves the stamp with no users.
        /// </summary>
        private void SaveUsers(IStempel stempel)
        {
            Db.Execute("DELETE FROM u_dms_stempel_user WHERE stempel_guid = @guid", "@guid", stempel.Guid.ToString());
            foreach (int user in (stempel.UserIds ?? new List<int>()).Distinct())
                Db.Execute("INSERT INTO u_dms_stempel_user (stempel_guid, user_id) VALUES (@guid, @user)", "@guid", stempel.Guid.ToString(), "@user", user);
        }

        /// <summary>
        /// Guid.Parse throws FormatException if stempel_guid does not hold GUID text.
        /// </summary>
        private static IStempel ToStempel(IDictionary<string, object> row)
        {
            return new Stempel
            {
                Id = Int(row["stempel_id"]), Guid = Guid.Parse(Text(row["stempel_guid"])), Name = Text(row["name"]), Pfad = Text(row["pfad"]), Text = Text(row["text"]),
                Schriftart = Text(row["schriftart"]), Textgroesse = Int(row["textgroesse"]), Textfarbe = Int(row["textfarbe"]), TextForm = Int(row["textform"]),
                Skaliert = Int(row["skaliert"]), Position = Int(row["position"]), Gueltigkeit = Int(row["gueltigkeit"])
            };
        }

        private static object[] StempelValues(IStempel s)
        {
            return new object[]
            {
                "@id", s.Id, "@guid", s.Guid.ToString(), "@name", s.Name, "@pfad", s.Pfad, "@text", s.Text, "@schriftart", s.Schriftart, "@groesse", s.Textgroesse,
                "@farbe", s.Textfarbe, "@form", s.TextForm, "@skaliert", s.Skaliert, "@position", s.Position, "@gueltigkeit", s.Gueltigkeit
            };
        }

        /// <summary>The users of the DMS; with the extra entries "Alle" (id 0) and "Kanzleiweit" (id -1) first.</summary>
        public List<IDmsUser> GetDmsUsers(bool withExtraEntriesAllAndKanzleiweit = false)
        {
            // The two extra entries are not database rows. They come before the users, who are
            // sorted by LANGNAME.
            var users = new List<IDmsUser>();
            if (withExtraEntriesAllAndKanzleiweit)
            {
                users.Add(new DmsUser { Id = 0, Langname = "Alle" });
                users.Add(new DmsUser { Id = -1, Langname = "Kanzleiweit" });
            }
            users.AddRange(Db.Rows("SELECT ID, ANMELDENAME, LANGNAME, VOLLNAME, PNR, USER_STATUS, SYSINDEXSTATE, SYSROWID FROM XSUSR_Schema WHERE " + Live + " ORDER BY LANGNAME")
                             .Select(row => (IDmsUser)new DmsUser
                             {
                                 Id = Int(row["ID"]), Anmeldename = Text(row["ANMELDENAME"]), Langname = Text(row["LANGNAME"]), Vollname = Text(row["VOLLNAME"]),
                                 Pnr = Text(row["PNR"]), UserStatus = Text(row["USER_STATUS"]), Sysindexstate = Int(row["SYSINDEXSTATE"]), Sysrowid = Text(row["SYSROWID"])
                             }));
            return users;
        }

        /// <summary>The groups of the archive's users.</summary>
        public List<IDmsGroup> GetDmsGroupList()
        {
            // Ids are not stored anywhere; they number the groups 1, 2, 3 in the order the archive
            // lists them, so they can change when the group list changes.
            var groups = new List<IDmsGroup>();
            foreach (object entry in SaperionAccessController.Archive.Groups)
            {
                var group = entry as IGroup;
                if (group != null)
                    groups.Add(new DmsGroup { DisplayName = group.Name, Fullname = group.FullName, Description = group.Description, Id = groups.Count + 1 });
            }
            return groups;
        }

        /// <summary>
        /// Returns null when the property has no row.
        /// </summary>
        public string GetEigenschaftenValue(string eigenschaft)
        {
            return Text(Db.Value("SELECT wert FROM u_dms_eigenschaften WHERE eigenschaft = @name", "@name", eigenschaft));
        }

        /// <summary>
        /// Updates the property and inserts it only when no row was updated.
        /// </summary>
        public void SetEigenschaftenValue(string eigenschaft, string value)
        {
            if (Db.Execute("UPDATE u_dms_eigenschaften SET wert = @value WHERE eigenschaft = @name", "@value", value, "@name", eigenschaft) == 0)
                Db.Execute("INSERT INTO u_dms_eigenschaften (eigenschaft, wert) VALUES (@name, @value)", "@name", eigenschaft, "@value", value);
        }

        /// <summary>The install scenario (1 to 8) kept in the property Installszenario; 0 when none is set.</summary>
        public int GetInstallSzenario()
        {
            // A missing or non-numeric value gives 0.
            int scenario;
            return int.TryParse(GetEigenschaftenValue("Installszenario"), out scenario) ? scenario : 0;
        }

        public bool SetInstallSzenario(string value)
        {
            // Always reports true; the value is stored as given, without checking the range.
            SetEigenschaftenValue("Installszenario", value);
            return true;
        }

        public bool SetSysTorderelScheme(string value)
        {
            // The update has no WHERE, so every row gets the scheme. A row with index state 0 is
            // inserted only when the table is empty. Always reports true.
            if (Db.Execute("UPDATE SYS_TORDEREL SET SCHEME = @scheme, SYSTIMESTAMP = @now, SYSMODIFYUSER = @user", "@scheme", value, "@now", DateTime.Now, "@user", User) == 0)
                Db.Execute("INSERT INTO SYS_TORDEREL (SCHEME, SYSTIMESTAMP, SYSMODIFYUSER, SYSINDEXSTATE) VALUES (@scheme, @now, @user, 0)", "@scheme", value, "@now", DateTime.Now, "@user", User);
            return true;
        }

        #endregion

        #region Business office

        public IList<IBoPrioritaet> GetBoPrioritaet()
        {
            // A fixed list that is not read from the database: 1 niedrig, 2 normal, 3 hoch.
            return new[] { "niedrig", "normal", "hoch" }.Select((name, index) => (IBoPrioritaet)new BoPrioritaet { PrioId = index + 1, PrioBez = name }).ToList();
        }

        public IList<IBoMandant> GetBoMandant()
        {
            // Live clients sorted by name; the client id is kept as text.
            return Db.Rows("SELECT MANDANT_ID, MANDANT_BEZ FROM N_MANDANT WHERE " + Live + " ORDER BY MANDANT_BEZ")
                     .Select(row => (IBoMandant)new BoMandant { MandantId = Text(row["MANDANT_ID"]), MandantBez = Text(row["MANDANT_BEZ"]) }).ToList();
        }

        public IList<IBoDokumentstatus> GetBoDokumentstatus()
        {
            // The business office's own document statuses, in saved order with the id breaking
            // ties.
            return Db.Rows("SELECT DOKU_STATUS_ID, DOKU_STATUS_BEZ FROM N_BO_DOKU_STATUS WHERE " + Live + " ORDER BY DOKU_STATUS_REIHENFOLGE, DOKU_STATUS_ID")
                     .Select(row => (IBoDokumentstatus)new BoDokumentstatus { DokuStatusId = Int(row["DOKU_STATUS_ID"]), DokuStatusBez = Text(row["DOKU_STATUS_BEZ"]) }).ToList();
        }

        /// <summary>The business-office installation keeps its own document statuses: it is one when there are any.</summary>
        public bool IsBo()
        {
            // True as soon as one live row exists.
            return Int(Db.Value("SELECT COUNT(*) FROM N_BO_DOKU_STATUS WHERE " + Live)) > 0;
        }

        /// <summary>The corporate-market scenarios (5 and 8) with the accounting add-on (property RP = 1).</summary>
        public bool IsUMarktWithRp()
        {
            // Example: scenario 8 with RP "1" gives true. Scenario 5 with RP unset, or RP holding
            // anything other than exactly "1", gives false.
            int scenario = GetInstallSzenario();
            return (scenario == 5 || scenario == 8) && GetEigenschaftenValue("RP") == "1";
        }

        #endregion

        /// <summary>
        /// 32 uppercase hex digits without hyphens, the format used for SYSROWID values written
        /// here.
        /// </summary>
        internal static string NewRowId() => Guid.NewGuid().ToString("N").ToUpperInvariant();

        /// <summary>
        /// Invariant culture keeps numbers independent of the machine's locale, so 1.5 becomes
        /// "1.5". A null value stays null.
        /// </summary>
        internal static string Text(object value) => value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// Null becomes 0, which the MAX()+1 id logic and the flag comparisons rely on. Other
        /// values go through Convert.ToInt32 and throw if they cannot be converted.
        /// </summary>
        internal static int Int(object value) => value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// Like Int, except that null stays null, for optional ids and numbers.
        /// </summary>
        internal static int? NullableInt(object value) => value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }
}
