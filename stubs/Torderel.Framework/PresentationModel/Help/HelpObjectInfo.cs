/*
 * Stand-in for the object that asks the host's help for a link (Torderel.Framework.PresentationModel
 * .Help.HelpObjectInfo): the work item of the view.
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
