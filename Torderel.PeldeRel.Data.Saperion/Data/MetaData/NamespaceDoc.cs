/*
 * The namespace Torderel.PeldeRel.Data.MetaData: the receipt-booking document manager and scenario (026) imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Data.MetaData
{
    internal static class NamespaceDoc
    {
    }
}
