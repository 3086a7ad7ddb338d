/*
 * A client (Mandant) of the DMS as the index masks list it: its id, number and name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IMandant
    {
        string ID { get; }

        string Number { get; }

        string Description { get; }
    }
}
