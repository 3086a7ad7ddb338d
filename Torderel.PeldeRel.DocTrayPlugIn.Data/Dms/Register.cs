/*
 * An entry of the list IRegister (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Register : IRegister
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
