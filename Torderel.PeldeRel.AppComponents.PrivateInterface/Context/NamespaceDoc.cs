/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Context: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Context
{
    internal static class NamespaceDoc
    {
    }
}
