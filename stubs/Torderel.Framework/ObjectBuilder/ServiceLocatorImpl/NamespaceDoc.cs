/*
 * The host framework's namespace Torderel.Framework.ObjectBuilder.ServiceLocatorImpl: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.ObjectBuilder.ServiceLocatorImpl
{
    internal static class NamespaceDoc
    {
    }
}
