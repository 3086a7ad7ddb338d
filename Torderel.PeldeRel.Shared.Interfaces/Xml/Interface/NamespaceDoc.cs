/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Xml.Interface: the office integration's dialogs
 * import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Xml.Interface
{
    internal static class NamespaceDoc
    {
    }
}
