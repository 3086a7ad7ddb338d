/*
 * Stand-in for why a host disconnects an add-in (Extensibility.ext_DisconnectMode).
 */
namespace Extensibility
{
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1
    }
}
