/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Exceptions: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Exceptions
{
    internal static class NamespaceDoc
    {
    }
}
