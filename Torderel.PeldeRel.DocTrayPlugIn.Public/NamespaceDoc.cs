/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Public: the document tray plug-in imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public
{
    internal static class NamespaceDoc
    {
    }
}
