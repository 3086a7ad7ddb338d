/*
 * The client group of one client of the master-data system: the client's GUID and the group's name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IClientGroupForClient
    {
        string Guid { get; }

        string Name { get; }
    }
}
