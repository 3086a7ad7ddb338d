/*
 * Stand-in for how a host connected an add-in (Extensibility.ext_ConnectMode).
 */
namespace Extensibility
{
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1,
        ext_cm_External = 2,
        ext_cm_CommandLine = 3
    }
}
