/*
 * Stand-in for the host framework's work item manager (Torderel.Framework.WorkItemModel
 * .IWorkItemManager): it hands out the work item that serves an interface, as a child of the given
 * work item.
 */
using System;

namespace Torderel.Framework.WorkItemModel
{
    public interface IWorkItemManager
    {
        /// <summary>
        /// The child of parent that serves T: the one there already, else a new one of the class
        /// registered for T (or of T itself when it is a work item class); default when none.
        /// </summary>
        T GetWorkItem<T>(WorkItem parent);

        object GetWorkItem(WorkItem parent, Type type);

        /// <summary>The same for the work item registered under the key.</summary>
        WorkItem GetWorkItem(WorkItem parent, string key);
    }
}
