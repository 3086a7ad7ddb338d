/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Recorder: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Recorder
{
    internal static class NamespaceDoc
    {
    }
}
