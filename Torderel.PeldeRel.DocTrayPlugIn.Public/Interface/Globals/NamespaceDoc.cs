/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals: the document tray plug-in imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals
{
    internal static class NamespaceDoc
    {
    }
}
