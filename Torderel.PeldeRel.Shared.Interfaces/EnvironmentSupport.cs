/*
 * The work item of the host the program's plug-ins run in, kept for the code that has no work item
 * handed in; the document tray's plug-in sets it when the host connects it.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class EnvironmentSupport
    {
        public static WorkItem WorkItem { get; set; }
    }
}
