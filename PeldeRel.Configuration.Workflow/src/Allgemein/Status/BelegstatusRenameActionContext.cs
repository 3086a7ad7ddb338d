/*
 * Routes two framework actions, identified by their ActionTarget keys, to the rename work item
 * injected through the constructor: the save action calls its SaveEntry and the close action calls
 * its Close.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
    #region #Attributes

    [ActionContext("WorkItem")]
    public sealed class BelegstatusRenameActionContext
    {
        #region #Members

        private readonly BelegstatusRenameWorkItem workItem;

        #endregion

        #region #Constructors

        public BelegstatusRenameActionContext([ServiceDependency] BelegstatusRenameWorkItem workItem)
        {
            // Kept for the life of the context, because both actions delegate to this one work
            // item and hold no state of their own.
            this.workItem = workItem;
        }
        #endregion

        #region #Actions

        /* Saving entry for new belegstatus */
        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusRenameEntrySaveAction")]
        public void SaveNewBelegstatusEntry()
        {
            this.workItem.SaveEntry();
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusRenameEntryCloseAction")]
        public void CloseBelegstatus()
        {
            this.workItem.Close();
        }

        #endregion
    }
    #endregion
}
