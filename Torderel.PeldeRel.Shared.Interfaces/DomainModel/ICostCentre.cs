/*
 * A cost centre (Kostenstelle, N_KZL_KST) of a company.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICostCentre : IDmsBaseDto
    {
        string Identifier { get; }

        string Number { get; }

        string Name { get; }

        ICompany Company { get; }
    }
}
