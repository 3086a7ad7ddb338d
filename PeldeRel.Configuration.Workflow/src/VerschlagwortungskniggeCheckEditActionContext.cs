/*
 * Connects the save and close actions of the check-edit view to
 * VerschlagwortungskniggeCheckEditWorkItem. That work item creates this context in OnInitialized
 * and publishes it to the action manager when activated. Each handler forwards to the work item's
 * SaveChanges or CloseForm.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;
using PeldeRel.Configuration.Interface;

namespace PeldeRel.Configuration.Workflow
{
    [ActionContext("WorkItem")]
    public sealed class VerschlagwortungskniggeCheckEditActionContext
    {
        private readonly VerschlagwortungskniggeCheckEditWorkItem workItem;

        public VerschlagwortungskniggeCheckEditActionContext([ServiceDependency] VerschlagwortungskniggeCheckEditWorkItem workItem)
        {
            this.workItem = workItem;
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditSaveAction")]
        public void SaveChanges()
        {
            // A null work item turns the action into a no-op, without any message.
            if (workItem != null)
            {
                workItem.SaveChanges();
            }
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditCloseAction")]
        public void CloseForm()
        {
            if (workItem != null)
            {
                workItem.CloseForm();
            }
        }
    }
}
