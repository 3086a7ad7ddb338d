/*
 * An entry of the list IPrioritaet (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Prioritaet : IPrioritaet
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
