/*
 * Persists the system settings row of the DMS (SYS_TORDEREL).
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface ISysTorderelPersistenceService
    {
        ISysTorderel GetSysTorderel();

        void UpdateSysTorderel(ISysTorderel sysTorderel);

        void UpdateCaseFileSyncDate(DateTime caseFileSyncTime);
    }
}
