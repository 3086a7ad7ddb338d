/*
 * Checks the preconditions for bulk indexing of documents and records the user's choice of scope
 * in the request data. QueryDocumentList first checks through ExistsDocuments that any documents
 * are counted at all. Only then does it ask, through SelectDocumentList, whether to work on the
 * selected documents alone, and it sets UseOnlySelected to match. A false return means indexing
 * should not go ahead, either because there are no documents or because the user cancelled a
 * prompt.
 */
#region Using Directives

using System;

using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Resources;
using Torderel.Framework.Messages;
using Torderel.Framework.Resources;
using Torderel.Framework.WorkItemModel;

#endregion

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
    [WorkItem(typeof(IDmsMultiIndexPrerequisitesWorkItem))]
    public sealed class DmsMultiIndexPrerequisitesWorkItem : DmsBaseMicropartWorkItem,
        IDmsMultiIndexPrerequisitesWorkItem
    {
        #region interface implementations - IDmsMultiIndexPrerequisitesWorkItem (public)

        public bool QueryDocumentList(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.FunctionalDebug,
                    MultiIndexDialogModule.QueryDocumentList, null, TraceCategory.Microparts, this))
            {
                // This short-circuits: when no documents exist the selection prompt is never
                // shown, so the user sees at most the message DMS89002 and false is returned.
                bool result = ExistsDocuments(requestData);
                recorderScope.RecordInformation("Exists = {0}", result.ToString());

                if (result)
                {
                    result = SelectDocumentList(requestData);
                    recorderScope.RecordInformation("Select = {0}", result.ToString());
                }

                return result;
            }
        }

        #endregion

        #region helper methods - QueryDocumentList()

        private bool ExistsDocuments(MultiIndexRequestData requestData)
        {
            bool result = false;

            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            // Both counts must be zero for this to fail; for example, AllDocumentsCount 0 with
            // SelectedDocumentsCount 2 still passes, because a selection alone is enough.
            if (requestData.AllDocumentsCount == 0 && requestData.SelectedDocumentsCount == 0)
            {
                MessageManager.Show<MessageResult>("DMS89002");
            }
            else
            {
                result = true;
            }

            return result;
        }

        private bool SelectDocumentList(MultiIndexRequestData requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData", "NO request-data given!");
            }

            bool result;
            // When there is a selection, the prompt gets the selected count as its argument. With
            // 3 selected, Yes sets UseOnlySelected true and No sets it false. Any other answer
            // leaves UseOnlySelected untouched and returns false.
            if (requestData.SelectedDocumentsCount > 0)
            {
                MessageResult selectResult =
                    MessageManager.Show<MessageResult>("DMS89001",
                        requestData.SelectedDocumentsCount);

                if (selectResult == MessageResult.Yes)
                {
                    requestData.UseOnlySelected = true;
                    result = true;
                }
                else if (selectResult == MessageResult.No)
                {
                    requestData.UseOnlySelected = false;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // When nothing is selected, only OK continues, and it always sets UseOnlySelected
                // false so that all documents are used; any other answer cancels.
                if (MessageManager.Show<MessageResult>("DMS89003") == MessageResult.OK)
                {
                    requestData.UseOnlySelected = false;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        #endregion
    }
}
