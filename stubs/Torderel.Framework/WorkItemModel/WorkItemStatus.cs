/*
 * Stand-in for the host framework's life-cycle state of a work item (Torderel.Framework
 * .WorkItemModel.WorkItemStatus).
 */
namespace Torderel.Framework.WorkItemModel
{
    public enum WorkItemStatus
    {
        Inactive,
        Active,
        Terminating,
        Terminated
    }
}
