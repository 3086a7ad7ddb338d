/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation
{
    internal static class NamespaceDoc
    {
    }
}
