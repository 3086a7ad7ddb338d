/*
 * A state of a contract (see IVertragStatus), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class VertragStatus : IVertragStatus
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
