/*
 * Fills a document's proposed data from the ids a user chose during manual correction, adding the
 * current description for each id through the shared layer access. ARPPrinciples attaches
 * ProvideProposedData as the callback of every issue document's validation.
 */
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.DQTool.PlugIn.ARP.Data;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.Business
{
    /// <summary>
    /// Kann aufgerufen werden, wenn der User einen manuellen Vorschlag erstellen möchte.
    /// </summary>
    public class ARPProposedDataProvider
    {
        private ARPSharedLayerAccess SharedLayerAccess { get; set; }

        public ARPProposedDataProvider(ARPSharedLayerAccess sharedLayerAccess)
        {
            SharedLayerAccess = sharedLayerAccess;
        }

        public void ProvideProposedData(DQToolDocumentResult doc, IDictionary<string, string> filledControls)
        {
            using (var recordScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ARPProposedDataProviderModule.ProvideProposedData, "", "Torderel.PeldeRel.DQTool.PlugIn", this))
            {
                // The data is cleared first so that a repeated call replaces the earlier proposal
                // instead of adding keys that are already present.
                doc.Validation.ProposedData.Clear();
                // Area and folder ids are required: the IDictionary indexer throws
                // KeyNotFoundException if either is missing.
                doc.Validation.ProposedData.Add("ARP_BEREICH_ID", filledControls["ARP_BEREICH_ID"]);
                doc.Validation.ProposedData.Add("ARP_BEREICH_BEZ", this.SharedLayerAccess.GetBereichBezById(filledControls["ARP_BEREICH_ID"]));
                doc.Validation.ProposedData.Add("ARP_ORDNER_ID", filledControls["ARP_ORDNER_ID"]);
                doc.Validation.ProposedData.Add("ARP_ORDNER_BEZ", this.SharedLayerAccess.GetOrdnerBezById(filledControls["ARP_ORDNER_ID"]));
                // The register is optional. Without it, the proposal gets id "0" and an empty
                // description, which is the free-register state that the register checks skip.
                if (filledControls.ContainsKey("ARP_REGISTER_ID"))
                {
                    doc.Validation.ProposedData.Add("ARP_REGISTER_ID", filledControls["ARP_REGISTER_ID"]);
                    doc.Validation.ProposedData.Add("ARP_REGISTER_BEZ", this.SharedLayerAccess.GetRegisterBezById(filledControls["ARP_REGISTER_ID"]));
                }
                else
                {
                    doc.Validation.ProposedData.Add("ARP_REGISTER_ID", "0");
                    doc.Validation.ProposedData.Add("ARP_REGISTER_BEZ", "");
                }
            } // using
        }

    }
}
