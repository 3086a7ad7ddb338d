/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business: the document tray plug-in imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business
{
    internal static class NamespaceDoc
    {
    }
}
