/*
 * Runs the invalid-characters check and owns the status object reported to the host. Initialize
 * registers each of the three tables that exists as an archive setup. For each existing table,
 * Execute asks InvalidCharsManager for column names and has InvalidCharsDataAccess collect
 * matching rows into one shared list. The manager then cleans that list and registers issue
 * groups. The data access, the manager, the system manager and the status are created lazily from
 * the same WorkItem and reused across calls.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.Data;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.Business;
using System;




namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars
{
    public class ValidationStrategy
    {
        #region [ Proerties ]

        private DQToolPlugInStatus _plugInstatus;
        private WorkItem WorkItem { get; set; }
        /// <summary>
        /// Created once and returned by both Execute and GetStatus, so every caller gets the same
        /// instance.
        /// </summary>
        private DQToolPlugInStatus PlugInStatus => _plugInstatus ?? (_plugInstatus = new DQToolPlugInStatus());

        private InvalidCharsDataAccess _dataAccess;
        private IDQToolSystemManager _systemManager;

        private InvalidCharsDataAccess DataAccess
        {
            get
            {
                if (_dataAccess == null)
                {
                    _dataAccess = new InvalidCharsDataAccess(WorkItem);
                }
                return _dataAccess;
            }
        }

        private InvalidCharsManager _invalidCharsManager;
        private InvalidCharsManager InvalidCharsManager
        {
            get
            {
                if (_invalidCharsManager == null)
                {
                    _invalidCharsManager = new InvalidCharsManager(WorkItem);
                }
                return _invalidCharsManager;
            }
        }
        /// <summary>
        /// Resolved from the WorkItem's services on first use; a null WorkItem throws here.
        /// </summary>
        private IDQToolSystemManager SystemManager => _systemManager ?? (_systemManager = WorkItem.Services.Get<IDQToolSystemManager>());

        #endregion [ Proerties ]

       


        public ValidationStrategy(WorkItem workItem)
        {
            WorkItem = workItem;           
        }

        public void Initialize()
        {
            InitPlugInStatus();
        }
      
        public DQToolPlugInStatus Execute()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.Execute))
            {
                // Only existing tables are returned, and only the three known names, so the column
                // lookups below never hit their throwing default case.
                var existingTables = GetExistingTables();
                // One list goes to every query. A document matched in several columns therefore
                // ends up as a single result carrying each column's value.
                IList<DQToolDocumentResult> documentsWithInvalidChars = new List<DQToolDocumentResult>();

                foreach (var table in existingTables)
                {
                    var columnName = InvalidCharsManager.GetBetreffColumnNameByTable(table);
                    DataAccess.AddInvalidCharsResults(table, columnName, ref documentsWithInvalidChars);


                    var bemerkungColumnName = InvalidCharsManager.GetBemerkungColumnNameByTable(table);
                    DataAccess.AddInvalidCharsResults(table, bemerkungColumnName, ref documentsWithInvalidChars);

                    var wiBezColumnName = InvalidCharsManager.GetWiBezColumnNameByTable(table);
                    // GetWiBezColumnNameByTable returns null for I_BELEG. That table is checked in
                    // two columns; I_ARCHIV and I_KAMMER are checked in three.
                    if (!string.IsNullOrWhiteSpace(wiBezColumnName))
                        DataAccess.AddInvalidCharsResults(table, wiBezColumnName, ref documentsWithInvalidChars);

                }

                // Cleaning has to wait until all queries are done, because it walks every
                // collected column value of every document.
                InvalidCharsManager.CleanUpInvalidChars(documentsWithInvalidChars);
                InvalidCharsManager.HandleIssueGroups();

                return PlugInStatus;
            }            
        }
                
        public DQToolPlugInStatus GetStatus()
        {
            using (var recorderScope = DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.GetStatus))
            {
                recorderScope.SetScopeReturnValue(PlugInStatus);
                return PlugInStatus;
            }            
        }
        #region [ private Methods]

        /// <summary>
        /// Tables are checked in the order I_ARCHIV, I_BELEG, I_KAMMER, which also sets the order
        /// of the queries and of the documents in the result list.
        /// </summary>
        private IList<string> GetExistingTables()
        {
            using (var recorderScope = DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.GetExistingTables))
            {
                IList<string> retVal = new List<string>();
                if (SystemManager.ExistsTable("I_ARCHIV"))
                    retVal.Add("I_ARCHIV");
                if (SystemManager.ExistsTable("I_BELEG"))
                    retVal.Add("I_BELEG");
                if (SystemManager.ExistsTable("I_KAMMER"))
                    retVal.Add("I_KAMMER");
                recorderScope.SetScopeReturnValue(retVal);
                return retVal;
            }            
        }

        /// <summary>
        /// Here I_KAMMER is registered before I_BELEG. Each call appends the setups again, because
        /// ArchiveSetup.Add is called without any check.
        /// </summary>
        private void InitPlugInStatus()
        {
            using (DmsRecorder.RecordScope(OpCodes.ValidationStrategyModule.InitPlugInStatus))
            {
                if (SystemManager.ExistsTable("I_ARCHIV"))
                {
                    PlugInStatus.ArchiveSetup.Add(new DQToolArchivSetup("I_ARCHIV"));
                }
                if (SystemManager.ExistsTable("I_KAMMER"))
                {
                    PlugInStatus.ArchiveSetup.Add(new DQToolArchivSetup("I_KAMMER"));
                }
                if (SystemManager.ExistsTable("I_BELEG"))
                {
                    PlugInStatus.ArchiveSetup.Add(new DQToolArchivSetup("I_BELEG"));
                }
                PlugInStatus.ExecuteByPackage = false;
                // Uses the same resource as the entry point, so a non-numeric PlugInId makes
                // Initialize throw.
                PlugInStatus.PlugInId = Int32.Parse(Resources.PlugInId);
            }
        }

        #endregion [ private Methods]

    }
}
