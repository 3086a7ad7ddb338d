/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Constants: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Constants
{
    internal static class NamespaceDoc
    {
    }
}
