/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.QryApi: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.QryApi
{
    internal static class NamespaceDoc
    {
    }
}
