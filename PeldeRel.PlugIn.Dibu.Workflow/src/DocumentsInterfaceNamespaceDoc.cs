/*
 * The namespace PeldeRel.PlugIn.Dibu.Documents.Interface: the booking work item imports it, but
 * names no type of it.
 */
namespace PeldeRel.PlugIn.Dibu.Documents.Interface
{
    internal static class NamespaceDoc
    {
    }
}
