/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Services.TargetFolder: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Services.TargetFolder
{
    internal static class NamespaceDoc
    {
    }
}
