/*
 * Stand-in for the master-data system's GUID mapping provider (see IIdGuidMappingDataProvider):
 * the GuidIdMapping records of the master-data file (Id, the DMS client id; Guid; System, Sdv or
 * Zmsd) and its companies. ToXml writes them as the client persistence takes them:
 * ArrayOfGuidIdMapping/GuidIdMapping with the elements Id and Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.Sdd.DataProvider
{
    [Service(typeof(IIdGuidMappingDataProvider), AddOnDemand = true)]
    public sealed class IdGuidMappingDataProvider : IIdGuidMappingDataProvider
    {
        public IEnumerable<IGuidIdMapping> GetGuidIdMappingsforSdvClients(CancellationToken cancellationToken)
        {
            return Mappings("Sdv");
        }

        public IEnumerable<IGuidIdMapping> GetGuidIdMappingsforZmsdClients(CancellationToken cancellationToken)
        {
            return Mappings("Zmsd");
        }

        public string ToXml(IEnumerable<IGuidIdMapping> guidIdMappings)
        {
            return new XElement("ArrayOfGuidIdMapping",
                guidIdMappings.Select(mapping => new XElement("GuidIdMapping", new XElement("Id", mapping.Id), new XElement("Guid", mapping.Guid)))).ToString();
        }

        public IEnumerable<ICompany> GetCompanies()
        {
            return new CompanyDataProvider().GetAllCompaniesAndStructures();
        }

        private static List<IGuidIdMapping> Mappings(string system)
        {
            return MasterDataFile.Records("GuidIdMapping")
                                 .Where(record => string.Equals(MasterDataFile.Attribute(record, "System"), system, StringComparison.OrdinalIgnoreCase))
                                 .Select(record => (IGuidIdMapping)new GuidIdMapping(MasterDataFile.Attribute(record, "Guid"), MasterDataFile.Attribute(record, "Id")))
                                 .ToList();
        }

        private sealed class GuidIdMapping : IGuidIdMapping
        {
            public GuidIdMapping(string guid, string id)
            {
                Guid = guid;
                Id = id;
            }

            public string Guid { get; }

            public string Id { get; }
        }
    }
}
