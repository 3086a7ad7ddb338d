/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Business: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Business
{
    internal static class NamespaceDoc
    {
    }
}
