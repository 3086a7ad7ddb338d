/*
 * A DMS context of the workplace: a document list, which belongs to one user role and is shown
 * under its label.
 */
using Torderel.PeldeRel.Interface.Business.Repository;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IDMSContext
    {
        IUserRole UserRole { get; }

        string Label { get; }
    }
}
