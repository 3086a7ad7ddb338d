/*
 * Checks whether a restore can start and whether it should use only the selected documents.
 * QueryDocumentList first rejects requests that have no documents at all, then asks the user about
 * the selection. It returns true when the user answers Yes or No, and it writes the choice into
 * requestData.UseOnlySelected.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Messages.Subscriptions;
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Workflow.RestoreService
{
    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.RestorePrerequisitesWorkitem")]
    public sealed class DmsRestorePrerequisitesWorkItem: DmsBaseMicropartWorkItem, IDmsPrerequisitesBaseWorkItem
    {
        public bool QueryDocumentList(MultiIndexRequestData requestData)
        {
            if(requestData == null)
            {
                throw new ArgumentNullException(nameof(requestData), "NO request-data given!");
            }

            // The selection question is asked only when ExistsDocuments passed, so at most one
            // message is shown per call.
            bool ret = ExistsDocuments(requestData);

            if(ret)
            {
                ret = SelectDocumentList(requestData);
            }
            return ret;
        }

        private bool ExistsDocuments(MultiIndexRequestData requestData)
        {
            bool ret = false;
            if(requestData == null)
            {
                throw new ArgumentNullException(nameof(requestData), "NO request-data given!");
            }

            // When both counts are zero, DMS89302 is shown and the check fails; any document,
            // selected or not, lets it pass.
            if(requestData.AllDocumentsCount == 0 && requestData.SelectedDocumentsCount == 0)
            {
                this.MessageManager.Show<MessageResult>("DMS89302");
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        private bool SelectDocumentList(MultiIndexRequestData requestData)
        {
            bool ret = false;
            if(requestData == null)
            {
                throw new ArgumentNullException(nameof(requestData), "NO request-data given!");
            }

            if(requestData.SelectedDocumentsCount > 0)
            {
                MessageResult resultMessage;
                // One selected document uses DMS89305; more than one uses DMS89301 with the count
                // as argument.
                if(requestData.SelectedDocumentsCount == 1)
                {
                    resultMessage = this.MessageManager.Show<MessageResult>("DMS89305");
                }
                else
                {
                    resultMessage = this.MessageManager.Show<MessageResult>("DMS89301", requestData.SelectedDocumentsCount);
                }

                // Yes and No return true, setting UseOnlySelected to true or false; any other
                // answer leaves the flag untouched and returns false.
                if(resultMessage == MessageResult.Yes)
                {
                    requestData.UseOnlySelected = true;
                    ret = true;
                }
                else if(resultMessage == MessageResult.No)
                {
                    requestData.UseOnlySelected = false;
                    ret = true;
                }
            }
            else
            {
                // Documents exist but none is selected: DMS89303 is shown and false is returned,
                // so the restore does not go on.
                this.MessageManager.Show<MessageResult>("DMS89303");
            }
            return ret;
        }
    }
}
