/*
 * A clerk of the master-data system (an employee or partner): GUID, number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IClerk
    {
        string Guid { get; }

        int Number { get; }

        string Name { get; }
    }
}
