/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.MasterDataTransfer: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.MasterDataTransfer
{
    internal static class NamespaceDoc
    {
    }
}
