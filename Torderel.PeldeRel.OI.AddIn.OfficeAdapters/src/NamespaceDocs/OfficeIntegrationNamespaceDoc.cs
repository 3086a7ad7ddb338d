/*
 * The namespace Torderel.PeldeRel.OI.AddIn.OfficeIntegration: the adapters import it, but name no type of it.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeIntegration
{
    internal static class NamespaceDoc
    {
    }
}
