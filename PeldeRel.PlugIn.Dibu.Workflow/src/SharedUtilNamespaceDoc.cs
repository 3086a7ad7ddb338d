/*
 * The namespace PeldeRel.Base.Client.Shared.Util: the work items' base class imports it, but names
 * no type of it.
 */
namespace PeldeRel.Base.Client.Shared.Util
{
    internal static class NamespaceDoc
    {
    }
}
