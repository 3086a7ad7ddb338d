/*
 * Stand-in: one level of a document's filing (area, folder, register or compartment) by id and
 * name.
 */
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSAblage
    {
        public string Id { get; set; }

        public string Bezeichnung { get; set; }
    }
}
