/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Extensions.Event: the configuration tool's views import it, but name
 * no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Extensions.Event
{
    internal static class NamespaceDoc
    {
    }
}
