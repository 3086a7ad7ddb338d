/*
 * The validation of an issue document: its kind, the error text, the incorrect data by column
 * name, the data proposed for the columns, and the callback that fills the proposed data from the
 * values chosen in the manual cleansing.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolValidationItem
    {
        public DQToolValidationType ValidationType { get; set; }

        public string ErrorText { get; set; }

        public IDictionary<string, DQToolPropertyItem> IncorrectData { get; } = new Dictionary<string, DQToolPropertyItem>();

        public IDictionary<string, string> ProposedData { get; } = new Dictionary<string, string>();

        public Action<DQToolDocumentResult, IDictionary<string, string>> ProposedDataProvider { get; set; }

        public static DQToolValidationItem CreateNewDQToolValidationItem(string errorText, DQToolValidationType validationType)
        {
            return new DQToolValidationItem { ErrorText = errorText, ValidationType = validationType };
        }
    }
}
