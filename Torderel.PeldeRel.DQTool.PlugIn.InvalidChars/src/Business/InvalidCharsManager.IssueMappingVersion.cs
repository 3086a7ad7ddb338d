/*
 * Holds the plug-in's table-to-column rules and the post-processing of collected results. Three
 * lookups map I_ARCHIV, I_BELEG and I_KAMMER to column names and throw DQPlugInException for any
 * other name; ValidationStrategy calls them before each query. After querying, CleanUpInvalidChars
 * turns each stored incorrect value into a proposed value. HandleIssueGroups then registers every
 * group in InvalidCharsIssues.Issues with the mapping service resolved from the WorkItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using d = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes;

namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.Business
{
    public class InvalidCharsManager
    {
        #region [ private Members ]
        private IDQToolMapping _mapping;
        private IDQToolMapping Mapping => _mapping ?? (_mapping = WorkItem.Services.Get<IDQToolMapping>());
        #endregion [ private Members ]

        public WorkItem WorkItem { get; set; }

        internal void CleanUpInvalidChars(IList<DQToolDocumentResult> documentsWithInvalidChars)
        {
            using (d.RecordScope(InvalidCharsManagerModule.CleanUpInvalidChars))
            {
                foreach (var invalidcharsdocument in documentsWithInvalidChars)
                {
                    // A document without a Validation gets a new item that is never stored back on
                    // the document.
                    DQToolValidationItem val = invalidcharsdocument.Validation ?? new DQToolValidationItem();
                    foreach (var key in val.IncorrectData.Keys.ToList())
                    {
                        var value = val.IncorrectData[key].Value;
                        string[] newValueArr = new string(value.Where(c => !char.IsControl(c)).ToArray()).Split(null);
                        var newValue = string.Join(" ", newValueArr);
                        // The incorrect value is cleared, and the cleaned text goes to
                        // ProposedData under the same column key.
                        val.IncorrectData[key].Value = null;
                        val.ProposedData[key].Value = newValue;
                    }
                }
            }
        }

        internal void HandleIssueGroups()
        {
            using (d.RecordScope(InvalidCharsManagerModule.HandleIssueGroups))
            {
                foreach (var invalidCharsGroup in InvalidCharsIssues.Issues)
                {
                    // Each group gets its own new one-element property list; the property itself
                    // is the same for every group.
                    IList<DQToolIssueProperty> properties = new List<DQToolIssueProperty>
                    {
                        new DQToolIssueProperty("{siebterWert}", "Ja")
                    };
                    this.Mapping.AddIssueGroup(invalidCharsGroup, properties);
                }
            }
        }
        /// <summary>
        /// Betreff column for each table. With the Bemerkung and WiBez lookups, one table name
        /// yields up to three columns to check.
        /// </summary>
        public string GetBetreffColumnNameByTable(string tablename)
        {
            using (d.RecordScope(InvalidCharsManagerModule.GetBetreffColumnNameByTable))
            {
                switch (tablename)
                {
                    case "I_ARCHIV":
                        return "BETREFF";
                    case "I_BELEG":
                        return "BEZ";
                    case "I_KAMMER":
                        return "BEZEICHNUNG";
                    default:
                        throw new DQPlugInException($"incorrect tableName: {tablename}");
                }
            }

        }
        public string GetBemerkungColumnNameByTable(string tablename)
        {
            using (d.RecordScope(InvalidCharsManagerModule.GetBemerkungColumnNameByTable))
            {
                switch (tablename)
                {
                    case "I_ARCHIV":
                        return "BEMERKUNG";
                    case "I_BELEG":
                        return "BEMERKUNG";
                    case "I_KAMMER":
                        return "BEMERKUNG";
                    default:
                        throw new DQPlugInException($"incorrect tableName: {tablename}");
                }
            }
        }
        /// <summary>
        /// Null for I_BELEG means the table has no such column; ValidationStrategy skips the query
        /// when IsNullOrWhiteSpace is true.
        /// </summary>
        public string GetWiBezColumnNameByTable(string tablename)
        {
            using (d.RecordScope(InvalidCharsManagerModule.GetWiBezColumnNameByTable))
            {
                switch (tablename)
                {
                    case "I_ARCHIV":
                        return "WI_BEZ";
                    case "I_BELEG":
                        return null;
                    case "I_KAMMER":
                        return "WI_BEZ";
                    default:
                        throw new DQPlugInException($"incorrect tableName: {tablename}");
                }
            }
        }

        public InvalidCharsManager(WorkItem workItem)
        {
            WorkItem = workItem;
        }
    }
}
