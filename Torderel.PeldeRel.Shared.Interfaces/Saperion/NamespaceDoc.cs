/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Saperion: the archive wrappers of the global
 * pools and media import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Saperion
{
    internal static class NamespaceDoc
    {
    }
}
