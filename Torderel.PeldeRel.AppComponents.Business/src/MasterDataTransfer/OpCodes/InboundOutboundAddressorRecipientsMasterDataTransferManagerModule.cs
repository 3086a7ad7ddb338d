/*
 * Holds one trace code, number 1, for running the combined inbound and outbound
 * addressor/recipient mapping transfer (Module.IAAMapping).
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class InboundOutboundAddressorRecipientsMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.IAAMapping;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth value, 7, keeps this mapping code apart from the plain
            // addressor/recipient codes, which use 12.
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
