/*
 * The comfort assignments of the DMS database that the tax offices' index mask offers.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
    public interface IAssignmentDataAccess
    {
        IList<IComfortAssignment> GetComfortAssignmentsForClient(string clientNumber, string yearOfAssessment);

        IList<IComfortAssignment> GetCompanyAssignments(string companyNumber);
    }
}
