/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Utility: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Utility
{
    internal static class NamespaceDoc
    {
    }
}
