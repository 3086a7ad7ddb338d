/*
 * The namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Services: the data layer imports it,
 * but names no type of it.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Services
{
    internal static class NamespaceDoc
    {
    }
}
