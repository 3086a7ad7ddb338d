/*
 * An entry of the list IBenutzer (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Benutzer : IBenutzer
    {
        public string ID { get; set; }

        public string Longname { get; set; }

        public string Number { get; set; }
    }
}
