/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.UtilityLib: the data layer's mappers import it,
 * but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.UtilityLib
{
    internal static class NamespaceDoc
    {
    }
}
