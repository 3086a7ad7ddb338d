/*
 * A business partner (debtor or creditor) of a company: a list entry with its record type
 * (Satzart, the business partner type's id) and its differing (variant) account number.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    public interface IBusinessPartner : IDmsBaseField
    {
        string Satzart { get; }

        string VariantNumber { get; }
    }
}
