/*
 * Stand-in implementation of the user of the workplace (see IApplicationUser), a service of the
 * root work item. The workplace's user management (a sign-in service) is not rebuilt: the user is
 * the one logged in to this machine (its login name as account id and name), who, without a user
 * management, administers the workplace.
 */
using System;
using Torderel.Framework.PlugInModel;

namespace Torderel.Arbeitsplatz.IEO.UserManagement
{
    [Service(typeof(IApplicationUser))]
    public sealed class ApplicationUser : IApplicationUser
    {
        public string UserAccountIdentifier => Environment.UserName;

        public string Name => Environment.UserName;

        public string FirstName => string.Empty;

        public bool IsAdmin => true;
    }
}
