/*
 * IMasterDataTransferManager of the app components.
 */
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IMasterDataTransferManager
    {
        TransferResult CheckValidInstallScenario(bool throwException = false);
        void ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult);
        TransferResult CheckValidEnvironmentForMasterDataTransfer(bool throwException);
        TransferResult CheckValidMasterDataSystem(bool throwException = false);
        TransferResult CheckMasterDataSystemAndInstalledEnvironment(bool throwException = false);
    }
}
