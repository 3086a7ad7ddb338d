/*
 * The work item of the user's pending tasks (see IPendingChangesWorkItem), which the DAP entry
 * activates when the workplace closes. What the workplace keeps pending for the user is the
 * documents the user still holds checked out in the archive tables (I_ARCHIV, I_BELEG, I_KAMMER):
 * they are listed in a message (table, number and subject of each). Without an archive session
 * nothing is checked out, and nothing is shown.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks
{
    [WorkItem(typeof(IPendingChangesWorkItem))]
    public class PendingChangesWorkItem : WorkItem, IPendingChangesWorkItem
    {
        public const string CheckedOutDocumentsMessage = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks.CheckedOutDocuments";

        private static readonly string[] Tables = { "I_ARCHIV", "I_BELEG", "I_KAMMER" };

        /// <summary>The documents found checked out at the last activation.</summary>
        public IList<string> CheckedOutDocuments { get; } = new List<string>();

        public void ActivateEntryPoint()
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks", this))
            {
                CheckedOutDocuments.Clear();
                var archive = DmsServiceProvider.GetService<ISaperionApplication>();
                string user = archive.UserName;
                if (string.IsNullOrEmpty(user))
                    return;
                foreach (string table in Tables)
                {
                    using (ICursor cursor = archive.SelectQuery(table))
                    {
                        for (bool found = cursor.First(); found; found = cursor.Next())
                        {
                            using (IDocument document = cursor.Document)
                            {
                                if (string.Equals(document.CheckedBy(), user, StringComparison.OrdinalIgnoreCase))
                                    CheckedOutDocuments.Add(table + " " + document.GetProperty(table == "I_BELEG" ? "BELEG_NR" : "DOKU_NR") + ": " +
                                                            document.GetProperty(table == "I_BELEG" ? "BUCHUNGSTEXT" : "BETREFF"));
                            }
                        }
                    }
                }
                Tracer.Information("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks", "Ausgecheckte Dokumente von {0}: {1}", user, CheckedOutDocuments.Count);
                if (CheckedOutDocuments.Count > 0)
                    Services.Get<IMessageManager>(true).Show(CheckedOutDocumentsMessage, string.Join(Environment.NewLine, CheckedOutDocuments));
            }
        }
    }
}
