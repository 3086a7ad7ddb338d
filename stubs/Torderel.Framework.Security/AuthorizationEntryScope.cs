/*
 * Stand-in for whose rights a component's authorization entries extend
 * (Torderel.Framework.Security.AuthorizationEntryScope).
 */
namespace Torderel.Framework.Security
{
    public enum AuthorizationEntryScope
    {
        Caller,
        Process
    }
}
