/*
 * The reference of a case file: its number, court reference and rubrum.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICaseFileReference : IDmsBaseDto
    {
        string Number { get; }

        string Reference { get; }

        string Rubrum { get; }
    }
}
