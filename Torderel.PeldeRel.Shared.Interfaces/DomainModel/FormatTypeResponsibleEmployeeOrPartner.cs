/*
 * How the name of a responsible employee or partner is written: FormatTypeV30 first name first,
 * FormatTypeV32 last name first.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public enum FormatTypeResponsibleEmployeeOrPartner
    {
        FormatTypeV30,
        FormatTypeV32
    }
}
