/*
 * The host framework's namespace Torderel.Framework.Common.Extensions: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Common.Extensions
{
    internal static class NamespaceDoc
    {
    }
}
