/*
 * A work item of the app components' microparts (dialogs): it hands itself out as the host work
 * item it is.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts
{
    public interface IDmsMicropartWorkItem
    {
        WorkItem AsWorkItem();
    }
}
