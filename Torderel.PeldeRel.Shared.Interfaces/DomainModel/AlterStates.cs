/*
 * The states of a data transfer object, which the data layer sets and removes as the object is
 * created, read, changed and written: Unchanged is no state at all; IN_DB marks an object stored
 * in the database, so that saving it updates instead of inserting it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    [Flags]
    public enum AlterStates
    {
        Unchanged = 0,
        Created = 1,
        Loaded = 2,
        IN_DB = 4,
        MARKED_FOR_MODIFICATION = 8,
        MARKED_FOR_DELETION = 16
    }
}
