/*
 * The namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.ExtensionMethods: the adapters import it, but name no type of it.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.ExtensionMethods
{
    internal static class NamespaceDoc
    {
    }
}
