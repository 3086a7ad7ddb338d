/*
 * Binds the save and close actions of the status-deletion dialog to its work item. The framework
 * injects the work item as a service dependency, and each ActionTarget method forwards its action
 * id to one call on it.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    /// <summary>
    /// ActionContext
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class DokumentstatusDeleteActionContext
    {
        #region Felder

        /// <summary>
        /// Workitem
        /// </summary>
        private readonly DokumentstatusDeleteWorkItem workItem;
        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="workItem">Aufrufendes WorkItem</param>
        public DokumentstatusDeleteActionContext([ServiceDependency]DokumentstatusDeleteWorkItem workItem)
        {
            // Kept for the whole lifetime of the context; both action targets call into this one
            // instance.
            this.workItem = workItem;
        } // Konstruktor
        #endregion

        #region Methoden

        /// <summary>
        /// Bearbeitet - Speichert
        /// </summary>
        [ActionTarget(@"PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntrySaveAction")]
        public void SaveNewDokumentstatusEntry()
        {
            // Has no logic of its own; saving is entirely done by the work item's SaveEntry.
            workItem.SaveEntry();
        } // SaveNewDokumentstatusEntry

        /// <summary>
        /// Schließt das Bearbeiten-Fenster
        /// </summary>
        [ActionTarget(@"PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntryCloseAction")]
        public void CloseDokumentstatus()
        {
            // Only forwards to the work item's Close.
            workItem.Close();
        } // CloseDokumentstatus
        #endregion
    } // ActionContext
}
