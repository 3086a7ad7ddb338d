/*
 * Reads the orders one provider query found, one at a time (GetFirst, then GetNext until null),
 * with their count. A reader of changed orders stores the time of this transfer when it is closed,
 * unless DeleteLastTimestampOnClose is set (a cancelled transfer), which drops it again.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IOrderDataReader : IDisposable
    {
        OrderType OrderType { get; }

        bool DeleteLastTimestampOnClose { get; set; }

        IOrder GetFirst();

        IOrder GetNext();

        int Count();
    }
}
