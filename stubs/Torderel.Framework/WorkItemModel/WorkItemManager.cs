/*
 * Stand-in implementation of the host's work item manager (see IWorkItemManager).
 */
using System;
using System.Linq;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;

namespace Torderel.Framework.WorkItemModel
{
    [Service(typeof(IWorkItemManager))]
    public sealed class WorkItemManager : IWorkItemManager
    {
        private readonly ITypeCatalog typeCatalog;

        [InjectionConstructor]
        public WorkItemManager([ServiceDependency] ITypeCatalog typeCatalog)
        {
            this.typeCatalog = typeCatalog;
        }

        public T GetWorkItem<T>(WorkItem parent)
        {
            return (T)GetWorkItem(parent, typeof(T));
        }

        public object GetWorkItem(WorkItem parent, Type type)
        {
            object existing = parent.WorkItems.FirstOrDefault(type.IsInstanceOfType);
            if (existing != null)
                return existing;
            Type workItemType = typeCatalog.GetRegisteredType(type) ??
                                (typeof(WorkItem).IsAssignableFrom(type) && !type.IsAbstract ? type : null);
            return workItemType == null ? null : parent.WorkItems.AddNew(workItemType);
        }

        public WorkItem GetWorkItem(WorkItem parent, string key)
        {
            Type type = typeCatalog.GetRegisteredType(key);
            return type == null ? null : (WorkItem)GetWorkItem(parent, type);
        }
    }
}
