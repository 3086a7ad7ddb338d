/*
 * The host framework's namespace Torderel.Framework.Diagnostics.Recording.Implementation: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Diagnostics.Recording.Implementation
{
    internal static class NamespaceDoc
    {
    }
}
