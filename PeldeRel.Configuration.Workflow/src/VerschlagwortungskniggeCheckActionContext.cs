/*
 * Connects the list view's edit-row and delete actions to VerschlagwortungskniggeCheckWorkItem,
 * which the framework supplies through the constructor. Each action-target method only forwards
 * the call, so the work item holds all the logic and this class keeps no state beyond that one
 * reference.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;
using PeldeRel.Configuration.Workflow.Allgemein.Verschlagwortungsknigge;

namespace PeldeRel.Configuration.Workflow
{
    [ActionContext("WorkItem")]
    public sealed class VerschlagwortungskniggeCheckActionContext
    {
        private readonly VerschlagwortungskniggeCheckWorkItem workItem;

        public VerschlagwortungskniggeCheckActionContext([ServiceDependency] VerschlagwortungskniggeCheckWorkItem workItem)
        {
            this.workItem = workItem;
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditRowAction")]
        public void EditBeschreibung()
        {
            // With no work item, the edit and delete actions are ignored without any message.
            if (workItem != null)
            {
                workItem.VerschlagwortungskniggeCheckEdit();
            }
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckDeleteAction")]
        public void DeleteBeschreibung()
        {
            if (workItem != null)
            {
                workItem.VerschlagwortungskniggeDelete();
            }
        }
    }
}
