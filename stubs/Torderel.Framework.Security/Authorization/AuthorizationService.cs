/*
 * Stand-in implementation of the host's authorization service (see IAuthorizationService), a
 * service of the root work item. The host's user management, which keeps the rights of roles, is
 * not rebuilt: the workplace's user is its administrator (see the workplace stand-in), who may use
 * every resource.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Security.Authorization
{
    [Service(typeof(IAuthorizationService))]
    public sealed class AuthorizationService : IAuthorizationService
    {
        public string GenerateResourceUriFromRole(string role, string componentId)
        {
            return "nuko://" + componentId + "/role/" + role;
        }

        public bool IsAllowed(ResourceInfo resource)
        {
            return resource != null;
        }
    }
}
