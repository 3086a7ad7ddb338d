/*
 * Turns the business partner type chosen in the company mask (a partner's Satzart: "D" debtors,
 * "K" creditors) into the kinds the master-data system browses; no type browses both.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd
{
    public static class BusinessPartnerTypesParser
    {
        public static BusinessPartnerTypes Parse(string businessPartnerType)
        {
            switch ((businessPartnerType ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "D":
                    return BusinessPartnerTypes.Debitor;
                case "K":
                    return BusinessPartnerTypes.Kreditor;
                default:
                    return BusinessPartnerTypes.Debitor | BusinessPartnerTypes.Kreditor;
            }
        }
    }
}
