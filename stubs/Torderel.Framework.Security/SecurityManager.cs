/*
 * Stand-in implementation of the host framework's security manager (see ISecurityManager). The
 * host's user management is a sign-in service that is not rebuilt here: the stand-in reports it as
 * not active, so the program runs without user roles.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Security
{
    [Service(typeof(ISecurityManager))]
    public sealed class SecurityManager : ISecurityManager
    {
        public bool IsActive => false;
    }
}
