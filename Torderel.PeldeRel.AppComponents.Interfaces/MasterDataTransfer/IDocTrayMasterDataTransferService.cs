/*
 * IDocTrayMasterDataTransferService of the app components.
 */
using System;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.MasterDataTransfer
{
    public interface IDocTrayMasterDataTransferService
    {
        IClient GetClient(Guid clientGuid);
        IOrder GetClientAndOrder(Guid clientGuid, string yearNumber);
        ICaseFile GetCaseFile(Guid guid);
    }
}
