/*
 * Routes the save and cancel commands for the office access settings to the owning work item,
 * which does all the work.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;



namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
    [ActionContext("WorkItem")]
    public sealed class OfficeIntegrationAccessActionContext
    {
        /// <summary>
        /// Injected by the framework; both commands only forward calls to it.
        /// </summary>
        private readonly OfficeIntegrationAccessWorkItem workItem;

        public OfficeIntegrationAccessActionContext([ServiceDependency] OfficeIntegrationAccessWorkItem workItem)
        {
            this.workItem = workItem;
        }

        #region Befehle


        /// <summary>
        /// Befehle zum Speichern und Schließen im Ablaufkontext
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationSaveAccess")]
        public void Save()
        {
            this.workItem.SaveAccess();
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationCancelAccess")]
        public void Close()
        {
            // Cancelling maps straight to CancelAccess, with no separate close step here.
            this.workItem.CancelAccess();
        }


        #endregion


    }
}
