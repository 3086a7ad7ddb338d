/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.EventArgs: the document tray plug-in imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.EventArgs
{
    internal static class NamespaceDoc
    {
    }
}
