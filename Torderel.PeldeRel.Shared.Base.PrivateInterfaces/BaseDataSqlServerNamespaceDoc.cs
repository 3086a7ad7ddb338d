/*
 * The namespace Torderel.PeldeRel.Shared.Base.Data.SqlServer: the business layer imports it, but
 * names no type of it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.SqlServer
{
    internal static class NamespaceDoc
    {
    }
}
