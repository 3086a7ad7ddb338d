/*
 * Routes the status-delete view's save and close actions to the injected delete work item; the
 * context holds no state of its own beyond that work item.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    #region BelegstatusDeleteActionContext

    [ActionContext("WorkItem")]
    public sealed class BelegstatusDeleteActionContext
    {
        private readonly BelegstatusDeleteWorkItem workItem;

        public BelegstatusDeleteActionContext([ServiceDependency] BelegstatusDeleteWorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Each action is matched by its full name, and both targets call straight into the work
        /// item received in the constructor.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusDeleteEntrySaveAction")]
        public void SaveBelegstatusEntry()
        {
            this.workItem.SaveEntry();
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusDeleteEntryCloseAction")]
        public void CloseBelegstatus()
        {
            this.workItem.Close();
        }
    }

    #endregion BelegstatusDeleteActionContext
}
