/*
 * Filters the comfort assignments of a client that the index mask offers.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IComfortAssignmentFilter
    {
        IComfortAssignment FilterComfortAssignment(IList<IComfortAssignment> assignments, int? yearOfAssessment, string topicRule);
    }
}
