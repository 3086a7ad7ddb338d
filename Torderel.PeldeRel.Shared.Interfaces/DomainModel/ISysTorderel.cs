/*
 * The system settings row of the DMS (SYS_TORDEREL), as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ISysTorderel : IDmsBaseDto
    {
        MasterDataSystems MasterDataSystem { get; set; }

        string EmployeeOrder { get; set; }

        DateTime? CaseFileSyncDate { get; set; }

        string Scheme { get; set; }

        string PlaceholderClientIdentifier { get; set; }

        string PlaceholderClientNumber { get; set; }

        string PlaceholderClientName { get; set; }

        string PlaceholderOrderYearNumber { get; set; }

        string PlaceholderOrderName { get; set; }

        bool GuidIdMapping { get; set; }

        DateTime SysTimeStamp { get; set; }
    }
}
