/*
 * Forwards the folder dialog's save and close actions to the injected work item. The names in the
 * ActionTarget attributes tie each action to its method. The class holds no other state than that
 * reference.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow
{
    /// <summary>
    /// Klasse, die als Brücke zwischen der GUI und AblagestrukturNewEditOrdnerWorkItem dient
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class AblagestrukturNewEditOrdnerActionContext
    {
        /// <summary>
        /// Beherbergt AblagestrukturNewEditOrdnerWorkItem-Objekt
        /// </summary>
        private readonly AblagestrukturNewEditOrdnerWorkItem workItem;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="workItem">Das zu beherbergende AblagestrukturNewEditOrdnerWorkItem-Objekt</param>
        public AblagestrukturNewEditOrdnerActionContext([ServiceDependency] AblagestrukturNewEditOrdnerWorkItem workItem)
        {
            // Supplied through ServiceDependency when the context is built and, being readonly,
            // never replaced.
            this.workItem = workItem;
        }

        /// <summary>
        /// Änderungen speichern
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerSaveChangesAction")]
        public void SaveChanges()
        {
            // If no work item was injected, the method does nothing.
            if (workItem != null)
                workItem.SaveChanges();
        }

        /// <summary>
        /// Oberfläche schließen
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerCloseAction")]
        public void CloseForm()
        {
            // Same guard as SaveChanges: without a work item, closing does nothing.
            if (workItem != null) 
                workItem.CloseForm();
        }
    }
}
