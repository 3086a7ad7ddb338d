/*
 * The namespace Torderel.PeldeRel.AppComponents.Microparts: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Microparts
{
    internal static class NamespaceDoc
    {
    }
}
