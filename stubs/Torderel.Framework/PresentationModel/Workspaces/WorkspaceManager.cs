/*
 * Stand-in implementation of the host's workspace manager (see IWorkspaceManager): the workspace
 * type is the one registered under the key in the type catalog, else the framework's type of that
 * full name (for an interface, the framework's class that implements it).
 */
using System;
using System.Linq;
using Torderel.Framework.Collections;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    [Service(typeof(IWorkspaceManager))]
    public sealed class WorkspaceManager : IWorkspaceManager
    {
        private readonly ITypeCatalog typeCatalog;

        public WorkspaceManager([ServiceDependency] ITypeCatalog typeCatalog)
        {
            this.typeCatalog = typeCatalog;
        }

        public IWorkspace AddNewWorkspace(string id, string typeKey, WorkItem workItem)
        {
            Type type = typeCatalog.GetRegisteredType(typeKey) ?? typeof(WorkspaceManager).Assembly.GetType(typeKey);
            if (type != null && type.IsInterface)
                type = typeof(WorkspaceManager).Assembly.GetTypes().FirstOrDefault(candidate => candidate.IsClass && !candidate.IsAbstract && type.IsAssignableFrom(candidate));
            if (type == null || !typeof(IWorkspace).IsAssignableFrom(type))
                throw new InvalidOperationException("No workspace is registered under " + typeKey + ".");
            var workspace = (IWorkspace)Activator.CreateInstance(type);
            if (workspace is SdiShellWorkspace dialog)
                dialog.WorkItem = workItem;
            workItem.Workspaces.Add(workspace, id ?? Guid.NewGuid().ToString());
            return workspace;
        }

        public void RemoveWorkspace(IWorkspace workspace, WorkItem workItem)
        {
            if (workspace != null)
                workItem.Workspaces.Remove(workspace);
        }
    }
}
