/*
 * Stand-in for the host framework's work item with a user interface (Torderel.Framework
 * .PresentationModel.UIWorkItem): a work item whose views are shown in workspaces. When it is
 * initialized it creates its workspaces (InitializeWorkspaces) and its smart parts
 * (InitializeSmartParts); when it terminates, the Release methods and TerminateWorkItems remove
 * them and end its child work items; when it has terminated, its smart parts leave their
 * workspaces. One that supports an asynchronous run continues its start on a pool thread
 * (OnRunStartedAsync) once OnRunStarted has returned.
 */
using System.Linq;
using System.Threading.Tasks;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class UIWorkItem : WorkItem
    {
        public bool SupportsAsyncRun { get; protected set; }

        /// <summary>The asynchronous part of the last run, when the work item supports one.</summary>
        public Task AsyncRun { get; private set; }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            if (SupportsAsyncRun)
                AsyncRun = Task.Run(() =>
                {
                    try
                    {
                        OnRunStartedAsync();
                    }
                    catch (System.Exception exception)
                    {
                        Tracer.Error(GetType().FullName, exception);
                        throw;
                    }
                });
        }

        protected virtual void OnRunStartedAsync()
        {
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            InitializeWorkspaces();
            InitializeSmartParts();
        }

        /// <summary>A terminated work item's smart parts leave their workspaces.</summary>
        protected override void OnTerminated()
        {
            ReleaseSmartParts();
            base.OnTerminated();
        }

        protected virtual void InitializeWorkspaces()
        {
        }

        protected virtual void InitializeSmartParts()
        {
        }

        /// <summary>Closes and removes the smart parts of the work item.</summary>
        protected virtual void ReleaseSmartParts()
        {
            foreach (object smartPart in SmartParts.ToList())
            {
                foreach (var workspace in Workspaces)
                    workspace.Close(smartPart);
                SmartParts.Remove(smartPart);
                (smartPart as System.IDisposable)?.Dispose();
            }
        }

        /// <summary>Removes the workspaces of the work item.</summary>
        protected virtual void ReleaseWorkspaces()
        {
            foreach (var workspace in Workspaces.ToList())
                Workspaces.Remove(workspace);
        }

        /// <summary>Terminates the child work items.</summary>
        protected virtual void TerminateWorkItems()
        {
            foreach (WorkItem child in WorkItems.ToList())
                child.Terminate();
        }
    }
}
