/*
 * Stand-in for the host framework's work item with a user interface (Torderel.Framework
 * .PresentationModel.UIWorkItem): a work item whose views are shown in workspaces.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class UIWorkItem : WorkItem
    {
    }
}
