/*
 * IDownstreamArchivingMasterDataTransferService of the app components.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    public interface IDownstreamArchivingMasterDataTransferService
    {
        int GetClient(string clientNumber);
        int GetOrder(string yearNumber);
        int GetCaseFile(string registerNr);
    }
}
