/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.StatusLabelOc of the document tray: the tax offices' mask
 * provider imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.StatusLabelOc
{
    internal static class NamespaceDoc
    {
    }
}
