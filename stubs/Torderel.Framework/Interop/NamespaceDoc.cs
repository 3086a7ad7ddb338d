/*
 * Stand-in for the host framework's Windows interop (Torderel.Framework.Interop): its shell and
 * window-management parts lie in the namespaces below; the dialogs import this one, but name no
 * type of it.
 */
namespace Torderel.Framework.Interop
{
    internal static class NamespaceDoc
    {
    }
}
