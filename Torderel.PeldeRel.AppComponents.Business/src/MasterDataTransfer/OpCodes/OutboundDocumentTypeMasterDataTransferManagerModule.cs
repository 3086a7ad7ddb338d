/*
 * Provides the trace codes for transferring outbound document types (Module.Ausgangsdokumente). It
 * uses the same four-step numbering as the inbound document-type class: run, save, set data and
 * delete. The two classes differ only in the fourth argument in Create.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class OutboundDocumentTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Ausgangsdokumente;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode SaveOutboundDocumentTypeToDms = Create(2, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(3, OPCodeTags.None);
        public static readonly OPCode Delete = Create(4, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The value 11 here and 10 in the inbound document-type class are what keep Delete
            // from these two modules apart in logs.
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
