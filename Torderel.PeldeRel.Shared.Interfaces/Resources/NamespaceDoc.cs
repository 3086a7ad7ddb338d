/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Resources: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Resources
{
    internal static class NamespaceDoc
    {
    }
}
