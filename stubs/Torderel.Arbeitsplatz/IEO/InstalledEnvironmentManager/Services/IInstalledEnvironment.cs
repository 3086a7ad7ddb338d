/*
 * Stand-in for the description of the workplace's installed environment (Torderel.Arbeitsplatz.IEO
 * .InstalledEnvironmentManager.Services.IInstalledEnvironment): the document system that leads
 * ("DMSPro" for this program), whether the chambers-and-associations work area is installed, whether
 * the installation serves a tax consultancy or a company, and
 * the installed editions of the master-data system (law firm data base, company structures,
 * comfort and comfort pro), and the editions of the accounting host for companies (MP0, MPI, MPII).
 */
namespace Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services
{
    public interface IInstalledEnvironment
    {
        string MasterActiveDMS { get; }

        bool IsKammernUndVerbaende { get; }

        bool IsTaxConsultingBusiness { get; }

        bool IsCompanyBusiness { get; }

        bool IsPhantasyPro { get; }

        bool IsCompanyStructures { get; }

        bool IsEOComfort { get; }

        bool IsEOComfortPro { get; }

        bool IsMP0 { get; }

        bool IsMPI { get; }

        bool IsMPII { get; }
    }
}
