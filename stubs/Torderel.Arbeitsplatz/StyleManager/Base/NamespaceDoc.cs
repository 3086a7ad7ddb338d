/*
 * The workplace host's namespace Torderel.Arbeitsplatz.StyleManager.Base: parts import it, but call
 * nothing of it, so the stand-in holds no type of it that they could use.
 */
namespace Torderel.Arbeitsplatz.StyleManager.Base
{
    internal static class NamespaceDoc
    {
    }
}
