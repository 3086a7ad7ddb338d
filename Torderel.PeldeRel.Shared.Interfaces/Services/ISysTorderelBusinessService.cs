/*
 * Derives settings from the system settings row.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface ISysTorderelBusinessService
    {
        FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner(ISysTorderel sysTorderel);
    }
}
