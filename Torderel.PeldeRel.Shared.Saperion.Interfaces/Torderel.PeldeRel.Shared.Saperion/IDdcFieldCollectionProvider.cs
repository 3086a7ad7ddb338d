/*
 * Gives the fields (DDC fields) of an archive, by the archive's name; null for an archive it does
 * not know.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDdcFieldCollectionProvider
    {
        IEnumerable<IDdcField> GetFieldCollection(string archiveName);
    }
}
