/*
 * Defines three string codes for documents, receipts and the Kammer entry.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public static class DDCKeys
    {
        public const string Dokumente = "I_ARCHIV";

        public const string Belege = "I_BELEG";

        public const string Kammer = "I_KAMMER";
    }
}
