/*
 * Stand-in for the host framework's description of where help was asked for (Torderel.Framework
 * .PresentationModel.Help.HelpObjectInfo): the work item of the view.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.Help
{
    public class HelpObjectInfo
    {
        public HelpObjectInfo(WorkItem workItem)
        {
            WorkItem = workItem;
        }

        public WorkItem WorkItem { get; }
    }
}
