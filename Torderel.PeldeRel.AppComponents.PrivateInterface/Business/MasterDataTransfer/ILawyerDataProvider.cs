/*
 * Reads the lawyer data of the master-data system: case files (one by register number or GUID,
 * those with the given GUIDs, or all, the active or the changed ones in packages), the clerks
 * (employees and partners, their names in the given format) and the units (subject areas).
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface ILawyerDataProvider
    {
        ICaseFile GetCaseFileFilterSpecificCaseFileByRegisterNr(string registerNr);

        ICaseFile GetCaseFileFilterSpecificCaseFileByGuid(string guid);

        IEnumerable<ICaseFile> GetCaseFilesHavingGuids(IEnumerable<Guid> caseFileGuids, CancellationToken cancellationToken);

        ICaseFilePackageReader GetCaseFilesAllAsPackages(int packageSize, CancellationToken cancellationToken);

        ICaseFilePackageReader GetCaseFilesFilterActiveCaseFilesAsPackages(int packageSize, CancellationToken cancellationToken);

        ICaseFilePackageReader GetCaseFilesFilterChangedCaseFilesAsPackages(DateTime changedSince, int packageSize, CancellationToken cancellationToken);

        IEnumerable<IClerk> GetAllClerks(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken);

        IClerk GetClerkByGuid(FormatTypeResponsibleEmployeeOrPartner formatType, Guid clerkGuid);

        IUnit GetUnitByNumber(int unitNumber);

        IEnumerable<IUnit> GetAllUnits(CancellationToken cancellationToken);
    }
}
