/*
 * IMasterDataTransferOrchestratorWorkItem of the app components.
 */
using System.Collections.Generic;
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Every method returns a DataTransferResult. The overloads differ in how the targets are
    /// given: as options, as a number string, as a Guid, or as a sequence of Guids or year numbers.
    /// </summary>
    public interface IMasterDataTransferOrchestratorWorkItem
    {
        DataTransferResult RunMasterDataMasterDataTransfer( DataTransferOptions dataTransferOptions);
        DataTransferResult RunMasterDataTransferSingleClient( string clientNumber);
        DataTransferResult RunMasterDataTransferSingleClient( Guid guid);
        /// <summary>
        /// The optional flag defaults to true when left out. Only three overloads take it: this
        /// one, the client-and-order one and the case-file overload that takes a Guid.
        /// </summary>
        DataTransferResult RunMasterDataTransferSingleClientOnly(Guid guid, bool disableParentWorkspaceOnTransfer = true);
        /// <summary>
        /// Takes the client's Guid together with an order's year number.
        /// </summary>
        DataTransferResult RunMasterDataTransferSingleClientAndOrder(Guid guid, string yearNumber, bool disableParentWorkspaceOnTransfer = true);
        DataTransferResult RunMasterDataTransferForClients( IEnumerable<Guid> guids);
        DataTransferResult RunMasterDataTransferSingleOrder( string yearNumber);
        DataTransferResult RunMasterDataTransferForOrders( IEnumerable<string> yearNumberList);
        DataTransferResult RunMasterDataTransferSingleCaseFile( string registerNumber);
        DataTransferResult RunMasterDataTransferSingleCaseFile( Guid guid, bool disableParentWorkspaceOnTransfer = true);
        DataTransferResult RunMasterDataTransferForCaseFiles( IEnumerable<Guid> guids);
    }
}
