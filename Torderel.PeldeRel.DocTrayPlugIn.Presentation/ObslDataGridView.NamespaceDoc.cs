/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.ObslDataGridView of the document tray: the tax offices' mask
 * provider imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.ObslDataGridView
{
    internal static class NamespaceDoc
    {
    }
}
