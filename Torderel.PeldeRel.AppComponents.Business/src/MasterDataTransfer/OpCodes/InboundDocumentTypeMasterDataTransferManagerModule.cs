/*
 * Provides the fixed trace codes for transferring inbound document types
 * (Module.Eingangsdokumente). Each public field holds one OPCode, built once when the type is
 * initialised, through the private Create helper. Create combines the domain and prefix shared by
 * this whole class with the operation number given to it.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class InboundDocumentTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Eingangsdokumente;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode SaveInboundDocumentTypeToDms = Create(2, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(3, OPCodeTags.None);
        public static readonly OPCode Delete = Create(4, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth argument, 10, is what sets this class's codes apart from the other
            // modules, which use 6 to 15. So Delete becomes (AppComponents, 9, 12, 10, 4).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
