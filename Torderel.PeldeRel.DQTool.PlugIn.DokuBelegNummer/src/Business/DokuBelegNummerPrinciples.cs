/*
 * Turns each document found by the scans into a validation item that pairs its current number,
 * marked as incorrect, with a replacement number proposed by the data access layer. The caller
 * passes the results of the zero and duplicate scans; each document's Validation is set and the
 * same list is returned. The column key depends on the table: BELEG_NR for I_BELEG and DOKU_NR for
 * the other two. IssueType lists the kinds of issue as distinct bit values.
 */
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.OpCodes;
using Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Data;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.Business
{
    /// <summary>
    /// Enumeration including all possible Issues found by the "Doku BelegNummer" Plugin.
    /// </summary>
    internal enum IssueType
    {
        None = 0,
        ZeroDokuBelegNummer = 0x01,
        DuplicateDokuBelegNummer = 0x02
    }

    /// <summary>
    /// The Doku BelegNummer plugin principles.
    /// </summary>
    public class DokuBelegNummerPrinciples
    {
        #region Properties

        /// <summary>
        /// The only dependency, used to fetch one proposed number per document.
        /// </summary>
        private DokuBelegNummerDataAccess DataAccess { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of <see cref="DokuBelegNummerPrinciples"/>.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        public DokuBelegNummerPrinciples(DokuBelegNummerDataAccess dataAccess)
        {
            DataAccess = dataAccess;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create the valdation Items 
        /// </summary>
        /// <param name="issueDocuments"></param>
        /// <returns></returns>
        public IList<DQToolDocumentResult> CreateValidationItems(IList<DQToolDocumentResult> issueDocuments)
        {
            // The list is changed in place, not copied.
            using (IRecorderScope recorder = DmsRecorder.RecordScope(Reasons.DefaultReasons, PrinciplesModule.CreateValidationItems, string.Empty, Resource.PlugInNameText, this))
            {

                foreach (DQToolDocumentResult docResult in issueDocuments)
                {
                    // A fresh pre-validation item is built for every document, whatever its issue
                    // type.
                    DQToolValidationItem valItem = DQToolValidationItem.CreateNewDQToolValidationItem(string.Empty, DQToolValidationType.PreValidation);
                    // A DDCName other than the three known tables still receives an item, but one
                    // with no incorrect or proposed data.
                    switch (docResult.DDCName)
                    {
                        case "I_ARCHIV":
                            valItem.IncorrectData.Add("DOKU_NR", DQToolPropertyItem.CreatePropertyItem("DOKU_NR", docResult.DocumentNumber.ToString(), true));
                            // Each document triggers its own service call. A failure aborts the
                            // loop, leaving the earlier documents with their Validation already
                            // assigned.
                            valItem.ProposedData.Add("DOKU_NR", this.DataAccess.GetNextFreeDocumentNumber(docResult.DDCName).ToString());
                            break;
                        case "I_BELEG":
                            valItem.IncorrectData.Add("BELEG_NR", DQToolPropertyItem.CreatePropertyItem("BELEG_NR", docResult.DocumentNumber.ToString(), true));
                            valItem.ProposedData.Add("BELEG_NR", this.DataAccess.GetNextFreeDocumentNumber(docResult.DDCName).ToString());
                            break;
                        case "I_KAMMER":
                            valItem.IncorrectData.Add("DOKU_NR", DQToolPropertyItem.CreatePropertyItem("DOKU_NR", docResult.DocumentNumber.ToString(), true));
                            valItem.ProposedData.Add("DOKU_NR", this.DataAccess.GetNextFreeDocumentNumber(docResult.DDCName).ToString());
                            break;
                    }

                    // Replaces any validation the document already carried.
                    docResult.Validation = valItem;
                }
                recorder.SetScopeReturnValue(issueDocuments);
                return issueDocuments;
            }
        }

        #endregion

    }
}
