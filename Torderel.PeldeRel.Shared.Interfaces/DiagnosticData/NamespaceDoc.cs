/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.DiagnosticData: the archive mask services import
 * it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DiagnosticData
{
    internal static class NamespaceDoc
    {
    }
}
