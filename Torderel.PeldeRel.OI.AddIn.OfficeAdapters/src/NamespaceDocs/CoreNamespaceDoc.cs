/*
 * The namespace Torderel.PeldeRel.OI.AddIn.Core: the adapters import it, but name no type of it.
 */
namespace Torderel.PeldeRel.OI.AddIn.Core
{
    internal static class NamespaceDoc
    {
    }
}
