/*
 * The configuration tool's namespace PeldeRel.Configuration.Interface.OfficeIntegration: files of the tool import it,
 * but name no type of it.
 */
namespace PeldeRel.Configuration.Interface.OfficeIntegration
{
    internal static class NamespaceDoc
    {
    }
}
