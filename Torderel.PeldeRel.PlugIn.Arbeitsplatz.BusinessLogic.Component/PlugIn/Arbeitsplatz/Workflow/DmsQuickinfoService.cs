/*
 * The quick-info service of the workplace plug-in (see IDmsQuickinfoService).
 */
using System.Collections.Generic;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Interface.Business.Search.WorkflowElements;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow
{
    [Service(typeof(IDmsQuickinfoService))]
    public sealed class DmsQuickinfoService : IDmsQuickinfoService
    {
        /// <summary>
        /// The dictionary starts empty and nothing here fills it. The same instance is handed out
        /// each time, so entries one caller adds are seen by every later caller.
        /// </summary>
        private readonly IDictionary<string, string> startFilters = new Dictionary<string, string>();

        public IDictionary<string, string> QuickInfoStartFilter()
        {
            return startFilters;
        }
    }
}
