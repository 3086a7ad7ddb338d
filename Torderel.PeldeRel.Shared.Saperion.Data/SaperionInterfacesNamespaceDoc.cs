/*
 * The namespace Torderel.PeldeRel.Shared.Saperion.Interfaces: the data layer imports it, but names
 * no type of it.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces
{
    internal static class NamespaceDoc
    {
    }
}
