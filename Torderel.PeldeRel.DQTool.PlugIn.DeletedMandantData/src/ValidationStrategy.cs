/*
 * Holds the plugin's state and routes host calls to a manager and a data provider, both built from
 * the host's work item. Initialize stores the work item, then fills a status object with those of
 * I_ARCHIV, I_KAMMER and I_BELEG that exist, together with package mode, package size and the
 * plugin id. The status, system manager, manager, data provider and grid field list are each
 * created on first use and then reused. As a result the manager, created with that status, and
 * GetPlugInStatus both work on the same object. Execute and GetPlugInStatus run inside recorder
 * scopes tagged with the op codes declared for this module.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business;
using Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData
{
    public class ValidationStrategy
    {
        private DQToolPlugInStatus _plugInStatus;
        private IDQToolSystemManager _systemManager;
        private IList<DQToolCustomField> _customFields;
        private DeletedMandantDataProvider _dataProvider;
        private DeletedMandantManager _manager;

        #region properties
        /// <summary>
        /// Built once, so the host gets the same list on every call and any change made to it
        /// persists.
        /// </summary>
        public IList<DQToolCustomField> CustomGridFields => _customFields ?? (_customFields = CreateCustomGridFields());
        /// <summary>
        /// Reads WorkItem on first use; touched before Initialize, it would pass null to the
        /// provider.
        /// </summary>
        private DeletedMandantDataProvider DataProvider => _dataProvider ??
                                         (_dataProvider = new DeletedMandantDataProvider(WorkItem));
        private WorkItem WorkItem { get; set; }
        /// <summary>
        /// A single shared instance, so setup done in InitPlugInStatus is what both the manager and
        /// the host later see.
        /// </summary>
        private DQToolPlugInStatus Status => _plugInStatus ?? (_plugInStatus = new DQToolPlugInStatus());

        /// <summary>
        /// Resolved from the work item's services; WorkItem must already be set or this throws a
        /// NullReferenceException.
        /// </summary>
        private IDQToolSystemManager SystemManager => _systemManager ??
                                                      (_systemManager =
                                                          WorkItem.Services.Get<IDQToolSystemManager>());

        /// <summary>
        /// The manager receives Status at creation, so the archive setup and package settings from
        /// Initialize are visible during Execute.
        /// </summary>
        private DeletedMandantManager Manager => _manager ?? (_manager = new DeletedMandantManager(WorkItem, Status));
        #endregion

        #region public methods
        /// <summary>
        /// Calls methods in order to initialize instance.
        /// </summary>
        /// <param name="workItem"></param>
        public void Initialize(WorkItem workItem)
        {
            // Assigned before InitPlugInStatus because the table checks resolve the system manager
            // through WorkItem.
            WorkItem = workItem;
            InitPlugInStatus();

        }

        /// <summary>
        /// Starts the execution.
        /// </summary>
        /// <returns></returns>
        public DQToolPlugInStatus Execute()
        {
            // Disposing the scope at the end of the using block closes the recording even when
            // Manager.Execute throws.
            using (DmsRecorder.RecordScope(Reasons.Business,
                ValidationStrategyModule.Execute, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                return Manager.Execute();
            }
        }
        #endregion



        #region private methods
        private void InitPlugInStatus()
        {
            // Only tables present in the database are added. Because Status is reused, each
            // further Initialize call appends the same entries again.
            if (SystemManager.ExistsTable("I_ARCHIV"))
            {
                Status.ArchiveSetup.Add(new DQToolArchivSetup("I_ARCHIV"));

            }
            if (SystemManager.ExistsTable("I_KAMMER"))
            {
                Status.ArchiveSetup.Add(new DQToolArchivSetup("I_KAMMER"));
            }

            if (SystemManager.ExistsTable("I_BELEG"))
            {
                Status.ArchiveSetup.Add(new DQToolArchivSetup("I_BELEG"));
            }

            // Asks the host to run the check package by package with a package size of 250000.
            Status.ExecuteByPackage = true;
            Status.PackageSize = 250000;
            // Kept equal to PlugInId in the entry point.
            Status.PlugInId = 11;

        }

        public DQToolPlugInStatus GetPlugInStatus()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Business,
                ValidationStrategyModule.GetStatus, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Records the status as the scope's return value before handing it back.
                scope.SetScopeReturnValue(Status);
                return Status;
            }
        }
        /// <summary>
        /// Pairs a grid caption with a column name. Where documents and folders store a value under
        /// different columns, the caption appears twice, once per archive type: for example
        /// "Dokumentnummer" maps to DOKU_NR for documents and to BELEG_NR for folders.
        /// </summary>
        private IList<DQToolCustomField> CreateCustomGridFields()
        {
            IList<DQToolCustomField> fields = new List<DQToolCustomField>();
            //Dokument
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Dokumentnummer", "DOKU_NR", DQToolArchiveType.Document, typeof(int)));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Dokumentnummer", "BELEG_NR", DQToolArchiveType.Folder, typeof(int)));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("MandantId", "MANDANT_ID", false));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Mandantennummer", "MANDANT_NR"));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Mandantenbezeichnung", "MANDANT_BEZ"));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Betreff", "BETREFF", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Betreff", "BUCHUNGSTEXT", DQToolArchiveType.Folder));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("VJ", "VJ", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("VJ", "JAHR", DQToolArchiveType.Folder));

            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Bereich", "ARP_BEREICH_BEZ", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("VM", "VM", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("VM", "MONAT", DQToolArchiveType.Folder));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Ordner", "ARP_ORDNER_BEZ", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Register", "ARP_REGISTER_BEZ", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Erlediger", "ERLEDIGUNG_BEZ", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Status", "DOKU_STATUS", DQToolArchiveType.Document));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Status", "BELEG_STATUS", DQToolArchiveType.Folder));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Erstelldatum", "ERSTELL_DATUM", DQToolArchiveType.Document, typeof(DateTime)));
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Änderungsdatum", "USER_MODIFYDATE", typeof(DateTime)));
            // TYPE is the only field bound to the image archive type.
            fields.Add(DQToolCustomField.CreateNewDQToolCustomField("Archiv", "TYPE", DQToolArchiveType.Image));
            return fields;
        }
        #endregion

        /// <summary>
        /// Reading this property creates the data provider, so WorkItem must already be set.
        /// </summary>
        internal Func<string, string, IDictionary<string, string>, DataSet> DmsDataProvider => DataProvider.ProvideDmsData;

        public bool IsDmsProviderDataToLarge(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            // Returns false for every input.
            return false;
        }

        public void ProposedDataProvider(DQToolDocumentResult result, IDictionary<string, string> chosenValues)
        {
            // Passes the chosen filter values to the data provider, which fills the proposals into
            // the given result.
            DataProvider.ProvideProposedData(result, chosenValues);
        }
    }
}
