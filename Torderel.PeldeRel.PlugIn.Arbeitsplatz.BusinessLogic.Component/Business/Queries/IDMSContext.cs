/*
 * A DMS context of the workplace: a document list, which belongs to one user role and is shown
 * under its label, listing the documents of its archive table.
 */
using Torderel.PeldeRel.Interface.Business.Repository;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IDMSContext
    {
        int ID { get; }

        IUserRole UserRole { get; }

        string Label { get; }

        /// <summary>The archive table (I_ARCHIV, I_BELEG, I_KAMMER) whose documents the context lists.</summary>
        string IndexTableName { get; }
    }
}
