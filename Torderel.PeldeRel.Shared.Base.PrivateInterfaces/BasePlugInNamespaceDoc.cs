/*
 * The namespace Torderel.PeldeRel.Shared.Base.PlugIn: the business layer imports it, but names no
 * type of it.
 */
namespace Torderel.PeldeRel.Shared.Base.PlugIn
{
    internal static class NamespaceDoc
    {
    }
}
