/*
 * The session of the archive back end: the full name of the user who is logged in.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public interface IDmsBackendSessionManager
    {
        string CurrentUserFullName { get; }
    }
}
