/*
 * The workplace plug-in's context manager: the login of the DMS user, the user role the user works
 * in and the DMS contexts (the document lists of the workplace) with the role each belongs to.
 */
using Torderel.PeldeRel.Business.Queries;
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

        /// <summary>The DMS contexts of the workplace's navigation.</summary>
        IDMSContextCollection GetNavDMSContextCollection();
    }
}
