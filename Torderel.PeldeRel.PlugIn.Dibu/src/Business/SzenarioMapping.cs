/*
 * Turns a workplace context number from 1 to 8 into a receipt id and a document id, and turns
 * those ids into an archive type name and an active object key. Every id the two context methods
 * return is a key in the matching archive and object-key tables, so the lookups can be chained:
 * context 5 gives receipt id "207", then "Belege.DibuRP" and "Firma". Each call builds a new
 * dictionary, and an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.PlugIn.Dibu.Business
{
    public class SzenarioMapping
    {
        public static string GetBelegArchivTypMapping(string id)
        {
            var mapping = new Dictionary<string, string>();
            mapping.Add("206", "Belege.Dibu");
            mapping.Add("207", "Belege.DibuRP");
            mapping.Add("208", "Belege.Dibu");
            mapping.Add("209", "Belege.Dibu");

            return mapping[id];
        }

        /// <summary>
        /// Only "133" selects the RP archive type, and only "413" selects the BO type.
        /// </summary>
        public static string GetDokumenteArchivTypMapping(string id)
        {
            var mapping = new Dictionary<string, string>();
            mapping.Add("128", "Dokumente.Dibu");
            mapping.Add("133", "Dokumente.DibuRP");
            mapping.Add("134", "Dokumente.Dibu");
            mapping.Add("135", "Dokumente.Dibu");
            mapping.Add("413", "Dokumente.BO.Dibu");

            return mapping[id];
        }

        public static string GetBelegActiveObjectKeyMapping(string id)
        {
            var mapping = new Dictionary<string, string>();
            mapping.Add("206", "Mandant");
            mapping.Add("207", "Firma");
            mapping.Add("208", "Firma");
            mapping.Add("209", "Kommune");

            return mapping[id];
        }

        /// <summary>
        /// For each context the receipt and document chains give the same key; context 7, for
        /// example, gives Kommune through both "209" and "134".
        /// </summary>
        public static string GetDokumenteActiveObjectKeyMapping(string id)
        {
            var mapping = new Dictionary<string, string>();
            mapping.Add("128", "Mandant");
            mapping.Add("133", "Firma");
            mapping.Add("134", "Kommune");
            mapping.Add("135", "Firma");
            mapping.Add("413", "Mandant");

            return mapping[id];
        }

        /// <summary>
        /// Context 6 returns null instead of throwing, and passing that null on to the receipt
        /// lookups throws ArgumentNullException from the dictionary.
        /// </summary>
        public static string SzenarioBelegeAPKontextMapping(int id)
        {
            var mapping = new Dictionary<int, string>();
            mapping.Add(1, "206");
            mapping.Add(2, "206");
            mapping.Add(3, "206");
            mapping.Add(4, "206");
            mapping.Add(5, "207");
            mapping.Add(6, null);
            mapping.Add(7, "209");
            mapping.Add(8, "208");

            return mapping[id];
        }

        public static string SzenarioDokumenteAPKontextMapping(int id)
        {
            var mapping = new Dictionary<int, string>();
            mapping.Add(1, "128");
            mapping.Add(2, "128");
            mapping.Add(3, "128");
            mapping.Add(4, "128");
            mapping.Add(5, "133");
            mapping.Add(6, "413");
            mapping.Add(7, "134");
            mapping.Add(8, "135");

            return mapping[id];
        }
    }
}
