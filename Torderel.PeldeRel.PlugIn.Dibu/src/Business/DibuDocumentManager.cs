/*
 * Links the bookkeeping plug-in to the Saperion archive. Each public operation first works out
 * which of the three archive tables (I_ARCHIV, I_BELEG, I_KAMMER) holds, or should receive, a
 * document. It then hands the read, write or status change to the Saperion access controller.
 * Services are fetched lazily from the injected WorkItem, and the DmsSzenario is built once and
 * cached, so WorkItem must be set before any member is used. Imports read the target table and a
 * default ARP filing location from INI settings, writing defaults back on first use, and then
 * either revise an existing document or add a new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.Business;
using Torderel.PeldeRel.Data.MetaData;
using Torderel.PeldeRel.Data.MetaData.Filter;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.Data.Saperion.DisplayFormat;
using Torderel.PeldeRel.Interface;
using Torderel.PeldeRel.Interface.Business.Model;
using Torderel.PeldeRel.Interface.Business.Repository;
using Torderel.PeldeRel.Interface.Data.Status;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using PeldeRel.PlugIn.Dibu;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Interface.UI;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Registered with the framework as the IDibuDocumentManager service; it holds no state beyond
    /// the cached services, the cached scenario and ActiveQuickInfo.
    /// </summary>
    [Service(typeof(IDibuDocumentManager))]
    public class DibuDocumentManager : IDibuDocumentManager
    {
        #region Fields
        /// <summary>
        /// Service caches filled on first read by the matching properties below; each stays null
        /// until then.
        /// </summary>
        private ISaperionAccessController _saperionAccessController;
        private IPlugInManager _plugInManager;
        private IDMSStatusController _dmsStatusController;
        /// <summary>
        /// Built once on first access to DmsSzenario and never rebuilt, so scenario, mask and
        /// settings values stay as they were loaded for the life of this object.
        /// </summary>
        private DmsSzenario _dmsSzenario;
        private IDmsErrorHandler _dmsErrorHandler;
        private IDocumentManager _documentManager;
        private IExternApplicationService _externApplicationService;
        #endregion

        #region Properties
        #region Services
        /// <summary>
        /// Resolved from WorkItem on first read and reused; it is configured by AddNewDocument
        /// before each import.
        /// </summary>
        public IExternApplicationService ExternApplicationService
        {
            get
            {
                if (_externApplicationService == null)
                {
                    _externApplicationService = WorkItem.Services.Get<IExternApplicationService>();
                }
                return _externApplicationService;
            }
        }
        private IDmsErrorHandler ErrorHandler
        {
            get { return _dmsErrorHandler ?? (_dmsErrorHandler = WorkItem.Services.Get<IDmsErrorHandler>()); }
        }
        private IDocumentManager DocumentManager
        {
            get { return _documentManager ?? (_documentManager = WorkItem.Services.Get<IDocumentManager>()); }
        }

        /// <summary>
        /// Injected by the framework; every lazy service getter dereferences it, so using the
        /// manager before injection throws a NullReferenceException.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        private ISaperionAccessController SaperionAccessController
        {
            get
            {
                return _saperionAccessController ??
                       (_saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>());
            }
        }

        private IDMSStatusController DMSStatusController
        {
            get
            {
                return _dmsStatusController ?? (_dmsStatusController = WorkItem.Services.Get<IDMSStatusController>());
            }
        }

        private IPlugInManager PlugInManager
        {
            get { return _plugInManager ?? (_plugInManager = WorkItem.Services.Get<IPlugInManager>()); }
        }

        #endregion
        
        /// <summary>
        /// Asks by name for the same quick info loader plug-in that LoadPlugIn loads.
        /// </summary>
        public bool IsPlugInLoaded
        {
            get { return PlugInManager.IsPlugInLoaded("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader"); }
        }

        /// <summary>
        /// Building the scenario reads the install scenario, the INI mask names and the user
        /// settings at once, so the first access can throw the wrapped settings exception from
        /// DmsSzenario.
        /// </summary>
        public DmsSzenario DmsSzenario
        {
            get { return _dmsSzenario ?? (_dmsSzenario = new DmsSzenario(WorkItem)); }
        }

        /// <summary>
        /// Plain storage; no code in this class reads or writes it.
        /// </summary>
        public string ActiveQuickInfo { get; set; }
        #endregion

        #region Contructor
        public DibuDocumentManager()
        {
        }
        #endregion

        #region Implementation of IDibuDocumentManager

        #region Methods

        /// <summary>
        /// Activation runs after loading so that the newly loaded quick info plug-in is included in
        /// the activation pass.
        /// </summary>
        public void LoadPlugIn()
        {
            
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                PlugInManager.LoadPlugIn("Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader");
                PlugInManager.ActivatePlugIns();
            }
        }

        /// <summary>
        /// An empty or null guid returns an empty object without an Id and never touches the
        /// archive. Otherwise GetDDCName picks the table; a guid found in no table passes an empty
        /// table name. The free-text "Bemerkung" field is mapped to Stichworte. Any failure in the
        /// lookup or the field reads is wrapped with the original as inner exception, logged and
        /// rethrown.
        /// </summary>
        public DibuIndexData GetDibuAccountingDataFromDocument(string guid)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                var indexData = new DibuIndexData();

                if (string.IsNullOrEmpty(guid))
                {
                    return new DibuIndexData();
                }
                try
                {
                    var masks = SaperionAccessController.GetDibuIndexData(GetDDCName(guid), guid);

                    indexData.Id = guid;
                    // Convert.ToString turns a null field value into an empty string, so these
                    // properties are never null after a successful read.
                    indexData.TorderelInfo = Convert.ToString(masks["TorderelInfo"]);
                    indexData.Stichworte = Convert.ToString(masks["Bemerkung"]);
                    indexData.Notiz = Convert.ToString(masks["Notiz"]);
                }
                catch (Exception ex)
                {
                    var dibuEx = new Exception("Fehler beim Holen der Metadaten von einem Beleg", ex);
                    Tracer.Error("Torderel.PeldeRel.PlugIn.Dibu", dibuEx);
                    throw dibuEx;
                }
                return indexData;
            }
        }
        
        /// <summary>
        /// Checks I_ARCHIV, then I_BELEG, and I_KAMMER only when the scenario has Kammern
        /// installed; the first hit returns true. The nullable result is never null here. Reading
        /// DmsSzenario here can build the scenario on first use.
        /// </summary>
        public bool? ExistsDocument(string guid)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                if (SaperionAccessController.IsArchivContainDocument("I_ARCHIV", guid))
                {
                    return true;
                }
                if (SaperionAccessController.IsArchivContainDocument("I_BELEG", guid))
                {
                    return true;
                }
                if (DmsSzenario.IsKammernInstalled)
                {
                    if (SaperionAccessController.IsArchivContainDocument("I_KAMMER", guid))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// An empty guid yields an empty list. The two ref strings are required by the controller
        /// call, but their returned values are discarded; only the returned path list is used.
        /// </summary>
        public IList<string> GetDocumentFilePaths(string guid)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                if (string.IsNullOrEmpty(guid))
                {
                    return new List<string>();
                }

                var strFilename = string.Empty;
                var path = string.Empty;
                return SaperionAccessController.GetDocumentPath(guid, GetDDCName(guid), ref strFilename, ref path, true);
            }
        }
        

        /// <summary>
        /// Imports one document: resolves the target table, configures the external application
        /// service, builds the index field dictionary and then either updates an existing document
        /// with the same id or adds a new one. It throws when the ARP setting is malformed or the
        /// client number is unknown, and both checks happen before anything is written to the
        /// archive.
        /// </summary>
        public void AddNewDocument(DibuImportData importData, string clientNumber, string status)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, importData, clientNumber, status))
            {
                // Always one of the three table names: the helper falls back to I_BELEG when
                // nothing is configured and throws for any other value.
                var ddcName = GetImportDDCNameFromProgramIni();

                if (ddcName == null)
                {
                    return;
                }

                var automaticallyCheckIntoDefaultFolder = true;

                // Sets the application type, target table and application key on the shared
                // service before any archive write below, so the write runs with this
                // configuration.
                ExternApplicationService.SetApplcationType(true);
                ExternApplicationService.SetArchivTyp(ddcName);
                ExternApplicationService.SetApplicationKey("PeldeRel.Extern.Dibu30");

                // The ARP setting must have exactly four comma-separated parts, of which only the
                // first three are used. For example, the built-in default "1,1,1,0" gives area id
                // 1, folder id 1 and register id 1.
                var defaultArp = GetDefaultARPForProgramIni();
                var arpValues = defaultArp.Split(',');
                if (arpValues.Count() != 4)
                {
                    throw new Exception("Default ARP in der Program.ini nicht richtig konfiguriert.");
                }

                var indexData = importData.IndexData;
                var filePaths = importData.Files;
                IList<string> listOfFiles = new List<string>();
                foreach (DibuFileInfo dibuFileInfo in filePaths)
                {
                    listOfFiles.Add(dibuFileInfo.Path);
                }

                // The keys are archive index field names; adding a duplicate key to a Dictionary
                // throws, so each field may be added only once.
                var indexMask = new Dictionary<string, string>();

                indexMask.Add("UNIQUE_DOK_ID", indexData.Id);
                indexMask.Add("TORDEREL_INFO", indexData.TorderelInfo);

                indexMask.Add("MANDANT_NR", clientNumber);
                // An empty result means the client number is unknown and aborts the import.
                // Otherwise the result must supply MANDANT_ID and MANDANT_BEZ.
                var mandantValues = SaperionAccessController.GetNMandantValuesByMandantNr(clientNumber);
                if (mandantValues.Count == 0)
                {
                    throw new Exception(string.Format("Der Mandant '{0}' existiert nicht in DMS.", clientNumber));

                }
                indexMask.Add("MANDANT_ID", mandantValues["MANDANT_ID"]);
                indexMask.Add("MANDANT_BEZ", mandantValues["MANDANT_BEZ"]);

                // The status field is BELEG_STATUS for I_BELEG and DOKU_STATUS for the other two
                // tables.
                indexMask.Add(GetDokuStatusFieldName(ddcName), status);

                // For example, BelegArt "Rechnung" with an empty Beschreibung gives "Rechnung - "
                // followed by the fixed fallback text.
                var description = BuildDocumentDescription(indexData);
                var documentFound = false;
                switch (ddcName)
                {
                    // I_ARCHIV and I_KAMMER are treated as one pool: an id found in either counts
                    // as existing, so it is revised rather than added again in the other table.
                    case "I_ARCHIV":
                    case "I_KAMMER":
                        if (SaperionAccessController.IsArchivContainDocument("I_ARCHIV", indexData.Id)
                            || SaperionAccessController.IsArchivContainDocument("I_KAMMER", indexData.Id))
                        {
                            documentFound = true;
                        }
                        indexMask.Add("BETREFF", description);
                        indexMask.Add("ERLEDIGUNG_BEZ", SaperionAccessController.GetCurrentUserLangname());

                        indexMask.Add("ARP_BEREICH_ID", arpValues[0]);
                        indexMask.Add("ARP_ORDNER_ID", arpValues[1]);
                        indexMask.Add("ARP_REGISTER_ID", arpValues[2]);
                        indexMask.Add("ARP_BEREICH_BEZ",
                            SaperionAccessController.GetARPBereichNameById(arpValues[0]));
                        indexMask.Add("ARP_ORDNER_BEZ",
                            SaperionAccessController.GetARPOrdnerNameById(arpValues[1]));
                        indexMask.Add("ARP_REGISTER_BEZ",
                            SaperionAccessController.GetARPRegisterNameById(arpValues[2]));


                        indexMask.Add("ERSTELLER_BEZ",
                            SaperionAccessController.GetCurrentUserLangname());
                        indexMask.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());

                        // Only new documents get a creation date (today, in the current culture's
                        // short date format), so a revision sends no new creation date.
                        if (!documentFound)
                        {
                            indexMask.Add("ERSTELL_DATUM",
                                DateTime.Today.ToShortDateString());
                        }

                        break;

                    // Receipts are checked only against I_BELEG, and their description goes into
                    // the booking text rather than the subject field.
                    case "I_BELEG":
                        if (SaperionAccessController.IsArchivContainDocument("I_BELEG", indexData.Id))
                        {
                            documentFound = true;
                        }
                        indexMask.Add("NOTIZEN", indexData.Notiz);
                        indexMask.Add("BUCHUNGSTEXT", description);
                        break;
                }



                // An existing id is revised in place. The id is removed from the field dictionary
                // because it is passed to the update as its own argument.
                if (documentFound)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Document does not exist. creating Revision ({0})", indexData.Id));
                    indexMask.Remove("UNIQUE_DOK_ID");
                    SaperionAccessController.UpdateDiBuDocument(indexData.Id, listOfFiles as List<string>, indexMask, ddcName);

                }
                else
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Document does not exist. Adding Document ({0})", indexData.Id));
                    var indexMaskHeader = SaperionAccessController.GetDiBuIndexMask(ddcName);
                    // The last argument is true, so the new document is added together with the
                    // flag for the default folder check-in.
                    SaperionAccessController.AddNewDocument(ddcName, description, listOfFiles as List<string>, indexMask, null, automaticallyCheckIntoDefaultFolder);
                    
                }
            }
        }

        /// <summary>
        /// For each guid, documents that exist get the status string configured for their table:
        /// I_ARCHIV and I_KAMMER share DocumentStatusToSet, and I_BELEG uses BelegStatusToSet. A
        /// guid that is not found is reported through the error handler as DMS00109 and the loop
        /// carries on with the next one. Each guid can cost up to six existence queries, because
        /// ExistsDocument and GetDDCName each search the tables.
        /// </summary>
        public void ChangeDocumentStatus(IEnumerable<string> guids)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, guids))
            {
                foreach (var guid in guids)
                {
                    var documentExists = ExistsDocument(guid);
                    if (documentExists == true)
                    {
                        var ddcName = GetDDCName(guid);
                        var statusToSet = string.Empty;
                        // The comparisons ignore case and use the invariant culture, although
                        // GetDDCName only returns the exact upper-case names.
                        if (string.Compare(ddcName, "I_ARCHIV", true, CultureInfo.InvariantCulture) == 0)
                        {
                            statusToSet = DmsSzenario.DibuSettings.DocumentStatusToSet;
                        }
                        else if (string.Compare(ddcName, "I_BELEG", true, CultureInfo.InvariantCulture) == 0)
                        {
                            statusToSet = DmsSzenario.DibuSettings.BelegStatusToSet;
                        }
                        else if (string.Compare(ddcName, "I_KAMMER", true, CultureInfo.InvariantCulture) == 0)
                        {
                            statusToSet = DmsSzenario.DibuSettings.DocumentStatusToSet;
                        }
                        SaperionAccessController.SetDibuDocState(guid, statusToSet, ddcName);
                    }
                    else
                    {
                        ErrorHandler.HandleError("DMS00109", guid);
                    }
                }
            }
        }

        public IList<string> GetDokuStatus(string tableKey)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, tableKey))
            {
                return DMSStatusController.GetStatusFromReferenceTable(tableKey);
            }
        }

        /// <summary>
        /// Reads ImportStatus from the DiBu section. Any exception is logged and turned into an
        /// empty string, so callers see a read failure the same way as an unset value.
        /// </summary>
        public string ReadSettingsFromProgramIni()
        {
            using (var trace = Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                try
                {
                    var status = SaperionAccessController.ReadString("TORDEREL DiBu", "ImportStatus", string.Empty);
                    Tracer.SetMethodReturnValue(trace, status);
                    return status;

                }
                catch (Exception ex)
                {
                    Tracer.ErrorException("Torderel.PeldeRel.PlugIn.Dibu", ex);
                    return string.Empty;

                }
            }
        }

        /// <summary>
        /// Writes to the user INI, whereas the import helpers below write their defaults to the
        /// program INI. Failures are logged and swallowed.
        /// </summary>
        public void WriteSettingsToProgramIni(string value)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                try
                {
                    SaperionAccessController.WriteString("TORDEREL DiBu", "ImportStatus", value, SaperionWriteStringTarget.USER_INI);
                }
                catch (Exception ex)
                {
                    Tracer.ErrorException("Torderel.PeldeRel.PlugIn.Dibu", ex);
                }
            }
        }


        /// <summary>
        /// Opens the index dialog for one document, using the scenario's mask for documents
        /// (I_ARCHIV, I_KAMMER) or for receipts (I_BELEG). An id found in no table passes an empty
        /// table and an empty mask name. The dialog returning true maps to Ok, and any exception is
        /// logged and maps to Cancel.
        /// </summary>
        public DibuDialogResult ShowIndexDialog(string id)
        {

            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, id))
            {
                try
                {
                    IList<string> guids = new List<string>();
                    guids.Add(id);
                    var ddcName = GetDDCName(id);
                    string indexMaskName = string.Empty;

                    switch (GetDDCName(id))
                    {
                        case "I_ARCHIV":
                        case "I_KAMMER":
                            indexMaskName = DmsSzenario.IndexMaskForDokumente;
                            break;
                        case "I_BELEG":
                            indexMaskName = DmsSzenario.IndexMaskForBelege;
                            break;
                    }
                    return DocumentManager.ShowIndex(guids, ddcName, indexMaskName) ? DibuDialogResult.Ok : DibuDialogResult.Cancel;
                }
                catch (Exception ex)
                {
                    Tracer.ErrorException("Torderel.PeldeRel.PlugIn.Dibu", ex);
                    return DibuDialogResult.Cancel;
                }

            }
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds "BelegArt - Beschreibung", leaving out the prefix when BelegArt is empty and
        /// using a fixed fallback text when Beschreibung is empty.
        /// </summary>
        private string BuildDocumentDescription(DibuIndexData indexData)
        {
            var stringBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(indexData.BelegArt))
            {
                stringBuilder.Append(indexData.BelegArt);
                stringBuilder.Append(" - ");
            }
            stringBuilder.Append(!string.IsNullOrEmpty(indexData.Beschreibung)
                ? indexData.Beschreibung
                : "Beleg aus Unternehmen Online");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the first table that contains the guid, searching I_ARCHIV, I_BELEG and then
        /// I_KAMMER, or an empty string when the guid is empty or found nowhere. Unlike
        /// ExistsDocument, it searches I_KAMMER whatever the scenario.
        /// </summary>
        private string GetDDCName(string guid)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                if (string.IsNullOrEmpty(guid))
                {
                    return string.Empty;
                }

                var strArchivTyp = "I_ARCHIV";
                var documentFound = SaperionAccessController.IsArchivContainDocument(strArchivTyp, guid);
                if (documentFound)
                {
                    return strArchivTyp;
                }

                strArchivTyp = "I_BELEG";
                documentFound = SaperionAccessController.IsArchivContainDocument(strArchivTyp, guid);
                if (documentFound)
                {
                    return strArchivTyp;
                }

                strArchivTyp = "I_KAMMER";
                documentFound = SaperionAccessController.IsArchivContainDocument(strArchivTyp, guid);
                if (documentFound)
                {
                    return  strArchivTyp;
                }

                return string.Empty;
            }
        }

        private string GetDokuStatusFieldName(string ddcName)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, ddcName))
            {
                // An exact, case-sensitive match; a null name would throw here, but AddNewDocument
                // only passes validated names.
                if (ddcName.Equals("I_BELEG"))
                {
                    return "BELEG_STATUS";
                }
                return "DOKU_STATUS";
            }
        }

        /// <summary>
        /// Fallback chain: the DiBu ImportArchiv key, then the DVDDMA Application-DI key, then
        /// I_BELEG. A value found through the fallback is written back to the program INI, so later
        /// calls read it directly. The final check is case-sensitive, so a stored "i_beleg" throws.
        /// </summary>
        private string GetImportDDCNameFromProgramIni()
        {
            using (var trace = Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                var iniKeyArchiv = SaperionAccessController.ReadString("TORDEREL DiBu",
                    "ImportArchiv",
                    string.Empty);
                if (string.IsNullOrWhiteSpace(iniKeyArchiv))
                {
                    iniKeyArchiv = SaperionAccessController.ReadString("DVDDMA",
                        "Application-DI",
                        string.Empty);
                    if (string.IsNullOrWhiteSpace(iniKeyArchiv))
                    {
                        iniKeyArchiv = "I_BELEG";
                    }
                    SaperionAccessController.WriteString("TORDEREL DiBu", "ImportArchiv",
                        iniKeyArchiv, SaperionWriteStringTarget.PROGRAM_INI);
                }
                if (!iniKeyArchiv.Equals("I_ARCHIV") && !iniKeyArchiv.Equals("I_BELEG")
                    && !iniKeyArchiv.Equals("I_KAMMER"))
                {
                    throw new Exception("Archiv Tabelle aus der Program.ini existiert nicht.");
                }
                Tracer.SetMethodReturnValue(trace, iniKeyArchiv);
                return iniKeyArchiv;
            }
        }

        /// <summary>
        /// Same fallback and write-back pattern as the table lookup, ending at "1,1,1,0". It does
        /// not validate the result; AddNewDocument checks for four parts.
        /// </summary>
        private string GetDefaultARPForProgramIni()
        {
            using (var trace = Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                var iniKeyArp = SaperionAccessController.ReadString("TORDEREL DiBu", "DefaultARP",
                    string.Empty);
                if (string.IsNullOrWhiteSpace(iniKeyArp))
                {
                    iniKeyArp = SaperionAccessController.ReadString("DVDDMA", "DefaultARP-DI",
                        string.Empty);
                    if (string.IsNullOrWhiteSpace(iniKeyArp))
                    {
                        iniKeyArp = "1,1,1,0";
                    }

                    SaperionAccessController.WriteString("TORDEREL DiBu", "DefaultARP", iniKeyArp,
                        SaperionWriteStringTarget.PROGRAM_INI);
                }
                Tracer.SetMethodReturnValue(trace, iniKeyArp);
                return iniKeyArp;
            }
        }
        #endregion
        #endregion
    }
}
