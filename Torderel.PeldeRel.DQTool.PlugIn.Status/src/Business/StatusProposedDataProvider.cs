/*
 * Applies the user's drop-down choice as the document's proposed correction. When filledControls
 * holds DOKU_STATUS, ProposedData is cleared and set to that value; otherwise BELEG_STATUS is
 * handled the same way. Clearing first leaves exactly one proposed entry, and with neither key
 * ProposedData stays untouched.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Business
{
    public class StatusProposedDataProvider
    {
        /// <summary>
        /// This method provides the correct data for a specific document container
        /// </summary>
        /// <param name="doc">The document to handle</param>
        /// <param name="filledControls">Filled controls where the user or machine input was stored</param>
        public void ProvideProposedData(DQToolDocumentResult doc, IDictionary<string, string> filledControls)
        {
            using IRecorderScope recorderScope = DmsRecorder.RecordScope(
                OpCodes.StatusProposedDataProviderModule.ProvideProposedData, this);

            // DOKU_STATUS wins when both are present, e.g. {"DOKU_STATUS": "A", "BELEG_STATUS":
            // "B"} yields ProposedData {"DOKU_STATUS": "A"}.
            if (filledControls.ContainsKey("DOKU_STATUS"))
            {
                //Clear old data
                doc.Validation.ProposedData.Clear();

                //Add controlname with the new value
                doc.Validation.ProposedData.Add("DOKU_STATUS", filledControls["DOKU_STATUS"]);
            }
            else if (filledControls.ContainsKey("BELEG_STATUS"))
            {
                //Clear old data
                doc.Validation.ProposedData.Clear();

                //Add controlname with the new value
                doc.Validation.ProposedData.Add("BELEG_STATUS", filledControls["BELEG_STATUS"]);
            }
        }
    }
}
