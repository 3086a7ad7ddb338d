/*
 * Forwards the status list actions for documents and receipts to DokumentstatusWorkItem. These
 * actions are new entry, rename, delete and refresh. Four status handlers decide whether rename
 * and delete can be executed. Each handler reads the currently selected row for its list from the
 * work item's State, under a separate key per list. The delete rules keep reserved status names,
 * and depending on the work item's Szenario value, one more name from being removed.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Workflow.Allgemein
{
    /// <summary>
    /// ActionContext for state
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class DokumentstatusActionContext
    {
        #region Fields
        /// <summary>
        /// Injected owning work item. It supplies the forwarded operations, the selected rows in
        /// State and the Szenario value used by the delete rule.
        /// </summary>
        private readonly DokumentstatusWorkItem workItem;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Initializes a new instance of the <see cref="DokumentstatusActionContext"/> class.
        /// </summary>
        public DokumentstatusActionContext([ServiceDependency] DokumentstatusWorkItem workItem)
        {
            this.workItem = workItem;
        }
        #endregion

        #region Actions
        /// <summary>
        /// Haut das Ansicht für einen neuen Dokumentstatus auf.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryAction")]
        public void NewDokumentstatusEntry()
        {
            // Each action target only forwards to the work item method of the same purpose and
            // does no checks of its own. The status handlers below decide when rename and delete
            // are offered.
            workItem.NewDokumentstatusEntry();
        }

        /// <summary>
        /// Haut das Ansicht für einen neuen Belegstatus auf.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusNewEntryAction")]
        public void NewBelegstatusEntry()
        {
            workItem.NewBelegstatusEntry();
        }

        /// <summary>
        /// Rename Dokumentstatus
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusRenameAction")]
        public void RenameDokumentstatus()
        {
            workItem.RenameDokumentstatusEntry();
        }

        /// <summary>
        /// Rename Belegstatus
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusRenameAction")]
        public void RenameBelegstatus()
        {
            workItem.RenameBelegstatusEntry();
        }

        /// <summary>
        /// Delete Dokumentstatus
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusDeleteAction")]
        public void DeleteEntry()
        {
            workItem.DeleteDokumentstatusEntry();
        }

        /// <summary>
        /// Delete Belegstatus
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusDeleteAction")]
        public void DeleteBelegstatus()
        {
            workItem.DeleteBelegstatusEntry();
        }

        /// <summary>
        /// Aktualiserung Liste
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.RefreshDokumente")]
        public void RefreshDokumente()
        {
            // Refreshes the document status list. RefreshBelege below does the same for the
            // receipt status list.
            workItem.RefreshDokumentstatusList();
        }

        /// <summary>
        /// Aktualiserung Liste
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.RefreshBelege")]
        public void RefreshBelege()
        {
            workItem.RefreshBelegStatusList();
        }
        #endregion

        #region VisualStateManager (Status)
        /// <summary>
        /// Rename Dokumentstatus.
        /// </summary>
        [ActionStatus("PeldeRel.Configuration.Presentation.DokumentstatusRenameAction")]
        public void RenameDokumentstatus(CommandStatusQueryResult status)
        {
            // Null when nothing is selected or the stored row is not an IStatus. The action is
            // then disabled.
            var selectedState = workItem.State["PeldeRel.Configuration.DokumentstatusSelectedRow"] as IStatus;

            // Rename is allowed only when StatusStandard is not "TORDEREL" and the row is not
            // flagged as non-editable. The new-entry work items store "0" or "1", so entries
            // created there stay renamable unless they are flagged.
            if ((selectedState != null) && (selectedState.StatusStandard != "TORDEREL") && (!selectedState.StatusNichteditierbar))
                status.Executable = true;
            else
                status.Executable = false;
        }

        /// <summary>
        /// Delete Dokumentstatus.
        /// </summary>
        [ActionStatus("PeldeRel.Configuration.Presentation.DokumentstatusDeleteAction")]
        public void DeleteDokumentstatus(CommandStatusQueryResult status)
        {
            var selectedState = workItem.State["PeldeRel.Configuration.DokumentstatusSelectedRow"] as IStatus;
            
            // Exact, case-sensitive checks. Selecting "offen", "erledigt", "löschen" or "zu
            // Postausgang" always disables delete.
            if ((selectedState != null) && (selectedState.StatusBez != "offen") && (selectedState.StatusBez != "erledigt") && (selectedState.StatusBez != "löschen") && (selectedState.StatusBez != "zu Postausgang"))
            {
                // "zu buchen" depends on the work item's Szenario. With 5 or 7 it cannot be
                // deleted, while with any other value, for example 3, delete is enabled.
                if (selectedState.StatusBez == "zu buchen")
                {
                    if ((workItem.Szenario == 5) || (workItem.Szenario == 7))
                        status.Executable = false;
                    else
                        status.Executable = true;
                }
                else
                    status.Executable = true;
            }
            else
                status.Executable = false;
        }

        /// <summary>
        /// Rename Belegstatus.
        /// </summary>
        [ActionStatus("PeldeRel.Configuration.Presentation.BelegstatusRenameAction")]
        public void RenameBelegstatus(CommandStatusQueryResult status)
        {
            // Same rename rule as for documents, but it reads the receipt list's own selection
            // key.
            var selectedState = workItem.State["PeldeRel.Configuration.BelegstatusSelectedRow"] as IStatus;

            if ((selectedState != null) && (selectedState.StatusStandard != "TORDEREL") && (!selectedState.StatusNichteditierbar))
                status.Executable = true;
            else
                status.Executable = false;
        }

        /// <summary>
        /// Delete Belegstatus.
        /// </summary>
        [ActionStatus("PeldeRel.Configuration.Presentation.BelegstatusDeleteAction")]
        public void DeleteBelegstatus(CommandStatusQueryResult status)
        {
            var selectedState = workItem.State["PeldeRel.Configuration.BelegstatusSelectedRow"] as IStatus;

            // For receipts, "zu buchen", "erledigt" and "löschen" can never be deleted, whatever
            // the Szenario. These are exactly the names BelegstatusNewEntryWorkItem marks as
            // standard.
            if ((selectedState != null) && (selectedState.StatusBez != "zu buchen") && (selectedState.StatusBez != "erledigt") && (selectedState.StatusBez != "löschen"))
                status.Executable = true;
            else
                status.Executable = false;
        }
        #endregion
    }
}
