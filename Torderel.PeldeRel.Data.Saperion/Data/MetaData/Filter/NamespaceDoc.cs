/*
 * The namespace Torderel.PeldeRel.Data.MetaData.Filter: the receipt-booking document manager (026) imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Data.MetaData.Filter
{
    internal static class NamespaceDoc
    {
    }
}
