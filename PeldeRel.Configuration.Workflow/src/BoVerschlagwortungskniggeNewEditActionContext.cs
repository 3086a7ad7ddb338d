/*
 * Binds the save and close actions of the new/edit view to
 * BoVerschlagwortungskniggeNewEditWorkItem. The framework supplies the work item through the
 * constructor, and each method marked as an action target passes the call on to it.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;
using PeldeRel.Configuration.Interface;

namespace PeldeRel.Configuration.Workflow
{
    [ActionContext("WorkItem")]
    public sealed class BoVerschlagwortungskniggeNewEditActionContext
    {
        private readonly BoVerschlagwortungskniggeNewEditWorkItem workItem;

        public BoVerschlagwortungskniggeNewEditActionContext([ServiceDependency] BoVerschlagwortungskniggeNewEditWorkItem workItem)
        {
            this.workItem = workItem;
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction")]
        public void SaveChanges()
        {
            // When the work item is null, the action does nothing instead of throwing, so a save
            // or close action may have no visible effect.
            if (workItem != null)
            {
                workItem.SaveChanges();
            }
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditCloseAction")]
        public void CloseForm()
        {
            if (workItem != null)
            {
                workItem.CloseForm();
            }
        }
    }
}
