/*
 * The configuration tool's namespace PeldeRel.Configuration.Data.Core: its work items import it, but
 * name no type of it.
 */
namespace PeldeRel.Configuration.Data.Core
{
    internal static class NamespaceDoc
    {
    }
}
