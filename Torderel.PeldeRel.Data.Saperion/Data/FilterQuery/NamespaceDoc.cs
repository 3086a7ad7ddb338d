/*
 * The namespace Torderel.PeldeRel.Data.FilterQuery: the receipt-booking scenario (026) imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Data.FilterQuery
{
    internal static class NamespaceDoc
    {
    }
}
