/*
 * Stand-in for the roles of the host's user management (Torderel.Framework.Security
 * .NukoBuiltInRole), as the parts name them.
 */
namespace Torderel.Framework.Security
{
    public enum NukoBuiltInRole
    {
        User,
        Admin,
        SuperAdmin,
        SuperUser,
        Administrator,
        Reviewer,
        GroupAdministrator,
        All
    }
}
