/*
 * Provides the trace codes for transferring outbound types (Module.Ausgangshinweis), using the
 * numbering run = 1, save = 2, set data = 3 and delete = 4. Each code is created once, through
 * Create, when the class is first used.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class OutboundTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Ausgangshinweis;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode SaveOutboundTypeToDms = Create(2, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(3, OPCodeTags.None);
        public static readonly OPCode Delete = Create(4, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth value, 9, identifies this module. SaveOutboundTypeToDms is therefore
            // (AppComponents, 9, 12, 9, 2, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
