/*
 * A client (Mandant, N_MANDANT) with its branch, subject group and company.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IClient : IDmsBaseDto
    {
        string Identifier { get; }

        string Number { get; }

        string Name { get; }

        string Group { get; }

        IBranch Branch { get; }

        ISubjectGroup SubjectGroup { get; }

        ICompany Company { get; }
    }
}
