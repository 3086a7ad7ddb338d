/*
 * A case file (Akte, N_AKTE) with its reference, partner, project, unit and accounting clerk.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICaseFile : IDmsBaseDto
    {
        string Guid { get; }

        ICaseFileReference CaseFileReference { get; }

        string Partner { get; }

        string ProjectNumber { get; }

        string UnitName { get; }

        string AccountingClerkName { get; }

        int? AccountingClerkNumber { get; }
    }
}
