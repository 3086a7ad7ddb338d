/*
 * Stand-in for the identity of a user of the host's user management (Torderel.Framework.Security
 * .NukoIdentity): a named identity with its role.
 */
using System.Security.Principal;

namespace Torderel.Framework.Security
{
    public sealed class NukoIdentity : GenericIdentity
    {
        public NukoIdentity(string name, NukoBuiltInRole userRole) : base(name, "Nuko")
        {
            UserRole = userRole;
        }

        public NukoBuiltInRole UserRole { get; }
    }
}
