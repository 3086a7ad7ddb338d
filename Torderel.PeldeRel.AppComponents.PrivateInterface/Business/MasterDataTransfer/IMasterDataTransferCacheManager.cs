/*
 * IMasterDataTransferCacheManager of the app components.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IMasterDataTransferCacheManager
    {
        void ClearCache();
        ICompany GetCompanyByGuid(string guid, bool refreshDataFromDataProvider);
        IBranch GetBranchByGuid(string guid);
        ISubjectGroup GetSubjectGroupByGuid(string guid);
        ICostCentre GetCostCentreByGuid(string guid);
        void TransferClients(IWaitDialog waitingDialog, IList<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        IClient GetClientByGuid(string guid, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        void AddClientToSddCache(IClient client);
        bool SddCacheContainsClient(Guid clientGuid);
        IOrder GetOrderByYearNumber(string yearNumber, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        void AddOrderToSddCache(IOrder order);
        bool SddCacheContainsOrder(string yearNumber);
        void TransferOrders(IWaitDialog waitingDialog, IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        IUnit GetUnitByNumber(string number, bool refreshFromDataProvider);
        void InitAllClerksFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);
        IClerk GetClerkByGuidFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string guid);
    }
}
