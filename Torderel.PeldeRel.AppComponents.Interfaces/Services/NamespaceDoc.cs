/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Services: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Services
{
    internal static class NamespaceDoc
    {
    }
}
