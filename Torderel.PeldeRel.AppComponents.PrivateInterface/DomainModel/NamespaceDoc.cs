/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DomainModel: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.DomainModel
{
    internal static class NamespaceDoc
    {
    }
}
