/*
 * Turns the pairs of document and proposed ID produced by the data-access searches into find-only
 * validation items attached to each document, returned in input order, and returns an empty list
 * for empty input.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Business
{
    using System.Collections.Generic;

    using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    /// <summary>
    /// Contains the main logically functions for the UIDPlugIn
    /// </summary>
    public class UIDPrinciples
    {
        /// <summary>
        /// Creates a document with issues, the issue description and proposed solution.
        /// </summary>
        /// <param name="issueDocuments">The issue documents.</param>
        /// <returns>IList&lt;DQToolDocumentResult&gt;.</returns>
        public IList<DQToolDocumentResult> CreateValidationItems(List<KeyValuePair<DQToolDocumentResult, string>> issueDocuments)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.PrinciplesModule.CreateValidationItems, string.Empty, "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                IList<DQToolDocumentResult> newSearchDocuments = new List<DQToolDocumentResult>();

                foreach (KeyValuePair<DQToolDocumentResult, string> issueDoc in issueDocuments)
                {
                    // Each document gets its own find-only item, created with an empty first
                    // argument.
                    var validationItem = DQToolValidationItem.CreateNewDQToolValidationItem(string.Empty, DQToolValidationType.FindOnly);

                    var propItem = new DQToolPropertyItem();
                    propItem.Value = issueDoc.Key.UniqueDocId;

                    // The current ID is wrapped in a property item, while the proposal is stored
                    // as a plain string under the same UNIQUE_DOK_ID key.
                    validationItem.IncorrectData.Add("UNIQUE_DOK_ID", propItem);
                    validationItem.ProposedData.Add("UNIQUE_DOK_ID", issueDoc.Value);
                    // The document object is changed in place, so the caller's pairs see the
                    // validation too.
                    issueDoc.Key.Validation = validationItem;

                    newSearchDocuments.Add(issueDoc.Key);
                }

                scope.SetScopeReturnValue(issueDocuments);
                return newSearchDocuments;
            }
        }
    }
}
