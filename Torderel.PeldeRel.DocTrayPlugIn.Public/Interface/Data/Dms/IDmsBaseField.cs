/*
 * An entry of a list of the index masks (business partner, account, cost centre, article, order
 * file ...): its id, number, name and the number of the company (Mandant) it belongs to.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    public interface IDmsBaseField
    {
        string ID { get; }

        string Number { get; }

        string Description { get; }

        string MandantNr { get; }
    }
}
