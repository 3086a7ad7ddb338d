/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services
{
    internal static class NamespaceDoc
    {
    }
}
