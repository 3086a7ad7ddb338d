/*
 * Reads the orders of the master-data system of one kind (client or management orders) through a
 * reader: all of them, those of one year, those changed since the last transfer, those of one
 * client, one by its year number, or all client orders that have a case file. Tells whether a last
 * transfer time of changed orders is stored.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IOrderDataProvider
    {
        IOrderDataReader CreateReaderAllOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType);

        IOrderDataReader CreateReaderFilterOrderYear(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, int year);

        IOrderDataReader CreateReaderFilterChangedOrders(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType);

        IOrderDataReader CreateReaderFilterClient(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, Guid clientGuid);

        IOrderDataReader CreateReaderFilterSpecificOrder(OrderType orderType, FormatTypeResponsibleEmployeeOrPartner formatType, string yearNumber);

        IOrderDataReader CreateReaderFilterAllOrderTypeClientHavingCaseFile(FormatTypeResponsibleEmployeeOrPartner formatType);

        bool ExistsLastDateTimeForMasterDataTransferOfChangedOrders();
    }
}
