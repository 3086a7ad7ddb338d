/*
 * The namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Globals: the masks' presentation base
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Globals
{
    internal static class NamespaceDoc
    {
    }
}
