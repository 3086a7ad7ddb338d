/*
 * Stand-in for the user of the workplace (Torderel.Arbeitsplatz.IEO.UserManagement
 * .IApplicationUser): the id of the user account, the name and first name, and whether the user
 * is an administrator.
 */
namespace Torderel.Arbeitsplatz.IEO.UserManagement
{
    public interface IApplicationUser
    {
        string UserAccountIdentifier { get; }

        string Name { get; }

        string FirstName { get; }

        bool IsAdmin { get; }
    }
}
