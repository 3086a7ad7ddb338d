/*
 * The tax clients for the tax offices' mask (see ISddDataAccess): the live clients of the DMS
 * database, which the master-data system keeps, by number; a client by its Guid; the company of a
 * client.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    [Service(typeof(ISddDataAccess))]
    public sealed class SddDataAccess : ISddDataAccess
    {
        /// <summary>
        /// Rows at or above this SysIndexState are left out by ReadLiveClients, so every public
        /// method sees only live clients.
        /// </summary>
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;

        private readonly IDmsDataModelAccessService dataModelAccess;

        [InjectionConstructor]
        public SddDataAccess([ServiceDependency] IDmsDataModelAccessService dataModelAccess)
        {
            this.dataModelAccess = dataModelAccess;
        }

        public IList<IBrowseClient> ReadClients()
        {
            // Sorting uses the parsed number, not the text, so 42 comes before 100. Clients whose
            // number did not parse have a null Number and sort first.
            return ReadLiveClients().Select(client => (IBrowseClient)ToBrowseClient(client)).OrderBy(client => client.Number).ToList();
        }

        public ITaxClient Find(Guid clientId)
        {
            // Each client's Guid text is parsed before comparing, so differences of case or braces
            // in the stored text do not matter. A client whose text does not parse compares as
            // Guid.Empty. Returns null when nothing matches.
            return ReadLiveClients().Where(client => ParseGuid(client.Guid) == clientId).Select(ToBrowseClient).FirstOrDefault();
        }

        public IList<IDmsBaseField> ReadCompanyForClient(string clientId)
        {
            // The stored Guid is normalised by parsing and ToString, so clientId must be in
            // lowercase, hyphenated form to match. Clients without a company are skipped. The
            // company's Identifier becomes text with the invariant culture.
            return ReadLiveClients().Where(client => ParseGuid(client.Guid).ToString() == clientId && client.Company != null)
                                    .Select(client => (IDmsBaseField)new DmsBaseField { ID = Convert.ToString(client.Company.Identifier, CultureInfo.InvariantCulture), Number = client.Company.Number, Description = client.Company.Name })
                                    .ToList();
        }

        private IEnumerable<IClient> ReadLiveClients()
        {
            return dataModelAccess.AsDataModelAccess<IClient>().Read(client => client.SysIndexState < FirstJobState);
        }

        /// <summary>
        /// IsCentralClient and SortOrder keep their defaults, false and 0.
        /// </summary>
        private static BrowseClient ToBrowseClient(IClient client)
        {
            ulong number;
            // Number is null when the client's number text is not an unsigned integer, for example
            // "" or "-5".
            return new BrowseClient
                   {
                       ID = ParseGuid(client.Guid),
                       Number = ulong.TryParse(client.Number, out number) ? number : (ulong?)null,
                       Name = client.Name
                   };
        }

        private static Guid ParseGuid(string text)
        {
            Guid guid;
            // Null, empty or malformed text gives Guid.Empty.
            return Guid.TryParse(text, out guid) ? guid : Guid.Empty;
        }
    }
}
