/*
 * The archive client's session: the suffix of the tenant the user works in. Disposing it leaves
 * the client's login as it is.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(ISaperionSession))]
    public sealed class SaperionSession : ISaperionSession
    {
        public string TenantSuffix => ArchiveDocuments.Application.SysClientSuffix ?? string.Empty;

        public void Dispose()
        {
        }
    }
}
