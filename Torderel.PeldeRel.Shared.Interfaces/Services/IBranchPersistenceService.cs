/*
 * Persists the branches of the companies (N_KZL_NL).
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Reads branches one at a time by filter, Guid or string id, or all branches of a company, and
    /// writes them by insert or save.
    /// </summary>
    public interface IBranchPersistenceService
    {
        void DeleteGuidForBranchMissingCompany();

        /// <summary>
        /// Takes a filter expression over IBranch, as the data model access reads do, but returns a
        /// single branch rather than a sequence.
        /// </summary>
        IBranch GetBranch(Expression<Func<IBranch, bool>> filterExpression);

        IBranch GetBranchByGuid(Guid guid);

        IBranch GetBranchById(string identifier);

        IEnumerable<IBranch> GetBranches(ICompany company);

        /// <summary>
        /// Takes the same company argument as GetBranches but is a separate query.
        /// </summary>
        IEnumerable<IBranch> GetBranchesNonExistentGuids(ICompany company);

        IBranch InsertBranch(IBranch branch);

        IBranch SaveBranch(IBranch branch);
    }
}
