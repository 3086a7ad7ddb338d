/*
 * Persists the court file references of the case files (N_RA_GER_AZ).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface ICaseFileReferencePersistenceService
    {
        ICaseFileReference GetCaseFileReferenceByNumberReference(string numberReference);

        ICaseFileReference InsertCaseFileReference(ICaseFileReference caseFileReference);

        void UpdateCaseFileReference(ICaseFileReference caseFileReference);
    }
}
