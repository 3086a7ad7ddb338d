/*
 * The kinds of orders of the master-data system: client orders and management orders.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public enum OrderType
    {
        Client,
        Manage
    }
}
