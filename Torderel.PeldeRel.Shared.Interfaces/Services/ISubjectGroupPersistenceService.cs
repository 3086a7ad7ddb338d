/*
 * Persists the subject groups of the companies (N_KZL_SACHGEBIET).
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Reads one subject group by a filter expression, by GUID or by identifier, lists a company's
    /// subject groups directly or through GetSubjectGroupsNonExistentGuids, and inserts or saves a
    /// subject group. Both of those calls return a subject group.
    /// </summary>
    public interface ISubjectGroupPersistenceService
    {
        ISubjectGroup GetSubjectGroup(Expression<Func<ISubjectGroup, bool>> filterExpression);

        ISubjectGroup GetSubjectGroupByGuid(Guid guid);

        ISubjectGroup GetSubjectGroupById(string identifier);

        IEnumerable<ISubjectGroup> GetSubjectGroups(ICompany company);

        IEnumerable<ISubjectGroup> GetSubjectGroupsNonExistentGuids(ICompany company);

        ISubjectGroup InsertSubjectGroup(ISubjectGroup subjectGroup);

        ISubjectGroup SaveSubjectGroup(ISubjectGroup subjectGroup);
    }
}
