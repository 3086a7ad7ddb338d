/*
 * A topic rule (see IBetreffKnigge), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class BetreffKnigge : IBetreffKnigge
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
