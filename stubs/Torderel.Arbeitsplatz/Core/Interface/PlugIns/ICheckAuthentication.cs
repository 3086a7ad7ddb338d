/*
 * Stand-in for the workplace host's login check of a plug-in (Torderel.Arbeitsplatz.Core.Interface
 * .PlugIns.ICheckAuthentication): true when the plug-in's user is logged in, after a login when
 * needed.
 */
namespace Torderel.Arbeitsplatz.Core.Interface.PlugIns
{
    public interface ICheckAuthentication
    {
        bool IsUserAuthenticated();
    }
}
