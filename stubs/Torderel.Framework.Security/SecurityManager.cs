/*
 * Stand-in implementation of the host framework's security manager (see ISecurityManager). The
 * host's user management is a sign-in service that is not rebuilt here: the stand-in reports it as
 * not active, so the program runs without user roles: extending the principal adds nothing.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Security
{
    [Service(typeof(ISecurityManager))]
    public sealed class SecurityManager : ISecurityManager
    {
        public bool IsActive => false;

        public void ExtendPrincipal(string componentId, string componentName, string version, AuthorizationEntryScope scope)
        {
        }

        /// <summary>Without the user management the thread's principal stays as it is.</summary>
        public System.Security.Principal.IPrincipal CreatePrincipal(bool includeRoles, bool includeRights)
        {
            return System.Threading.Thread.CurrentPrincipal;
        }
    }
}
