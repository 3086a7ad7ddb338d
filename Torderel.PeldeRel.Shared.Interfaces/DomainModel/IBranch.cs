/*
 * A branch (Niederlassung, N_KZL_NL) of the company.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IBranch : IDmsBaseDto
    {
        string Identifier { get; }

        string Number { get; }

        string Name { get; }
    }
}
