/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Resources: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Resources
{
    internal static class NamespaceDoc
    {
    }
}
