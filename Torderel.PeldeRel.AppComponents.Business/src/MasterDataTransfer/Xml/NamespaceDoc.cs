/*
 * The namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Xml: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Xml
{
    internal static class NamespaceDoc
    {
    }
}
