/*
 * Keeps the values that the orders (N_AUFTRAG) copy from companies, clients and case files up to
 * date and imports orders from XML.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    public interface IOrderDataConsistencyManager
    {
        void RefreshRedundantRelationCompanyAndStructures(int companyId);

        void RefreshRedundantRelationCompaniesAndStructures();

        void RefreshRedundantRelationClient(string clientId);

        void RefreshRedundantRelationClients();

        void RefreshRelationToCaseFile(string number);

        void RefreshRelationToCaseFiles();

        void SaveOrders(string xml, string sysModifyUserName);
    }
}
