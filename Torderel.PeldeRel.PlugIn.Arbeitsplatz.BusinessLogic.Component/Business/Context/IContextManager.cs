/*
 * The workplace plug-in's context manager: the login of the DMS user, the user role the user works
 * in, the DMS contexts (the document lists of the workplace) with the role each belongs to, the
 * install scenario of the program and the workplace (AP) contexts with their default DMS context.
 */
using Torderel.PeldeRel.Business.Queries;
using Torderel.PeldeRel.Interface.Dms;
using Torderel.PeldeRel.Interface.Business.Repository;

namespace Torderel.PeldeRel.Business.Context
{
    public interface IContextManager
    {
        bool IsUserAuthenticated { get; }

        /// <summary>Logs the user in; true when the user is logged in afterwards.</summary>
        bool UserLogin();

        /// <summary>The role the logged-in user works in, or null before the login.</summary>
        IUserRole GetActiveUserRole();

        /// <summary>The DMS context with the id, or null.</summary>
        IDMSContext GetDMSContextByID(int id);

        /// <summary>The install scenario (1 to 8) the program runs in.</summary>
        IInstallScenario GetActiveInstallScenario();

        /// <summary>The workplace context with the id, or null.</summary>
        IAPContext GetAPContextByID(int id);

        /// <summary>The logged-in DMS user, or null before the login.</summary>
        IDmsUser GetActiveUser();

        /// <summary>The DMS context a workplace context opens for the user, or null.</summary>
        IDMSContext GetDefaultDMSContextForAPContext(IAPContext apContext, IDmsUser user);

        /// <summary>The DMS contexts of the workplace's navigation.</summary>
        IDMSContextCollection GetNavDMSContextCollection();
    }
}
