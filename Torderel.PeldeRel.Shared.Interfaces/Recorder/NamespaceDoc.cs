/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Recorder: parts import it beside its
 * Implementation, OpCodes and EnvironmentTracing namespaces, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder
{
    internal static class NamespaceDoc
    {
    }
}
