/*
 * A subject group (Sachgebiet, N_KZL_SACHGEBIET) of the company.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ISubjectGroup : IDmsBaseDto
    {
        string Identifier { get; }

        string Number { get; }

        string Name { get; }
    }
}
