/*
 * A type of business partner (debtor, creditor ...) that the company mask offers: its id (the
 * partners' Satzart) and name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    public interface IBusinessPartnerType
    {
        string ID { get; }

        string Description { get; }
    }
}
