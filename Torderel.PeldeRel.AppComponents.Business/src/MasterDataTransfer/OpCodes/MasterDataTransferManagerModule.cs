/*
 * Holds the tracing codes for the overall transfer run and for the setup checks made before it.
 * Each code is built through Create from the on-premise domain, the fixed numbers shared with the
 * sibling modules, this class's module number and a code from 1 to 4.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using OPCodeHierarchy = Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes.MasterDataTransferComponent;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class MasterDataTransferManagerModule: OPCodeHierarchy
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.MasterDataTransferManager;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.OnPremise, OPSubsystem, OPLayer, (int) MODULE, code, tags);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);
        public static readonly OPCode CheckValidMasterDataSystem = Create(2);
        public static readonly OPCode CheckMasterDataSystemAndInstalledEnvironment = Create(3);
        public static readonly OPCode CheckValidInstallScenario = Create(4);
    }
}
