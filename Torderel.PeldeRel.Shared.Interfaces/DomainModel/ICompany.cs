/*
 * A company (Unternehmen, N_KZL_UNTERNEHMEN).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICompany : IDmsBaseDto
    {
        int Identifier { get; }

        string Number { get; }

        string Name { get; }
    }
}
