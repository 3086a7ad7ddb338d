/*
 * An entry of the list ILehrgang (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Lehrgang : ILehrgang
    {
        public string ID { get; set; }

        public string ShortID { get; set; }

        public string Year { get; set; }

        public string Description { get; set; }
    }
}
