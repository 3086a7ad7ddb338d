/*
 * Connects the stamp new/edit view's save action to its work item: the container injects the work
 * item, and invoking the action asks it to save the current entry.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Stempelverwaltung
{
    [ActionContext("WorkItem")]
    public class StempelverwaltungNewEditActionContext : UIWorkItem
    {
        private readonly StempelverwaltungNewEditWorkItem workItem;

        public StempelverwaltungNewEditActionContext([ServiceDependency] StempelverwaltungNewEditWorkItem workItem)
        {
            this.workItem = workItem;
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.StempelverwaltungSaveEntryAction")]
        public void StempelNew()
        {
            // With no injected work item, the action does nothing instead of failing.
            if (this.workItem != null)
            {
                this.workItem.SaveEntry();
            }
        }
    }
}
