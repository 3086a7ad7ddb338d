/*
 * Stand-in for the workplace host's prerequisites entry (Torderel.Arbeitsplatz.Core.PlugIns
 * .IPrerequisitesEntryPoint): the host builds the plug-in's class that implements it in the root
 * work item (which fills WorkItem) and checks the prerequisites it returns.
 */
using System.Collections.Generic;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Arbeitsplatz.Core.PlugIns
{
    public interface IPrerequisitesEntryPoint
    {
        WorkItem WorkItem { get; set; }

        IList<Prerequisite> GetPrerequisites();
    }
}
