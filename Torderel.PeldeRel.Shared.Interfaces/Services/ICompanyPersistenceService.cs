/*
 * Persists the companies (N_KZL_UNTERNEHMEN) with their branches, subject groups and cost centres.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface ICompanyPersistenceService
    {
        ICompany FillStructures(ICompany company);

        ICompany GetCompany(Expression<Func<ICompany, bool>> filterExpression);

        ICompany GetCompanyByGuid(Guid guid);

        ICompany GetCompanyById(int identifier);

        ICompany InsertCompany(ICompany company);

        void UpdateCompany(ICompany company);
    }
}
