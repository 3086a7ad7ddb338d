/*
 * The data of the master-data system (SDD) that the index masks read.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ISddDataAccess
    {
        IList<IBrowseClient> ReadClients();

        ITaxClient Find(Guid clientId);

        IList<IDmsBaseField> ReadCompanyForClient(string clientId);
    }
}
