/*
 * Supplies trace codes for protocol handling during master-data transfer: opening, closing,
 * writing the duration and the CheckKzProtokollSet check. Its Create differs from the sibling
 * modules only in the fourth argument, 18, which keeps code 1 here apart from their code 1.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class ProtocolMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        const Module MODULE = Module.ProtocolMasterDataTransferManager;

        static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.COMPONENT, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }

        public static readonly OPCode InitProtocol = Create(1);
        public static readonly OPCode CloseProtocol = Create(2);
        public static readonly OPCode WriteDuration = Create(3);
        public static readonly OPCode CheckKzProtokollSet = Create(4);
    }
}
