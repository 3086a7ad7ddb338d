/*
 * Stand-in for the host's authorization service (Torderel.Framework.Security.Authorization
 * .IAuthorizationService): the resource of a role of a component, and whether the user may use a
 * resource.
 */
namespace Torderel.Framework.Security.Authorization
{
    public interface IAuthorizationService
    {
        string GenerateResourceUriFromRole(string role, string componentId);

        bool IsAllowed(ResourceInfo resource);
    }
}
