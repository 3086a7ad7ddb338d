/*
 * The status values of the DMS: the names of a status reference table (N_BELEG_STATUS,
 * N_DOKU_STATUS, N_BO_DOKU_STATUS) that may be set on documents.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Interface.Data.Status
{
    public interface IDMSStatusController
    {
        /// <param name="tableName">The reference table, with or without the schema "dbo.".</param>
        IList<string> GetStatusFromReferenceTable(string tableName);
    }
}
