/*
 * Supplies the valid status values that fill the manual cleanup drop-down. ProvideDmsData builds a
 * DataSet holding one table named "Result", whose single column is named after the requested
 * property, and adds one row per value read through DataAccess. Document states come from one of
 * two lookups, chosen by whether table I_KAMMER exists. That check goes to a system manager
 * service, which is resolved lazily from the WorkItem given to the constructor. Every public and
 * private read runs inside a recorder scope that also logs the value it returns.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Status.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Status.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;
using System.Data;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Business
{
    public class StatusDataProvider
    {
        /// <summary>
        /// Property for DataAccess
        /// </summary>
        private DataAccess DataAccess { get; set; }

        /// <summary>
        /// Property to store the WorkItem for Spare
        /// </summary>
        private WorkItem WorkItem { get; set; }

        private IDQToolSystemManager _systemManager;

        /// <summary>
        /// This property provides an access to the IDQToolSystemManager class
        /// </summary>
        private IDQToolSystemManager SystemManager
        {
            get
            {
                // Resolved from the WorkItem services on first access and cached in
                // _systemManager, so later reads skip the lookup; the constructor must have set
                // WorkItem before this runs.
                return _systemManager
                       ??= WorkItem.Services.Get<IDQToolSystemManager>();
            }
        }
        public StatusDataProvider(WorkItem workItem, DataAccess dataAccess)
        {
            DataAccess = dataAccess;
            WorkItem = workItem;
        }

        /// <summary>
        /// This method provides a dataset with all values for correct data
        /// </summary>
        /// <param name="property">Name from property for which was requested new data</param>
        /// <param name="changedProperty">Name from property which was changed</param>
        /// <param name="filledControls">List from filed controls with their value</param>
        /// <returns>The correct value for the property</returns>
        public DataSet ProvideDmsData(string property, string changedProperty, IDictionary<string, string> filledControls)
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
    OpCodes.StatusDataProviderModule.ProvideDmsData, property + "-" + changedProperty, this);

            // The table name is always "Result" whatever the property, so readers can rely on
            // Tables[0] being the only table.
            DataSet ds = new DataSet();
            ds.Tables.Add("Result");

            // The column name equals the property key that StatusPrinciples puts into
            // VisibleColumnsInManualCleansingDropDown, which lets the drop-down find its column;
            // any other property returns the Result table with no columns and no rows.
            switch (property)
            {
                case "DOKU_STATUS":
                    ds.Tables[0].Columns.Add("DOKU_STATUS");
                    IList<string> states = ReadAllDocStates();
                    // Rows follow list order and keep duplicates, e.g. states {"A", "B"} give two
                    // rows with DOKU_STATUS "A" then "B".
                    foreach (string state in states)
                    {
                        DataRow dr = ds.Tables[0].NewRow();
                        dr["DOKU_STATUS"] = state;
                        ds.Tables[0].Rows.Add(dr);
                    }
                    break;
                case "BELEG_STATUS":
                    ds.Tables[0].Columns.Add("BELEG_STATUS");
                    IList<string> bstates = ReadAllBelegStates();
                    foreach (string state in bstates)
                    {
                        DataRow dr = ds.Tables[0].NewRow();
                        dr["BELEG_STATUS"] = state;
                        ds.Tables[0].Rows.Add(dr);
                    }
                    break;
            }

            recorderScope.SetScopeReturnValue(ds);
            return ds;
        }

        /// <summary>
        /// This method reads all possible state value for N_BELEG_STATUS
        /// </summary>
        /// <returns>A list with all possible values</returns>
        private IList<string> ReadAllBelegStates()
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
StatusDataProviderModule.ReadAllBelegStates, this);

            // Whatever this list holds becomes one drop-down row each in ProvideDmsData; an empty
            // list yields a column with no rows.
            IList<string> states = DataAccess.GetAllStatesFromNBelegStatus();
            recorderScope.SetScopeReturnValue(states);
            return states;
        }

        /// <summary>
        /// This method reads all possible state value for N_BO_DOKU_STATUS or N_DOKU_STATUS
        /// </summary>
        /// <returns>A list with all possible values</returns>
        private IList<string> ReadAllDocStates()
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
StatusDataProviderModule.ReadAllDocStates, this);

            IList<string> states;
            // When I_KAMMER exists, GetAllStatesFromNBoDokuStatus is used; otherwise
            // GetAllStatesFromNDokuStatus, so one property name serves both schemas.
            if (SystemManager.ExistsTable("I_KAMMER"))
            {
                states = DataAccess.GetAllStatesFromNBoDokuStatus();
            }
            else
            {
                states = DataAccess.GetAllStatesFromNDokuStatus();
            }
            recorderScope.SetScopeReturnValue(states);
            return states;
        }
    }
}
