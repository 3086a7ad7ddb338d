/*
 * The settings of the DMS that the system settings row gives: the master-data system, the name
 * format and the placeholder client and order.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IConfigurationService
    {
        ISysTorderel GetSysTorderel();

        bool IsMasterDataSystemEoClassic();

        bool IsMasterDataSystemEoComfort();

        FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner();

        AdvocateDefaultClient GetAdvocateDefaultClient();

        AdvocateDefaultOrder GetAdvocateDefaultOrder();
    }
}
