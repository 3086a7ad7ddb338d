/*
 * An entry of the list IAktenzeichen (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Aktenzeichen : IAktenzeichen
    {
        public string ReferenceNumber { get; set; }

        public string Description { get; set; }

        public string AreaNumber { get; set; }

        public string Area { get; set; }

        public string AdditionalInformation { get; set; }

        public string Year { get; set; }
    }
}
