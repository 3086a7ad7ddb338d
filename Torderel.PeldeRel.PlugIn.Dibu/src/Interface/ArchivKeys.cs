/*
 * Holds the two archive names that start the scenario mapping's archive type names.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public static class ArchivKeys
    {
        public const string Dokumente = "Dokumente";

        public const string Belege = "Belege";
    }
}
