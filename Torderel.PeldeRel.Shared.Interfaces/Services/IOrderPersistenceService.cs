/*
 * Persists the orders (N_AUFTRAG) and refreshes the client, company and case-file values they
 * copy.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Reads one order by a filter expression, by its year number or through GetAdvocateDefault,
    /// inserts and updates single orders, and saves orders handed over as XML with the modifying
    /// user's name. Its refresh methods come in pairs: one call for a given company, client or case
    /// file, and one without argument.
    /// </summary>
    public interface IOrderPersistenceService
    {
        IOrder GetAdvocateDefault();

        IOrder GetOrder(Expression<Func<IOrder, bool>> filterExpression);

        IOrder GetOrderByYearNumber(string yearNumber);

        IOrder InsertOrder(IOrder order);

        void UpdateOrder(IOrder order);

        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();

        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();

        void RefreshRelationToCaseFile(ICaseFile caseFile);

        void RefreshRelationToCaseFiles();

        void SaveOrders(string xml, string sysModifyUserName);
    }
}
