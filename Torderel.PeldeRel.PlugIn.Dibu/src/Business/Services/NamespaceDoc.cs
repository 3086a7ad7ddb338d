/*
 * The namespace Torderel.PeldeRel.PlugIn.Dibu.Business.Services: the receipt-booking document management imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Business.Services
{
    internal static class NamespaceDoc
    {
    }
}
