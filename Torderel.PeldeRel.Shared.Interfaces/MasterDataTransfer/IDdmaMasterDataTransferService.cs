/*
 * IDdmaMasterDataTransferService of the app components.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    public interface IDdmaMasterDataTransferService
    {
        bool GetClient(string clientNumber);
        bool GetOrder(string yearNumber);
        bool GetCaseFile(string registerNr);
    }
}
