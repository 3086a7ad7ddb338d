/*
 * The archive's datastore: hands out the next free archive numbers (document or receipt numbers)
 * of an archive table.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    public interface IDmsDatastoreManagementService
    {
        /// <summary>False when the datastore could not give the numbers.</summary>
        bool GetArchiveNumbers(string archive, int count, out IReadOnlyCollection<string> numbers);
    }
}
