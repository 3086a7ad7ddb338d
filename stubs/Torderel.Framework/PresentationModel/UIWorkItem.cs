/*
 * Stand-in for the host framework's work item with a user interface (Torderel.Framework
 * .PresentationModel.UIWorkItem): a work item whose views are shown in workspaces. One that
 * supports an asynchronous run continues its start on a pool thread (OnRunStartedAsync) once
 * OnRunStarted has returned.
 */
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
    }
}
