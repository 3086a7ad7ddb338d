/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Service.MasterDataTransfer: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Service.MasterDataTransfer
{
    internal static class NamespaceDoc
    {
    }
}
