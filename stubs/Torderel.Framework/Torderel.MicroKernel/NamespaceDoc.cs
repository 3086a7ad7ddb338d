/*
 * The host's namespace Torderel.MicroKernel: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.MicroKernel
{
    internal static class NamespaceDoc
    {
    }
}
