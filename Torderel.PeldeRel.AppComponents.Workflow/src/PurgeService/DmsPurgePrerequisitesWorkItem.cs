/*
 * Before a purge, checks whether there is anything to delete and whether the user agrees to delete
 * only the marked documents. QueryDocumentList first checks that the request counts any documents
 * at all. If both counts are zero it shows a message and stops. Otherwise it asks about the
 * selection and stores the answer in UseOnlySelected on the shared request object, which the purge
 * service reads afterwards.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using System;

namespace Torderel.PeldeRel.AppComponents.Workflow.PurgeService
{
    using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
    using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Framework.Windows.Workflow.ShellServices;
    using Torderel.Framework.Messages;


    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.PurgePrerequisitesWorkitem")]
    public sealed class DmsPurgePrerequisitesWorkItem : DmsBaseMicropartWorkItem, IDmsPrerequisitesBaseWorkItem
    {
        /// <summary>
        /// Returns true only when documents exist and the user answered Yes or No to the selection
        /// question. The selection dialog is never shown when the existence check fails.
        /// </summary>
        public bool QueryDocumentList(MultiIndexRequestData requestData)
        {
            bool result;
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            result = ExistsDocuments(requestData);
            if (result)
            {
                result = SelectDocumentList(requestData);
            }

            return result;
        }


        private bool ExistsDocuments(MultiIndexRequestData requestData)
        {
            bool result;

            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }
            // Both counts must be zero to stop here: e.g. AllDocumentsCount 5 with
            // SelectedDocumentsCount 0 passes and is then handled by the selection step.
            if (requestData.AllDocumentsCount == 0
            && requestData.SelectedDocumentsCount == 0)
            {
                MessageManager.Show<MessageResult>("DMS89102");
                result = false;
            }
            else
            {
                result = true; ;
            }
            return result;
        }


        private bool SelectDocumentList(MultiIndexRequestData requestData)
        {
            bool result = false;

            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }
            if (requestData.SelectedDocumentsCount > 0)
            {
                MessageResult messageResult;
                // Exactly one selected document gets its own message key, and two or more use the
                // other; both receive the count.
                if (requestData.SelectedDocumentsCount == 1)
                {
                    messageResult = MessageManager.Show<MessageResult>("DMS89105",
                        requestData.SelectedDocumentsCount);
                }
                else
                {
                    messageResult = MessageManager.Show<MessageResult>("DMS89101",
                        requestData.SelectedDocumentsCount);
                }
                // Yes and No return true, setting UseOnlySelected to true or false; any other
                // answer leaves the flag unchanged and returns false.
                if (messageResult == MessageResult.Yes)
                {
                    requestData.UseOnlySelected = true;
                    result = true;
                }
                else if (messageResult == MessageResult.No)
                {
                    requestData.UseOnlySelected = false;
                    result = true;
                }
            }
            else
            {
                // With nothing selected, a message is shown and false is returned, so the purge
                // does not go ahead even when AllDocumentsCount is above zero.
                MessageManager.Show<MessageResult>("DMS89103");
            }

            return result;
        }
    }
}
