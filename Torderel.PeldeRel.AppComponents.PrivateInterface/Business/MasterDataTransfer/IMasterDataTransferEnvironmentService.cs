/*
 * IMasterDataTransferEnvironmentService of the app components.
 */
using System.Collections.Generic;
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Tells, for each kind of transfer (companies and structures, clients, client groups, Pfb,
    /// individual senders and recipients, orders, case files), whether it can be selected and
    /// whether it is possible, and for orders and case files whether a transfer date is available.
    /// It also builds the DataTransferOptions for narrow transfers: a single company, unit, client,
    /// order or case file, or lists of them, some together with the clients, orders or case files
    /// they refer to.
    /// </summary>
    public interface IMasterDataTransferEnvironmentService
    {
        bool IsCompaniesAndStructuresTransferSelectable();
        bool IsCompaniesAndStructuresTransferPossible();
        bool IsClientTransferSelectable();
        bool IsClientTransferPossible();
        bool IsClientGroupTransferSelectable();
        bool IsClientGroupTransferPossible();
        bool IsPfbTransferSelectable();
        bool IsPfbTransferPossible();
        bool IsAddressorRecipientsIndividualSelectable();
        bool IsAddressorRecipientsIndividualTransferPossible();
        bool IsOrderTransferSelectable();
        bool IsOrderTransferPossible();
        bool IsOrderTransferDateAvailable();
        bool IsCaseFileTransferSelectable();
        bool IsCaseFileTransferPossible();
        bool IsCaseFileTransferDateAvailable();
        /// <summary>
        /// Only the company and unit builders and the OnlyForCache builders take
        /// refreshReferencedDataFromDataProvider; the other builders offer no such choice.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleCompanyOnly(Guid companyGuid, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForSingleClientOnlyForCache(Guid clientGuid, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleClientsOnlyForCache(IEnumerable<Guid> clientGuidList, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleClientsWithOrders(IEnumerable<Guid> clientGuidList);
        DataTransferOptions CreateOptionsForSingleClientOnly(Guid clientGuid);
        DataTransferOptions CreateOptionsForSingleClientByGuidWithOrders(Guid guid);
        /// <summary>
        /// A client can be named either by Guid or by its client number string, the same two keys
        /// IClientDataProvider offers for lookup.
        /// </summary>
        DataTransferOptions CreateOptionsForSingleClientByNumberWithOrders(string clientNumber);
        DataTransferOptions CreateOptionsForSingleClientByGuidWithOrder(Guid guid, string yearNumber);
        DataTransferOptions CreateOptionsForSingleOrderOnlyForCache(string yearNumber, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForMultipleOrdersOnlyForCache(IList<string> orderYearNumberList, bool refreshReferencedDataFromDataProvider);
        DataTransferOptions CreateOptionsForSingleOrderByYearNumberWithClient(string yearNumber);
        DataTransferOptions CreateOptionsForMultipleOrdersWithClient(IEnumerable<string> orderYearNumberList);
        DataTransferOptions CreateOptionsForSingleCaseFileByGuidWithClientAndOrder(Guid guid);
        DataTransferOptions CreateOptionsForSingleCaseFileByRegisterNumberWithClientAndOrder(string registerNumber);
        /// <summary>
        /// Case files are named by Guid or by register number string, the same two keys
        /// ILawyerDataProvider offers for lookup.
        /// </summary>
        DataTransferOptions CreateOptionsForMultipleCaseFilesWithClientAndOrder( IEnumerable<Guid> casefileGuidList);
        DataTransferOptions CreateOptionsForSingleUnitOnly(int unitNumber, bool refreshReferencedDataFromDataProvider);
    }
}
