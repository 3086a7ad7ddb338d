/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Service: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Service
{
    internal static class NamespaceDoc
    {
    }
}
