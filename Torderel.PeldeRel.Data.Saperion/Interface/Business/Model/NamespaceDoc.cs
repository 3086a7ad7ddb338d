/*
 * The namespace Torderel.PeldeRel.Interface.Business.Model: the receipt-booking document manager (026) imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Interface.Business.Model
{
    internal static class NamespaceDoc
    {
    }
}
