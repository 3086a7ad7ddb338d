/*
 * Holds one trace code, number 1, for running the lawyer transfer; its Module member is Person.
 * Create still takes any number, so further steps can be added as 2, 3 and so on.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class LawyerMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Person;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth value, 13, sets lawyer codes apart from the other transfer modules.
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
