/*
 * A tax client of the master-data system.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ITaxClient
    {
        Guid ID { get; }

        ulong? Number { get; }

        string Name { get; }
    }
}
