/*
 * The session of the archive back end as the archive client has it: the full name of the user
 * who is logged in.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsBackendSessionManager))]
    public sealed class DmsBackendSessionManager : IDmsBackendSessionManager
    {
        public string CurrentUserFullName => ArchiveDocuments.Application.UserFullName;
    }
}
