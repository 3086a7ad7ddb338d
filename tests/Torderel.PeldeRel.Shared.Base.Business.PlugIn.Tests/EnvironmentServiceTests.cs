/*
 * The installed-edition checks of the business layer on settings files of the host stand-in: the
 * components of the environment manager and the installed environment of the workplace. The
 * user-management check loads the host's security plug-in by name.
 */
using System;
using System.IO;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

namespace Torderel.PeldeRel.Shared.Base.Business.PlugIn.Tests
{
    public class EnvironmentServiceTests
    {
        [Fact]
        public void Editions_FollowTheInstalledComponentsAndEnvironment_AndTheSecurityPlugInIsLoadedForTheUserCheck()
        {
            var components = Path.GetTempFileName();
            File.WriteAllText(components, "[K0005000]\n[K0000009]\nData=/srv/zmsd/data\n");
            var environment = Path.GetTempFileName();
            File.WriteAllText(environment, "MasterActiveDMS=DMSPro\nIsCompanyStructures=true\nIsEOComfortPro=true\n");
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", components);
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", environment);
            var service = BusinessLayer.Service<IEnvironmentService>();

            Assert.True(service.IsEoInstalled());
            Assert.True(service.IsUnternehmensstrukturenInstalled());
            Assert.True(service.IsEoComfortOrEoComfortProInstalled());
            Assert.False(service.IsAnwaltDatenBasisInstalled());
            Assert.False(service.IsPostFristenUndBescheideInstalled());
            Assert.Equal("/srv/zmsd/data", service.GetZmsdActiveDataPath());

            Assert.False(service.NukoActive());
            Assert.False(service.IsNukoAdminOrSuperAdmin());
            Assert.True(BusinessLayer.Service<IPlugInManager>().IsPlugInLoaded("Torderel.Framework.Security"));
        }
    }
}
