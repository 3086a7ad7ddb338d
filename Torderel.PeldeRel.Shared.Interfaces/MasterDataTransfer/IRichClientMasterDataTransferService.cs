/*
 * IRichClientMasterDataTransferService of the app components.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    public interface IRichClientMasterDataTransferService
    {
        bool GetClient(RichClientBrowsingOptions options);
        bool GetOrder(RichClientBrowsingOptions options);
        bool GetCaseFile(RichClientBrowsingOptions options);
    }
}
