/*
 * A tax client as the SDD data access reads it (see IBrowseClient, ITaxClient).
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public class BrowseClient : IBrowseClient, ITaxClient
    {
        public Guid ID { get; set; }

        public ulong? Number { get; set; }

        public string Name { get; set; }

        public bool IsCentralClient { get; set; }

        public int SortOrder { get; set; }
    }
}
