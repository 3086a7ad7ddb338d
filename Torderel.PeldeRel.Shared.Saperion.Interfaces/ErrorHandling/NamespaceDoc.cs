/*
 * The namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.ErrorHandling: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.ErrorHandling
{
    internal static class NamespaceDoc
    {
    }
}
