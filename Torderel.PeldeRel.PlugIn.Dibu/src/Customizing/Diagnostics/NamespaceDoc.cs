/*
 * The namespace Torderel.PeldeRel.PlugIn.Dibu.Customizing.Diagnostics: the receipt-booking document management imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Customizing.Diagnostics
{
    internal static class NamespaceDoc
    {
    }
}
