/*
 * Reads the mappings of client ids to GUIDs from the master-data system (SDV or ZMSD clients) and
 * writes them as the XML that the client persistence takes to set all client GUIDs at once; reads
 * the companies of the master-data system.
 */
using System.Collections.Generic;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IIdGuidMappingDataProvider
    {
        IEnumerable<IGuidIdMapping> GetGuidIdMappingsforSdvClients(CancellationToken cancellationToken);

        IEnumerable<IGuidIdMapping> GetGuidIdMappingsforZmsdClients(CancellationToken cancellationToken);

        string ToXml(IEnumerable<IGuidIdMapping> guidIdMappings);

        IEnumerable<ICompany> GetCompanies();
    }
}
