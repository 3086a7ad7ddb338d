/*
 * A law file as the law-office data access reads it (see IBrowseLawfile).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public class BrowseLawfile : IBrowseLawfile
    {
        public string ID { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }
    }
}
