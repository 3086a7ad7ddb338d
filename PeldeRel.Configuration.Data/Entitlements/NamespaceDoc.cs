/*
 * The configuration tool's namespace PeldeRel.Configuration.Entitlements: its work items import it, but
 * name no type of it.
 */
namespace PeldeRel.Configuration.Entitlements
{
    internal static class NamespaceDoc
    {
    }
}
