/*
 * The namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.DataProvider: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.DataProvider
{
    internal static class NamespaceDoc
    {
    }
}
