/*
 * An entry of the list IZugriffsliste (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Zugriffsliste : IZugriffsliste
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
