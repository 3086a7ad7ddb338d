/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.UserMode: the document tray plug-in imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.UserMode
{
    internal static class NamespaceDoc
    {
    }
}
