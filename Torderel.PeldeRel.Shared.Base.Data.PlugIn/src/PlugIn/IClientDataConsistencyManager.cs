/*
 * Keeps the values that the clients (N_MANDANT) copy from companies up to date, sets their GUIDs
 * and imports clients from XML.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    public interface IClientDataConsistencyManager
    {
        void RefreshRedundantRelationCompanyAndStructures(int companyId);

        void RefreshRedundantRelationCompaniesAndStructures();

        void UpdateAllClientGuids(string xml, string sysModifyUserName);

        void UpdateAllClientGuids(IEnumerable<IGuidIdMapping> enumerable, string sysModifyUserName);

        void SaveClients(string xml, string sysModifyUserName);
    }
}
