/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Extensions: the configuration tool's views import it, but name
 * no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Extensions
{
    internal static class NamespaceDoc
    {
    }
}
