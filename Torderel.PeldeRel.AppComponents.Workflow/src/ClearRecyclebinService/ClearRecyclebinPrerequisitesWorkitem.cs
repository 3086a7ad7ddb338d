/*
 * Checks the prerequisites for a run over all documents. QueryDocumentList first makes sure the
 * request reports documents, then shows their count in a confirmation message and returns true
 * only when the user answers Yes. On Yes it clears UseOnlySelected, so consumers of the request
 * data, such as the MultiIndexRequestData overload of MoveDocumentsToRecyclebin, read every
 * document instead of a selection.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.WorkItemModel;
using System;
using Torderel.Framework.Messages;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;


namespace Torderel.PeldeRel.AppComponents.Workflow.ClearRecyclebinService
{
    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.ClearRecyclebinPrerequisitesWorkitem")]
    public sealed class ClearRecyclebinPrerequisitesWorkitem : DmsBaseMicropartWorkItem, IDmsPrerequisitesBaseWorkItem
    {
        /// <summary>
        /// Null request data throws ArgumentNullException; a count of 0 shows DMS89502 and returns
        /// false without asking.
        /// </summary>
        public bool QueryDocumentList(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            bool retval = ExistsDocuments(requestData);

            if (retval)
            {
                retval = SelectDocumentList(requestData);
            }
             
            return retval;
        }

        private bool ExistsDocuments(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            bool retVal = true;
            // Only exactly 0 stops here; a negative count passes and then reaches the else branch
            // of SelectDocumentList, which shows the same message.
            if (requestData.AllDocumentsCount == 0)
            {
                MessageManager.Show<MessageResult>("DMS89502");
                retVal = false;
            }

            return retVal;
        }

        private bool SelectDocumentList(MultiIndexRequestData requestData)
        {
            bool retval = false;
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            if (requestData.AllDocumentsCount > 0)
            {
                string countString = Convert.ToString(requestData.AllDocumentsCount);
                // The count is passed as the message argument, for example 42 as '42'; any answer
                // other than Yes leaves the request data unchanged and returns false.
                MessageResult res = MessageManager.Show<MessageResult>("DMS89501", countString);
                if (res == MessageResult.Yes)
                {
                    requestData.UseOnlySelected = false;
                    retval = true;
                }
            }
            else
            {
                MessageManager.Show<MessageResult>("DMS89502");
            }

            return retval;
        }
    }
}
