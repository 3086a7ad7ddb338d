/*
 * Stand-in for the host framework's security manager (Torderel.Framework.Security.ISecurityManager):
 * whether the host's user management is active, in which case the thread's principal is a
 * NukoPrincipal; the principal with the rights of components added.
 */
namespace Torderel.Framework.Security
{
    public interface ISecurityManager
    {
        bool IsActive { get; }

        /// <summary>Adds the rights of the component (in the version, for the scope) to the principal the manager creates.</summary>
        void ExtendPrincipal(string componentId, string componentName, string version, AuthorizationEntryScope scope);

        /// <summary>The principal of the user with the rights added so far.</summary>
        System.Security.Principal.IPrincipal CreatePrincipal(bool includeRoles, bool includeRights);
    }
}
