/*
 * The host framework's namespace Torderel.Framework.FunctionBlockModel: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.FunctionBlockModel
{
    internal static class NamespaceDoc
    {
    }
}
