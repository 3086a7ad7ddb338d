/*
 * The installed environment as the configuration tool asks about it (see
 * IInstalledEnvironmentManager), from the workplace's installed environment and the host's
 * installed components: the market area (chambers and associations: professional organizations;
 * company structures: the corporate market; the tax-consulting office otherwise; the public
 * sector is none of the workplace's editions), the EMA client and server (components K0005201 and
 * K0005202) and the all-in-one installation, in which the DMS runs without the host's user
 * management (component K0000150 not installed).
 */
namespace PeldeRel.Configuration.Data.Services
{
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
    using Torderel.Framework.Environment;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;
    using IWorkplaceEnvironment = Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services.IInstalledEnvironmentManager;

    [Service(typeof(PeldeRel.Configuration.Interface.Services.IInstalledEnvironmentManager))]
    public class InstalledEnvironmentManager : PeldeRel.Configuration.Interface.Services.IInstalledEnvironmentManager
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        private IInstalledEnvironment Environment => WorkItem.Services.Get<IWorkplaceEnvironment>()?.GetInstalledEnvironment();

        public bool IsPublicSector() => false;

        public bool IsTaxOfficeArea() => !IsProfessionalOrganization() && !IsCorporateMarket();

        public bool IsCorporateMarket() => Environment?.IsCompanyStructures == true;

        public bool IsProfessionalOrganization() => Environment?.IsKammernUndVerbaende == true;

        public bool IsEmaClientInstalled() => Installed("K0005201");

        public bool IsEmaServerInstalled() => Installed("K0005202");

        public bool IsDmsAllInOne() => !Installed("K0000150");

        private bool Installed(string componentId)
        {
            IComponent component = WorkItem.Services.Get<IEnvironmentManager>()?.GetComponent(componentId);
            return component != null && component.IsSuccessfullyInstalled();
        }
    }
}
