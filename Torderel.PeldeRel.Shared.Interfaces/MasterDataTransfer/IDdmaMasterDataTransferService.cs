/*
 * IDdmaMasterDataTransferService of the app components.
 */

namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    /// <summary>
    /// Each lookup takes a key text (client number, order year number or register number) and
    /// returns only a bool.
    /// </summary>
    public interface IDdmaMasterDataTransferService
    {
        bool GetClient(string clientNumber);
        bool GetOrder(string yearNumber);
        bool GetCaseFile(string registerNr);
    }
}
