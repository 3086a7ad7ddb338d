/*
 * A state of a record (see IBelegStatus), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class BelegStatus : IBelegStatus
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
