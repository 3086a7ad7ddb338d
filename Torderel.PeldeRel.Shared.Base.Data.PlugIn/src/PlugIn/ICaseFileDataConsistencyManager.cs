/*
 * Keeps the values that the case files (N_AKTE) copy from companies, clients and orders up to
 * date, imports case files from XML and removes duplicate units.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    public interface ICaseFileDataConsistencyManager
    {
        void RefreshRedundantRelationCompanyAndStructures(int companyId);

        void RefreshRedundantRelationCompaniesAndStructures();

        void RefreshRedundantRelationClient(string clientId);

        void RefreshRedundantRelationClients();

        void RefreshRedundantRelationOrderForNumber(string number);

        void RefreshRedundantRelationOrderForYearNumber(string yearNumber);

        void RefreshRedundantRelationOrders();

        void SaveCaseFiles(string xml, string sysModifyUserName);

        void DeleteDuplicateUnitsByNumber();
    }
}
