/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Navigation: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Navigation
{
    internal static class NamespaceDoc
    {
    }
}
