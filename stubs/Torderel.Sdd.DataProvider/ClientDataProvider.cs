/*
 * Stand-in for the master-data system's client data provider (see IClientDataProvider): the Client
 * records of the master-data file; a client with PerformanceLawyer="true" has a performance
 * lawyer; the client group of a client is its Group.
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
    [Service(typeof(IClientDataProvider), AddOnDemand = true)]
    public sealed class ClientDataProvider : IClientDataProvider
    {
        public IClient GetClientByGuid(FormatTypeResponsibleEmployeeOrPartner formatType, Guid clientGuid)
        {
            return Clients(record => HasGuid(record, clientGuid)).FirstOrDefault();
        }

        public IClient GetClientByNumber(FormatTypeResponsibleEmployeeOrPartner formatType, string clientNumber)
        {
            return Clients(record => MasterDataFile.Attribute(record, "Number") == clientNumber).FirstOrDefault();
        }

        public IEnumerable<IClient> GetAllClients(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken)
        {
            return Clients(record => true);
        }

        public IEnumerable<IClient> GetAllClientsHavingPerformanceLawyer(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken)
        {
            return Clients(record => MasterDataFile.Flag(record, "PerformanceLawyer"));
        }

        public IEnumerable<IClient> GetClientsHavingGuids(FormatTypeResponsibleEmployeeOrPartner formatType, IEnumerable<Guid> clientGuids, CancellationToken cancellationToken)
        {
            var guids = clientGuids.ToList();
            return Clients(record => guids.Any(guid => HasGuid(record, guid)));
        }

        public IClientGroupForClient GetClientGroup(Guid clientGuid)
        {
            return Groups(record => HasGuid(record, clientGuid)).FirstOrDefault();
        }

        public IEnumerable<IClientGroupForClient> GetAllClientGroups(CancellationToken cancellationToken)
        {
            return Groups(record => true);
        }

        public IEnumerable<IClientGroupForClient> GetClientGroupsHavingGuids(IEnumerable<Guid> clientGuids, CancellationToken cancellationToken)
        {
            var guids = clientGuids.ToList();
            return Groups(record => guids.Any(guid => HasGuid(record, guid)));
        }

        internal static bool HasGuid(XElement record, Guid guid)
        {
            return Guid.TryParse(MasterDataFile.Attribute(record, "Guid"), out var recordGuid) && recordGuid == guid;
        }

        private static List<IClient> Clients(Func<XElement, bool> match)
        {
            return MasterDataFile.Records("Client").Where(match).Select(MasterDataFile.ToDto<IClient>).ToList();
        }

        private static List<IClientGroupForClient> Groups(Func<XElement, bool> match)
        {
            return MasterDataFile.Records("Client")
                                 .Where(record => !string.IsNullOrEmpty(MasterDataFile.Attribute(record, "Group")) && match(record))
                                 .Select(record => (IClientGroupForClient)new ClientGroupForClient(MasterDataFile.Attribute(record, "Guid"), MasterDataFile.Attribute(record, "Group")))
                                 .ToList();
        }

        private sealed class ClientGroupForClient : IClientGroupForClient
        {
            public ClientGroupForClient(string guid, string name)
            {
                Guid = guid;
                Name = name;
            }

            public string Guid { get; }

            public string Name { get; }
        }
    }
}
