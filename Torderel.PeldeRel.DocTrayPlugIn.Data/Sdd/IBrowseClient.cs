/*
 * A tax client of the master-data system as the index mask lists it.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface IBrowseClient
    {
        Guid ID { get; }

        ulong? Number { get; }

        string Name { get; }

        bool IsCentralClient { get; }

        int SortOrder { get; set; }
    }
}
