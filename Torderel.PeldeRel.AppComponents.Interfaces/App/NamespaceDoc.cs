/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.App: the configuration tool's views import it, but name
 * no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.App
{
    internal static class NamespaceDoc
    {
    }
}
