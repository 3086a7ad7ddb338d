/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    internal static class NamespaceDoc
    {
    }
}
