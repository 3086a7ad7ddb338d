/*
 * The configuration tool's namespace PeldeRel.Configuration.Data.Model: its work items import it, but
 * name no type of it.
 */
namespace PeldeRel.Configuration.Data.Model
{
    internal static class NamespaceDoc
    {
    }
}
