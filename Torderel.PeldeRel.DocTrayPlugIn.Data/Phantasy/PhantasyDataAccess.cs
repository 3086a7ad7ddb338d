/*
 * The law files for the tax offices' mask (see IPhantasyDataAccess): the live case files of the DMS
 * database, which the law-office system keeps, by their Guid; the order of a law file as its
 * comfort assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    [Service(typeof(IPhantasyDataAccess))]
    public sealed class PhantasyDataAccess : IPhantasyDataAccess
    {
        /// <summary>
        /// Only rows whose SysIndexState is below this value are read; ReadLiveCaseFiles applies it
        /// for both public methods.
        /// </summary>
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;

        private readonly IDmsDataModelAccessService dataModelAccess;

        [InjectionConstructor]
        public PhantasyDataAccess([ServiceDependency] IDmsDataModelAccessService dataModelAccess)
        {
            this.dataModelAccess = dataModelAccess;
        }

        public IList<IBrowseLawfile> ReadLawfiles()
        {
            // Case files without a Guid are dropped, because the Guid is the law file's ID and the
            // key that GetComfortAssignmentsForLawfile searches by. The list is ordered by project
            // number as text, so "10" sorts before "9". Name joins number, space and partner; a
            // null partner leaves a trailing space.
            return ReadLiveCaseFiles().Where(caseFile => !string.IsNullOrEmpty(caseFile.Guid))
                                      .OrderBy(caseFile => caseFile.ProjectNumber)
                                      .Select(caseFile => (IBrowseLawfile)new BrowseLawfile { ID = caseFile.Guid, Number = caseFile.ProjectNumber, Name = caseFile.ProjectNumber + " " + caseFile.Partner })
                                      .ToList();
        }

        public IList<IComfortAssignment> GetComfortAssignmentsForLawfile(Guid lawfileId)
        {
            // ToString gives the lowercase, hyphenated form, and the comparison below is exact. A
            // case file therefore matches only when its Guid text is stored in that same form.
            string guid = lawfileId.ToString();
            // A case file without an order, or whose order has an empty YearNumber, yields no
            // assignment. The result is empty when nothing matches, and holds one entry per
            // matching live case file.
            return ReadLiveCaseFiles().Where(caseFile => caseFile.Guid == guid && caseFile.Order != null && !string.IsNullOrEmpty(caseFile.Order.YearNumber))
                                      .Select(caseFile => (IComfortAssignment)new ComfortAssignment { YearOfAssignmentAndNumber = caseFile.Order.YearNumber, Name = caseFile.Order.Name, YearOfAssessment = caseFile.Order.AssessmentYear })
                                      .ToList();
        }

        private IEnumerable<ICaseFile> ReadLiveCaseFiles()
        {
            return dataModelAccess.AsDataModelAccess<ICaseFile>().Read(caseFile => caseFile.SysIndexState < FirstJobState);
        }
    }
}
