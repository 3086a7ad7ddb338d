/*
 * IMasterDataTransferCacheManager of the app components.
 */
using System.Collections.Generic;
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Holds the master data read during a transfer: companies and their branches, subject groups
    /// and cost centres by GUID string, clients, orders by year number, units and clerks. Clients
    /// and orders can be fetched one at a time or transferred as lists of GUIDs or year numbers.
    /// The refresh flags choose whether to read the data again from the data provider, and
    /// ClearCache acts on the whole cache.
    /// </summary>
    public interface IMasterDataTransferCacheManager
    {
        void ClearCache();
        ICompany GetCompanyByGuid(string guid, bool refreshDataFromDataProvider);
        IBranch GetBranchByGuid(string guid);
        ISubjectGroup GetSubjectGroupByGuid(string guid);
        ICostCentre GetCostCentreByGuid(string guid);
        void TransferClients(IWaitDialog waitingDialog, IList<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        IClient GetClientByGuid(string guid, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        /// <summary>
        /// The Sdd cache is filled with AddClientToSddCache and AddOrderToSddCache, and it is
        /// queried by client Guid or by order year number.
        /// </summary>
        void AddClientToSddCache(IClient client);
        bool SddCacheContainsClient(Guid clientGuid);
        IOrder GetOrderByYearNumber(string yearNumber, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult);
        void AddOrderToSddCache(IOrder order);
        bool SddCacheContainsOrder(string yearNumber);
        void TransferOrders(IWaitDialog waitingDialog, IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult);
        IUnit GetUnitByNumber(string number, bool refreshFromDataProvider);
        /// <summary>
        /// Reads all clerks in the given name format; GetClerkByGuidFromDataProvider takes the GUID
        /// as a string, not as a Guid.
        /// </summary>
        void InitAllClerksFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner);
        IClerk GetClerkByGuidFromDataProvider(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, string guid);
    }
}
