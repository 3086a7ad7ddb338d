/*
 * The namespace Torderel.PeldeRel.Data.Saperion.DisplayFormat: the receipt-booking document manager (026) imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Data.Saperion.DisplayFormat
{
    internal static class NamespaceDoc
    {
    }
}
