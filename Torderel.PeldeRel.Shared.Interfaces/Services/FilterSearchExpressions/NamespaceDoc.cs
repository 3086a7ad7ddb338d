/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Services.FilterSearchExpressions: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.FilterSearchExpressions
{
    internal static class NamespaceDoc
    {
    }
}
