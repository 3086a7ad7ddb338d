/*
 * Persists the cost centres of the companies (N_KZL_KST).
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Follows the same shape as the branch service: one cost centre by filter, Guid or string id,
    /// the cost centres of a company, and insert or save.
    /// </summary>
    public interface ICostCentrePersistenceService
    {
        ICostCentre GetCostCentre(Expression<Func<ICostCentre, bool>> filterExpression);

        ICostCentre GetCostCentreByGuid(Guid guid);

        ICostCentre GetCostCentreById(string identifier);

        IEnumerable<ICostCentre> GetCostCentres(ICompany company);

        IEnumerable<ICostCentre> GetCostCentresNonExistentGuids(ICompany company);

        ICostCentre InsertCostCentre(ICostCentre costCentre);

        ICostCentre SaveCostCentre(ICostCentre costCentre);
    }
}
