/*
 * An issue group: documents of one plug-in that share their issue keys (and the values of their
 * incorrect data marked for the group key), cleansed together.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolFailureGroup
    {
        public DQToolFailureGroup(IEnumerable<string> issueKeys)
        {
            IssueKeys = new List<string>(issueKeys);
        }

        public IList<string> IssueKeys { get; }

        public IList<DQToolDocumentResult> Documents { get; } = new List<DQToolDocumentResult>();
    }
}
