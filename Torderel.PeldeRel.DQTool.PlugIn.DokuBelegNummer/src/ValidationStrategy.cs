/*
 * Runs the two document-number checks against whichever archive, receipt and chamber tables exist,
 * and stores the reported documents in the host's issue holder service. Execute resets the status,
 * lists the present tables, fetches zero-number and duplicate-number documents through the data
 * access, and has the principles class build validation items for each list. It then adds each
 * document to the holder once and finally groups the issues. The status object, data access,
 * principles and holder service are each created or fetched on first use and reused by later
 * calls.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Business;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Data;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer
{
    public class ValidationStrategy
    {
        private WorkItem WorkItem { get; set; }

        #region Properties

        private DQToolPlugInStatus _plugInStatus;

        private DQToolPlugInStatus PlugInStatus
        {
            // Made once and reused; InitPlugInStatus resets ExecuteByPackage, PlugInId, HasErrors
            // and PlugInExceptions at the start of each Execute.
            get { return _plugInStatus ?? (_plugInStatus = new DQToolPlugInStatus()); }
        }

        private DokuBelegNummerDataAccess _dataAccess;

        private DokuBelegNummerDataAccess DokuBelegNummerDataAccess
        {
            get { return _dataAccess ?? (_dataAccess = new DokuBelegNummerDataAccess(WorkItem)); }
        }

        private DokuBelegNummerPrinciples _principles;

        private DokuBelegNummerPrinciples DokuBelegNummerPrinciples
        {
            // The principles object gets the same cached data-access instance that the checks use.
            get { return _principles ?? (_principles = new DokuBelegNummerPrinciples(DokuBelegNummerDataAccess)); }
        }

        private IDQToolIssueDocumentHolderService _documentHolderService;

        private IDQToolIssueDocumentHolderService DocumentHolderService
        {
            get
            {
                if (_documentHolderService == null)
                {
                    // Fetched from the WorkItem's services on first use and kept for every later
                    // call.
                    _documentHolderService = WorkItem.Services.Get<IDQToolIssueDocumentHolderService>();
                }
                return _documentHolderService;
            }

        } 

        #endregion Properties

        #region Constructor

        public ValidationStrategy(WorkItem workItem)
        {
            WorkItem = workItem;
        }

        #endregion Constructor

        #region public methods

        public void Initialize()
        {
            InitPlugInStatus();
        }

        /// <summary>
        /// Execute the data check logic
        /// </summary>
        public DQToolPlugInStatus Execute()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.Execute))
            {
                // The order matters: both checks need the table list, and CreateIssueGroups must
                // run after both SetProposedData calls so the groups cover every stored document.
                try
                {
                    //Initialized PlugInStatus
                    InitPlugInStatus();

                    //Check if tables exists
                    var tableNames = this.GetExistingTables();

                    //Get Issues DokuBelegNummer = 0
                    var issueDocumentsDokuBelegNumberIsZero = this.CheckDokuBelegNumberIsZero(tableNames);

                    //Get Issues DokuBelegNummer is duplicate
                    var issueDocumentsDuplicateDokuBelegNummer = this.CheckDuplicateDokuBelegNumber(tableNames);

                    // The zero-number list is stored first, so a document found by both checks
                    // keeps its zero-number entry.
                    this.SetProposedData(issueDocumentsDokuBelegNumberIsZero);
                    this.SetProposedData(issueDocumentsDuplicateDokuBelegNummer);

                    // A non-numeric Resource.PlugInId makes Int32.Parse throw a FormatException,
                    // and the general catch below wraps it.
                    DocumentHolderService.CreateIssueGroups(PlugInId: Int32.Parse(Resource.PlugInId));
                }
                catch (DQPlugInException ex)
                {
                    PlugInStatus.PlugInExceptions.Add(ex);
                    PlugInStatus.HasErrors = true;
                    // A plug-in exception is rethrown as is, so its stack is kept; all other
                    // exceptions are logged and wrapped with EXC00002. Either way the status is
                    // marked as failed before Execute exits by throwing.
                    throw;
                }
                catch (Exception ex)
                {
                    PlugInStatus.PlugInExceptions.Add(ex);
                    PlugInStatus.HasErrors = true;
                    DmsRecorder.RecordError(ValidationStrategyModule.Execute, ex);
                    throw new DQPlugInException(Resource.EXC00002, ex);
                }
            }
            // Reached only when nothing escaped the try block, so a failed run's status can be
            // read only through GetStatus.
            return PlugInStatus;
        }

        public DQToolPlugInStatus GetStatus()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.GetStatus))
            {
                return PlugInStatus;
            }
        }

        #endregion public methods

        private void InitPlugInStatus()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.InitPlugInStatus))
            {
                PlugInStatus.ExecuteByPackage = false;
                // Set to a literal here; the issue holder is keyed by the parsed resource id.
                PlugInStatus.PlugInId = 4;
                PlugInStatus.HasErrors = false;
                PlugInStatus.PlugInExceptions.Clear();
            }
        }

        /// <summary>
        /// Searches in the database according to the tables I_ARCHIV, I_BELEG and I_KAMMER
        /// </summary>
        private IList<string> GetExistingTables()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.GetExistingTables))
            {
                var dbService = WorkItem.Services.Get<IDQToolSystemManager>();
                var tableNames = new List<string>();
                // Tables are checked in a fixed order, and missing ones are left out, so the list
                // may be empty and is still passed to both checks.
                if (dbService.ExistsTable("I_ARCHIV"))
                    tableNames.Add("I_ARCHIV");
                if (dbService.ExistsTable("I_BELEG"))
                    tableNames.Add("I_BELEG");
                if (dbService.ExistsTable("I_KAMMER"))
                    tableNames.Add("I_KAMMER");

                return tableNames;
            }
        }

        /// <summary>
        /// Check if DokuBelegNummer equals 0
        /// </summary>
        private IList<DQToolDocumentResult> CheckDokuBelegNumberIsZero(IList<string> tableNames)
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.CheckDokuBelegNumberIsNull))
            {
                // The list starts empty so that a plug-in exception from the data access leaves
                // this check with no issues instead of failing Execute; any other exception still
                // reaches Execute.
                IList<DQToolDocumentResult> documentList = new List<DQToolDocumentResult>();

                try
                {
                    documentList = DokuBelegNummerDataAccess.ExecuteDokuBelegNumberIsZero(tableNames);
                }
                catch (DQPlugInException ex)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.CheckDokuBelegNumberIsNull, ex.Message);
                }

                return documentList;
            }
        }

        /// <summary>
        /// Check if DokuBelegNummer is duplicate
        /// </summary>
        private IList<DQToolDocumentResult> CheckDuplicateDokuBelegNumber(IList<string> tableNames)
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.CheckDuplicateDokuBelegNumber))
            {
                // As with the zero check, a plug-in exception yields an empty list, and only its
                // message is recorded.
                IList<DQToolDocumentResult> documentList = new List<DQToolDocumentResult>();

                try
                {
                    documentList = DokuBelegNummerDataAccess.ExecuteDuplicateDokuBelegNummer(tableNames);
                }
                catch (DQPlugInException ex)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.CheckDuplicateDokuBelegNumber, ex.Message);
                }
                return documentList;
            }
        }

        /// <summary>
        /// Set proposed data
        /// </summary>
        private void SetProposedData(IList<DQToolDocumentResult> issueDocuments)
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.SetProposedData))
            {
                try
                {
                    // Validation items are built for the whole list before any document is stored
                    // in the holder.
                    DokuBelegNummerPrinciples.CreateValidationItems(issueDocuments);

                    //Save issue documents in DQToolIssueDocumentHolderService
                    foreach (var issueDocument in issueDocuments)
                    {
                        // The key combines XXSysId and table name. For example, a document with
                        // XXSysId 17 in I_BELEG that both checks report is added by the first call
                        // and skipped by the second, and a repeat inside one list is also skipped.
                        if (!DocumentHolderService.ExistsDocument(PlugInId: Int32.Parse(Resource.PlugInId), strDocKey: DocumentHolderService.CreateDocumentKey(XXSysId: issueDocument.XXSysId.ToString(), TableName: issueDocument.DDCName)))
                        {
                            DocumentHolderService.AddIssueDocument(PlugInId: Int32.Parse(Resource.PlugInId), IssueDocument: issueDocument);
                        }
                    }
                }
                catch (DQPlugInException ex)
                {
                    DmsRecorder.RecordError(ValidationStrategyModule.SetProposedData, ex.Message);
                }
            }
        }
    }
}
