/*
 * Provides the trace codes for transferring addressor and recipient master data. Each public
 * static field is built once, through Create, from a hand-assigned operation number (1 to 6)
 * placed after this class's fixed prefix. The numbers must stay unique within the class, or two
 * steps would log the same code.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class AddressorRecipientsMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.AddressorRecipient;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode TransferAllAddressorRecipients = Create(2, OPCodeTags.None);
        /// <summary>
        /// Number 3 is the per-individual variant of the bulk transfer. It must stay distinct from
        /// number 2 so the two paths can be told apart in logs.
        /// </summary>
        public static readonly OPCode TransferAllAddressorRecipientsIndividual = Create(3, OPCodeTags.None);
        public static readonly OPCode SaveAdressorRecipientToDms = Create(4, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(5, OPCodeTags.None);
        public static readonly OPCode Delete = Create(6, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Every code here shares the fourth value 12. For example, SaveAdressorRecipientToDms
            // becomes (AppComponents, 9, 12, 12, 4, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
