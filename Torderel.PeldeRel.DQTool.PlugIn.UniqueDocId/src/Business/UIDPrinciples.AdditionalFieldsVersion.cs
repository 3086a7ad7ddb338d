/*
 * Turns each pair of a found document and an issue key into a new DQToolDocumentResult, filled
 * with the fields the issue list shows.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Business
{
    public class UIDPrinciples
    {
        /// <summary>
        /// The result holds one item per input pair, in input order, and repeated pairs are not
        /// merged.
        /// </summary>
        public IList<DQToolDocumentResult> CreateValidationItems(List<KeyValuePair<DQToolDocumentResult, string>> issueElements)
        {
            using (DmsRecorder.RecordScope(Reasons.Job, PrinciplesModule.CreateValidationItems, $""))
            {
                // The sys id and data source are added as read-only string fields, and the issue
                // key is stored under DQT_IssueKey. Null dates become an empty string, and set
                // dates are formatted with the invariant culture, so the text does not depend on
                // the machine's locale.
                return issueElements.Select(element => new DQToolDocumentResult()
                        .AddAdditionalField("DQT_IssueKey", element.Value)
                        .AddAdditionalField("XXSysID", element.Key.XXSysId.ToString(), SearchableFieldType.StringField, PlugInSearchableAccessType.ReadOnly)
                        .AddAdditionalField("DQT_DataSource", element.Key.DataSource, SearchableFieldType.StringField, PlugInSearchableAccessType.ReadOnly)
                        .SetAdditionalFieldContent("DDCName", element.Key.DDCName)
                        .SetAdditionalFieldContent("DateiName", element.Key.DateiName)
                        .SetAdditionalFieldContent("Content", element.Key.Content)
                        .SetAdditionalFieldContent("DDCDatum", element.Key.DDCDatum.HasValue ? element.Key.DDCDatum.Value.ToString(CultureInfo.InvariantCulture) : "")
                        .SetAdditionalFieldContent("FileDatum", element.Key.FileDatum.HasValue ? element.Key.FileDatum.Value.ToString(CultureInfo.InvariantCulture) : "")
                        .SetAdditionalFieldContent("SkanDatum", element.Key.SkanDatum.HasValue ? element.Key.SkanDatum.Value.ToString(CultureInfo.InvariantCulture) : "")
                        .SetAdditionalFieldContent("STagesNummer", element.Key.STagesNummer.ToString())
                )
                .ToList();
            }
        }
    }
}
