/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.TablePanel of the document tray: the tax offices' mask
 * provider imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.TablePanel
{
    internal static class NamespaceDoc
    {
    }
}
