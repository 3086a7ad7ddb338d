/*
 * Stand-in for the workplace host's installed-environment manager (Torderel.Arbeitsplatz.IEO
 * .InstalledEnvironmentManager.Services.IInstalledEnvironmentManager).
 */
namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public interface IInstalledEnvironmentManager
    {
        IInstalledEnvironment GetInstalledEnvironment();
    }
}
