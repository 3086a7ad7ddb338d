/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Business.DmsAccess: the association mask's provider
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business.DmsAccess
{
    internal static class NamespaceDoc
    {
    }
}
