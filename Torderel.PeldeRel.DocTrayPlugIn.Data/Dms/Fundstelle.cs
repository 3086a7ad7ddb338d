/*
 * An entry of the list IFundstelle (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Fundstelle : IFundstelle
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
