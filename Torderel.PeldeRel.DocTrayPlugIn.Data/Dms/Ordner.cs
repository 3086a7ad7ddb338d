/*
 * An entry of the list IOrdner (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Ordner : IOrdner
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
