/*
 * Stand-in for the description of the workplace's installed environment (Torderel.Arbeitsplatz.IEO
 * .InstalledEnvironmentManager.Services.IInstalledEnvironment): the document system that leads
 * ("DMSPro" for this program) and whether the chambers-and-associations work area is installed.
 */
namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public interface IInstalledEnvironment
    {
        string MasterActiveDMS { get; }

        bool IsKammernUndVerbaende { get; }
    }
}
