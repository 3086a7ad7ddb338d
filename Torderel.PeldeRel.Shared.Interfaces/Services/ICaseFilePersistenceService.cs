/*
 * Persists the law case files (N_AKTE) and refreshes the client, order and company values they
 * copy.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Reads a single case file by filter, Guid or string number, and inserts or updates it. The
    /// Refresh methods come in pairs: one takes a single client, company, order or case file, and
    /// its plural form takes no argument.
    /// </summary>
    public interface ICaseFilePersistenceService
    {
        ICaseFile GetCaseFile(Expression<Func<ICaseFile, bool>> filterExpression);

        ICaseFile GetCaseFileByGuid(Guid guid);

        ICaseFile GetCaseFileByNumber(string number);

        ICaseFile InsertCaseFile(ICaseFile caseFile);

        void UpdateCaseFile(ICaseFile caseFile);

        void RefreshRedundantRelationClient(IClient client);

        void RefreshRedundantRelationClients();

        void RefreshRedundantRelationCompanyAndStructures(ICompany company);

        void RefreshRedundantRelationCompaniesAndStructures();

        /// <summary>
        /// Takes an IOrder, while the ForCaseFile variant below takes an ICaseFile instead.
        /// </summary>
        void RefreshRedundantRelationOrderForOder(IOrder order);

        void RefreshRedundantRelationOrderForCaseFile(ICaseFile caseFile);

        void RefreshRedundantRelationOrders();

        /// <summary>
        /// Receives the case files as one XML string, together with the name of the modifying user.
        /// </summary>
        void SaveCaseFiles(string xml, string sysModifyUserName);
    }
}
