/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.ApplicationAdapter:
 * the add-in's entry imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.ApplicationAdapter
{
    internal static class NamespaceDoc
    {
    }
}
