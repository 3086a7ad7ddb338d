/*
 * The session of the archive client: the suffix of the tenant (client) the user works in, which
 * the archive's table names carry; empty without tenants. Disposing it releases the session view,
 * not the client's login.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionSession : IDisposable
    {
        string TenantSuffix { get; }
    }
}
