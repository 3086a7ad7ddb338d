/*
 * The namespace PeldeRel.Dokumentekorb.Globals of the document tray: the masks' presentation base
 * imports it, but names no type of it.
 */
namespace PeldeRel.Dokumentekorb.Globals
{
    internal static class NamespaceDoc
    {
    }
}
