/*
 * The host framework's namespace Torderel.Framework.Messages.Subscriptions: parts import it, but call nothing of it, so the stand-in
 * holds no type of it that they could use.
 */
namespace Torderel.Framework.Messages.Subscriptions
{
    internal static class NamespaceDoc
    {
    }
}
