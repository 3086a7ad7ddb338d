/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Diagnostics: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Diagnostics
{
    internal static class NamespaceDoc
    {
    }
}
