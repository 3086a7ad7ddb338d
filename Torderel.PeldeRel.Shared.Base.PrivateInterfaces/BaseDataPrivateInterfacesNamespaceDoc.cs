/*
 * The namespace Torderel.PeldeRel.Shared.Base.Data.PrivateInterfaces: the data layer imports it,
 * but names no type of it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PrivateInterfaces
{
    internal static class NamespaceDoc
    {
    }
}
