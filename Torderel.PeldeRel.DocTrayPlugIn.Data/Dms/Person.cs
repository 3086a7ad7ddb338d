/*
 * An entry of the list IPerson (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Person : IPerson
    {
        public string ID { get; set; }

        public string ShortID { get; set; }

        public string Description { get; set; }
    }
}
