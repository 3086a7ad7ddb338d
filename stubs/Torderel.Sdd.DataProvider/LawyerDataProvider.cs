/*
 * Stand-in for the master-data system's lawyer data provider (see ILawyerDataProvider): the
 * CaseFile records of the master-data file (with their CaseFileReference, Client, Order, Company and
 * Branch; Active="true" for an active case file; Modified, the time it was changed), the Clerk
 * records (Guid, Number, FirstName, LastName) and the Unit records. A case file is found by the
 * number or register number of its reference. Packages hold the number of case files asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.Sdd.DataProvider
{
    [Service(typeof(ILawyerDataProvider), AddOnDemand = true)]
    public sealed class LawyerDataProvider : ILawyerDataProvider
    {
        public ICaseFile GetCaseFileFilterSpecificCaseFileByRegisterNr(string registerNr)
        {
            return CaseFiles(record => record.Element("CaseFileReference") is XElement reference &&
                                       (MasterDataFile.Attribute(reference, "Number") == registerNr || MasterDataFile.Attribute(reference, "RegisterNumber") == registerNr))
                   .FirstOrDefault();
        }

        public ICaseFile GetCaseFileFilterSpecificCaseFileByGuid(string guid)
        {
            return Guid.TryParse(guid, out var caseFileGuid) ? CaseFiles(record => ClientDataProvider.HasGuid(record, caseFileGuid)).FirstOrDefault() : null;
        }

        public IEnumerable<ICaseFile> GetCaseFilesHavingGuids(IEnumerable<Guid> caseFileGuids, CancellationToken cancellationToken)
        {
            var guids = caseFileGuids.ToList();
            return CaseFiles(record => guids.Any(guid => ClientDataProvider.HasGuid(record, guid)));
        }

        public ICaseFilePackageReader GetCaseFilesAllAsPackages(int packageSize, CancellationToken cancellationToken)
        {
            return new CaseFilePackageReader(CaseFiles(record => true), packageSize);
        }

        public ICaseFilePackageReader GetCaseFilesFilterActiveCaseFilesAsPackages(int packageSize, CancellationToken cancellationToken)
        {
            return new CaseFilePackageReader(CaseFiles(record => MasterDataFile.Flag(record, "Active")), packageSize);
        }

        public ICaseFilePackageReader GetCaseFilesFilterChangedCaseFilesAsPackages(DateTime changedSince, int packageSize, CancellationToken cancellationToken)
        {
            return new CaseFilePackageReader(CaseFiles(record => MasterDataFile.Time(record, "Modified") >= changedSince), packageSize);
        }

        public IEnumerable<IClerk> GetAllClerks(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken)
        {
            return MasterDataFile.Records("Clerk").Select(record => (IClerk)new Clerk(record, formatType)).ToList();
        }

        public IClerk GetClerkByGuid(FormatTypeResponsibleEmployeeOrPartner formatType, Guid clerkGuid)
        {
            return MasterDataFile.Records("Clerk").Where(record => ClientDataProvider.HasGuid(record, clerkGuid))
                                 .Select(record => (IClerk)new Clerk(record, formatType)).FirstOrDefault();
        }

        public IUnit GetUnitByNumber(int unitNumber)
        {
            return GetAllUnits(CancellationToken.None).FirstOrDefault(unit => unit.Number == unitNumber);
        }

        public IEnumerable<IUnit> GetAllUnits(CancellationToken cancellationToken)
        {
            return MasterDataFile.Records("Unit").Select(MasterDataFile.ToDto<IUnit>).ToList();
        }

        private static List<ICaseFile> CaseFiles(Func<XElement, bool> match)
        {
            return MasterDataFile.Records("CaseFile").Where(match).Select(MasterDataFile.ToDto<ICaseFile>).ToList();
        }

        private sealed class Clerk : IClerk
        {
            public Clerk(XElement record, FormatTypeResponsibleEmployeeOrPartner formatType)
            {
                Guid = MasterDataFile.Attribute(record, "Guid");
                Number = int.Parse(MasterDataFile.Attribute(record, "Number") ?? "0");
                string first = MasterDataFile.Attribute(record, "FirstName"), last = MasterDataFile.Attribute(record, "LastName");
                Name = formatType == FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32 ? last + ", " + first : first + " " + last;
            }

            public string Guid { get; }

            public int Number { get; }

            public string Name { get; }
        }

        private sealed class CaseFilePackageReader : ICaseFilePackageReader
        {
            private readonly List<ICaseFile> caseFiles;
            private readonly int packageSize;
            private int next;

            public CaseFilePackageReader(List<ICaseFile> caseFiles, int packageSize)
            {
                this.caseFiles = caseFiles;
                this.packageSize = Math.Max(1, packageSize);
            }

            public IList<ICaseFile> GetFirstPackage()
            {
                next = 0;
                return GetNextPackage();
            }

            public IList<ICaseFile> GetNextPackage()
            {
                if (next >= caseFiles.Count)
                    return null;
                var package = caseFiles.Skip(next).Take(packageSize).ToList();
                next += package.Count;
                return package;
            }

            public int GetTotalCaseFileCount()
            {
                return caseFiles.Count;
            }

            public int GetTotalCaseFileCountNo()
            {
                return caseFiles.Count(caseFile => !string.IsNullOrEmpty(caseFile.CaseFileReference?.Number));
            }

            public void Dispose()
            {
            }
        }
    }
}
