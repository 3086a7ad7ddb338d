/*
 * An entry of a company's list (see IDmsBaseField), as the data access reads it.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class DmsBaseField : IDmsBaseField
    {
        public string ID { get; set; }

        public string Number { get; set; }

        public string Description { get; set; }

        public string MandantNr { get; set; }
    }
}
