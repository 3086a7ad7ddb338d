/*
 * The host framework's namespace Torderel.Framework.DataBoundItems: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.DataBoundItems
{
    internal static class NamespaceDoc
    {
    }
}
