/*
 * IMasterDataTransferManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Runs a master-data transfer into a given DataTransferResult and checks the install scenario,
    /// the environment and the master-data system, with each check giving a TransferResult.
    /// </summary>
    public interface IMasterDataTransferManager
    {
        TransferResult CheckValidInstallScenario(bool throwException = false);
        void ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        /// <summary>
        /// Unlike the other checks, throwException has no default value here.
        /// </summary>
        TransferResult CheckValidEnvironmentForMasterDataTransfer(bool throwException);
        TransferResult CheckValidMasterDataSystem(bool throwException = false);
        TransferResult CheckMasterDataSystemAndInstalledEnvironment(bool throwException = false);
    }
}
