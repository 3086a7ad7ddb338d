/*
 * An entry of the list IMandant (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Mandant : IMandant
    {
        public string ID { get; set; }

        public string Number { get; set; }

        public string Description { get; set; }
    }
}
