/*
 * The namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Modules: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Modules
{
    internal static class NamespaceDoc
    {
    }
}
