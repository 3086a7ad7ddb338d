/*
 * The quick-info service of the workplace plug-in: the start filters of the quick infos, under the
 * key of the quick info, which the quick-info work item starts its search with.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Interface.Business.Search.WorkflowElements
{
    public interface IDmsQuickinfoService
    {
        /// <summary>The start filters; the same dictionary on every call.</summary>
        IDictionary<string, string> QuickInfoStartFilter();
    }
}
