/*
 * An entry of the list IBereich (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Bereich : IBereich
    {
        public string ID { get; set; }

        public string Description { get; set; }

        public string Description_Dms { get; set; }
    }
}
