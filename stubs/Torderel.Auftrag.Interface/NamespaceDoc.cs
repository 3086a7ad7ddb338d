/*
 * The order management's namespace Torderel.Auftrag.Interface: the app components import it, but
 * call nothing of it, so the stand-in holds no type of it that they could use.
 */
namespace Torderel.Auftrag.Interface
{
    internal static class NamespaceDoc
    {
    }
}
