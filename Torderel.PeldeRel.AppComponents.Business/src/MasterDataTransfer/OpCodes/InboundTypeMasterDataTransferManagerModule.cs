/*
 * Provides the trace codes for transferring inbound types (Module.Eingangshinweis). It follows the
 * same run, save, set-data and delete numbering as the outbound-type class, so step numbers line
 * up across both.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class InboundTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Eingangshinweis;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode SaveInboundTypeToDms = Create(2, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(3, OPCodeTags.None);
        public static readonly OPCode Delete = Create(4, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Only this fourth value, 8, sets these codes apart from the outbound types, which use
            // 9. For example, Delete here is (AppComponents, 9, 12, 8, 4, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
