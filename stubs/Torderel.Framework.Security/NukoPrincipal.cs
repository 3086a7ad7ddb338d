/*
 * Stand-in for the principal of a user of the host's user management (Torderel.Framework.Security
 * .NukoPrincipal), set as the thread's principal while the user management is active.
 */
using System.Security.Principal;

namespace Torderel.Framework.Security
{
    public sealed class NukoPrincipal : GenericPrincipal
    {
        public NukoPrincipal(NukoIdentity identity) : base(identity, new[] { identity.UserRole.ToString() })
        {
            Identity = identity;
        }

        public new NukoIdentity Identity { get; }

        /// <summary>
        /// Whether the user may use the application of the component. The stand-in's user
        /// management keeps no rights per application, so every user may use every one.
        /// </summary>
        public bool ApplicationAccessAllowed(string componentId)
        {
            return true;
        }
    }
}
