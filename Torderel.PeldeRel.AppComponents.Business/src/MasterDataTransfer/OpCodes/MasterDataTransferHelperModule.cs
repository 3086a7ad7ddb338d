/*
 * Provides a single trace code, for dumping XML in the transfer helper. Create fixes the fourth
 * argument at 46, so this code 1 stays distinct from code 1 in the other modules.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class MasterDataTransferHelperModule : MasterDataTransferComponent
    {
        const Module MODULE = Module.MasterDataTransferHelper;

        static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.COMPONENT, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }

        public static readonly OPCode DumpXml = Create(1);
    }
}
