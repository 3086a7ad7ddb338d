/*
 * An entry of the list IEreignis (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Ereignis : IEreignis
    {
        public string ID { get; set; }

        public string Shortname { get; set; }

        public string Description { get; set; }

        public string Year { get; set; }

        public string Committee { get; set; }

        public string Type { get; set; }
    }
}
