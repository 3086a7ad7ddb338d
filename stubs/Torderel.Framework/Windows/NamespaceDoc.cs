/*
 * The host framework's namespace Torderel.Framework.Windows: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Windows
{
    internal static class NamespaceDoc
    {
    }
}
