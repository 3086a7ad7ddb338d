/*
 * An entry of the list IDocumentStatus (see there), as the data access reads it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class DocumentStatus : IDocumentStatus
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
