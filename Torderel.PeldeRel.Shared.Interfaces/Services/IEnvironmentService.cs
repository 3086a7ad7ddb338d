/*
 * Which editions and components of the master-data system are installed, and whether the user
 * management is active and the user an administrator.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IEnvironmentService
    {
        bool IsAnwaltDatenBasisInstalled();

        bool IsPostFristenUndBescheideInstalled();

        bool IsZmsdMainKomponentInstalled();

        string GetZmsdActiveDataPath();

        bool IsUnternehmensstrukturenInstalled();

        bool IsEoInstalled();

        bool IsEoComfortOrEoComfortProInstalled();

        bool NukoActive();

        bool IsNukoAdminOrSuperAdmin();
    }
}
