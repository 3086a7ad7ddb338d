/*
 * Stand-in for the host framework's security manager (Torderel.Framework.Security.ISecurityManager):
 * whether the host's user management is active, in which case the thread's principal is a
 * NukoPrincipal.
 */
namespace Torderel.Framework.Security
{
    public interface ISecurityManager
    {
        bool IsActive { get; }
    }
}
