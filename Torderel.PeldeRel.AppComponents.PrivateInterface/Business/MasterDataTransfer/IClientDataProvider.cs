/*
 * Reads the clients of the master-data system, their names written in the given format of the
 * responsible employee or partner: all of them, those with a performance lawyer, those with the
 * given GUIDs, or one by its GUID or number (null when there is none); and the client groups of
 * clients (by client GUID).
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IClientDataProvider
    {
        IClient GetClientByGuid(FormatTypeResponsibleEmployeeOrPartner formatType, Guid clientGuid);

        IClient GetClientByNumber(FormatTypeResponsibleEmployeeOrPartner formatType, string clientNumber);

        IEnumerable<IClient> GetAllClients(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken);

        IEnumerable<IClient> GetAllClientsHavingPerformanceLawyer(FormatTypeResponsibleEmployeeOrPartner formatType, CancellationToken cancellationToken);

        IEnumerable<IClient> GetClientsHavingGuids(FormatTypeResponsibleEmployeeOrPartner formatType, IEnumerable<Guid> clientGuids, CancellationToken cancellationToken);

        IClientGroupForClient GetClientGroup(Guid clientGuid);

        IEnumerable<IClientGroupForClient> GetAllClientGroups(CancellationToken cancellationToken);

        IEnumerable<IClientGroupForClient> GetClientGroupsHavingGuids(IEnumerable<Guid> clientGuids, CancellationToken cancellationToken);
    }
}
