/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Business: the document tray plug-in's import
 * extension and login work item import it, but name no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    internal static class NamespaceDoc
    {
    }
}
