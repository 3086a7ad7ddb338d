/*
 * An entry of the list IBetreff (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Betreff : IBetreff
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
