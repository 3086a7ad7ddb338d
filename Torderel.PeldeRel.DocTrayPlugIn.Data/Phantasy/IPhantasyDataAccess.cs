/*
 * The law files of the law-office system that the index mask reads.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public interface IPhantasyDataAccess
    {
        IList<IBrowseLawfile> ReadLawfiles();

        IList<IComfortAssignment> GetComfortAssignmentsForLawfile(Guid lawfileId);
    }
}
