/*
 * Builds choice lists for the area, folder and register fields, and suggests a label for one field
 * after another field changes, with every lookup going through the ARPSharedLayerAccess given to
 * the constructor. ProvideDmsData first trims the map of filled fields so that only the field that
 * just changed narrows the query. It then fills a two-column table from GetOrdnerDescriptions or
 * GetRegisterDescriptions, which use the narrowest lookup the remaining keys allow.
 * GetPreallocationData maps a changed field to an area or folder label. Each method runs inside a
 * DmsRecorder scope, and the methods that produce data hand their result to that scope before
 * returning.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Business
{
    public class ARPDataProvider
    {
        public ARPDataProvider(ARPSharedLayerAccess sharedLayerAccess)
        {
            SharedLayerAccess = sharedLayerAccess;
        }

        /// <summary>
        /// Set once by the constructor and never replaced; every lookup in this class goes through
        /// it.
        /// </summary>
        private ARPSharedLayerAccess SharedLayerAccess { get; set; }

        /// <summary>
        /// Returns a DataSet whose single table holds ID and label columns for property, one row
        /// per dictionary entry.
        /// </summary>
        public DataSet ProvideDmsData(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.PerformanceAnalysis,
                       ARPDataProviderModule.ProvideDmsData, property + " - " + changedProperty,
                       "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                var ds = new DataSet();
                // The table is always added, so the result is never empty of tables. If property
                // matches no case, the caller gets a table named Result with no columns and no
                // rows.
                ds.Tables.Add("Result");

                // Drops the two fields other than the one that changed, so only the changed field
                // filters the list. For example, with all three fields filled, changedProperty
                // ARP_ORDNER_ID and property ARP_REGISTER_ID, the area and register keys go and
                // the registers come from the folder. With changedProperty ARP_REGISTER_ID and
                // property ARP_ORDNER_ID, the folder list is left unfiltered. Any other
                // changedProperty leaves the map untouched.
                switch (changedProperty)
                {
                    case "ARP_BEREICH_ID":
                        // Remove acts on the caller's own dictionary, so the caller sees these
                        // keys gone after the call returns.
                        filledControls.Remove("ARP_ORDNER_ID");
                        filledControls.Remove("ARP_REGISTER_ID");
                        break;
                    case "ARP_ORDNER_ID":
                        filledControls.Remove("ARP_BEREICH_ID");
                        filledControls.Remove("ARP_REGISTER_ID");
                        break;
                    case "ARP_REGISTER_ID":
                        filledControls.Remove("ARP_ORDNER_ID");
                        filledControls.Remove("ARP_BEREICH_ID");
                        break;
                }

                switch (property)
                {
                    case "ARP_BEREICH_ID":
                        ds.Tables[0].Columns.Add("ARP_BEREICH_ID");
                        ds.Tables[0].Columns.Add("ARP_BEREICH_BEZ");

                        // The area list is always the full list; filled fields never narrow it.
                        foreach (var kvp in SharedLayerAccess.GetBereichDescriptions())
                        {
                            var row = ds.Tables[0].NewRow();
                            row["ARP_BEREICH_ID"] = kvp.Key;
                            row["ARP_BEREICH_BEZ"] = kvp.Value;
                            ds.Tables[0].Rows.Add(row);
                        }
                        break;
                    case "ARP_ORDNER_ID":
                        ds.Tables[0].Columns.Add("ARP_ORDNER_ID");
                        ds.Tables[0].Columns.Add("ARP_ORDNER_BEZ");

                        // Narrowed by area only if the area key survived the pruning above.
                        foreach (var kvp in GetOrdnerDescriptions(filledControls))
                        {
                            var row = ds.Tables[0].NewRow();
                            row["ARP_ORDNER_ID"] = kvp.Key;
                            row["ARP_ORDNER_BEZ"] = kvp.Value;
                            ds.Tables[0].Rows.Add(row);
                        }
                        break;
                    case "ARP_REGISTER_ID":
                        ds.Tables[0].Columns.Add("ARP_REGISTER_ID");
                        ds.Tables[0].Columns.Add("ARP_REGISTER_BEZ");

                        // Narrowed by folder, then by area, whichever key survived the pruning
                        // above, in that order.
                        foreach (var kvp in GetRegisterDescriptions(filledControls))
                        {
                            var row = ds.Tables[0].NewRow();
                            row["ARP_REGISTER_ID"] = kvp.Key;
                            row["ARP_REGISTER_BEZ"] = kvp.Value;
                            ds.Tables[0].Rows.Add(row);
                        }
                        break;
                }

                // Hands the finished DataSet to the recording scope before the scope is disposed
                // at the end of the using block.
                scope.SetScopeReturnValue(ds);
                return ds;
            }
        }

        public bool IsDmsProviderDataToLarge(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            using (DmsRecorder.RecordScope(Reasons.PerformanceAnalysis,
                       ARPDataProviderModule.IsDmsProviderDataToLarge, property + " - " + changedProperty,
                       "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Reports false for every input; the scope only records the call.
                return false;
            }
        }

        public DataSet OnBrowsingRequested(string property, IDictionary<string, string> filledControls)
        {
            using (DmsRecorder.RecordScope(Reasons.PerformanceAnalysis,
                       ARPDataProviderModule.OnBrowsingRequested, property ?? "",
                       "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // Returns null for every property, with a null property recorded as an empty
                // string.
                return null;
            }
        }

        /// <summary>
        /// Returns the label to preselect in property after changedProperty changed, or null when
        /// the pair matches no case or the needed key is absent.
        /// </summary>
        public string GetPreallocationData(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.PerformanceAnalysis,
                       ARPDataProviderModule.GetPreallocationData, property + "-" + changedProperty,
                       "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                string result = null;

                switch (property)
                {
                    case "ARP_BEREICH_ID":
                        switch (changedProperty)
                        {
                            // Two lookups in sequence: the folder ID is found from the register
                            // ID, then the area label is found from that folder ID, which is
                            // passed as text.
                            case "ARP_REGISTER_ID":
                                // get site area by register ID
                                var ordnerId = 0;
                                if (filledControls.ContainsKey("ARP_REGISTER_ID"))
                                    ordnerId = SharedLayerAccess.GetOrdnerIdByRegisterId(filledControls["ARP_REGISTER_ID"]);
                                result = SharedLayerAccess.GetBereichBezByOrdnerId(ordnerId.ToString());
                                break;
                            case "ARP_ORDNER_ID":
                                // get site area by folder ID
                                if (filledControls.ContainsKey("ARP_ORDNER_ID"))
                                    result = SharedLayerAccess.GetBereichBezByOrdnerId(filledControls["ARP_ORDNER_ID"]);
                                break;
                        }
                        break;
                    case "ARP_ORDNER_ID":
                        switch (changedProperty)
                        {
                            // The changed area can relate to several folders, so only one of them
                            // is suggested.
                            case "ARP_BEREICH_ID":
                                // get one folder by site area
                                IDictionary<int, string> folders = null;
                                if (filledControls.ContainsKey("ARP_BEREICH_ID"))
                                    folders = SharedLayerAccess.GetOrdnerDescriptionsRelatedByBereichId(filledControls["ARP_BEREICH_ID"]);
                                // Takes whichever folder label the dictionary yields first. The
                                // result stays null when there is no area key or no related
                                // folder.
                                result = folders?.Values.FirstOrDefault();
                                break;
                            case "ARP_REGISTER_ID":
                                // get folder by register ID
                                if (filledControls.ContainsKey("ARP_REGISTER_ID"))
                                    result = SharedLayerAccess.GetOrdnerBezByRegisterId(filledControls["ARP_REGISTER_ID"]);
                                break;
                        }
                        break;
                }
                // The recorded value may be null; it is passed as it is.
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Returns folders related to the filled area when an area key is present, otherwise every
        /// folder.
        /// </summary>
        private IDictionary<int, string> GetOrdnerDescriptions(IDictionary<string, string> filledControls)
        {
            using (var scope = DmsRecorder.RecordScope(
                Reasons.PerformanceAnalysis,
                ARPDataProviderModule.GetOrdnerDescriptions,
                "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IDictionary<int, string> ordnerDescriptions;
                if (filledControls.ContainsKey("ARP_BEREICH_ID"))
                {
                    ordnerDescriptions =
                        SharedLayerAccess.GetOrdnerDescriptionsRelatedByBereichId(
                            filledControls["ARP_BEREICH_ID"]);
                }
                else
                {
                    ordnerDescriptions = SharedLayerAccess.GetOrdnerDescriptions();
                }

                scope.SetScopeReturnValue(ordnerDescriptions);
                return ordnerDescriptions;
            }
        }

        /// <summary>
        /// Prefers the folder filter over the area filter when both keys are present, and falls
        /// back to all registers when neither is.
        /// </summary>
        private IDictionary<int, string> GetRegisterDescriptions(IDictionary<string, string> filledControls)
        {
            using (var scope = DmsRecorder.RecordScope(
                Reasons.PerformanceAnalysis,
                ARPDataProviderModule.GetRegisterDescriptions,
                "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IDictionary<int, string> registerDescriptions;
                if (filledControls.ContainsKey("ARP_ORDNER_ID"))
                {
                    registerDescriptions =
                        SharedLayerAccess.GetRegisterDescriptionsRelatedByOrdnerId(
                            filledControls["ARP_ORDNER_ID"]);
                }
                else if (filledControls.ContainsKey("ARP_BEREICH_ID"))
                {
                    registerDescriptions =
                        SharedLayerAccess.GetRegisterDescriptionsRelatedByBereichId(
                            filledControls["ARP_BEREICH_ID"]);
                }
                else
                {
                    registerDescriptions = SharedLayerAccess.GetRegisterDescriptions();
                }

                // Hands the chosen dictionary to the recording scope before it is returned to
                // ProvideDmsData.
                scope.SetScopeReturnValue(registerDescriptions);
                return registerDescriptions;
            }
        }
    }
}
