/*
 * Reports which parts of the suite are present by asking the environment manager about component
 * ids and the installed-environment manager about edition flags. Each answer is cached in a
 * nullable field, so each check reaches the services at most once per instance. The edition checks
 * first call IsEoInstalled, which looks up K0005000, and read edition flags only when that returns
 * true. Security state is built lazily in one pass: the security plug-in is loaded if it is
 * absent, then the security manager and the current thread principal set both the active flag and
 * the admin flag.
 */
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Environment;
using Torderel.Framework.ExceptionHandling;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Security;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework;

namespace Torderel.PeldeRel.Shared.Business
{
    /// <summary>
    /// Implementation of the environment service.
    /// </summary>
    [Service(typeof(IEnvironmentService))]
    public sealed class EnvironmentService : IEnvironmentService
    {
        /// <summary>
        /// The only source of services; every manager used below is resolved from its Services
        /// collection.
        /// </summary>
        private readonly WorkItem workItem;
        private IPlugInManager plugInManager;
        private IEnvironmentManager environmentManager;
        /// <summary>
        /// Null means the check has not run yet. Once set, the value is returned unchanged for the
        /// life of this instance, so a component installed later is not noticed.
        /// </summary>
        private bool? eoInstalled;
        private bool? anwaltDatenBasisInstalled;
        private bool? postFristenUndBescheideInstalled;
        private bool? zmsdMainKomponentInstalled;
        private bool? unternehmensstrukturenInstalled;
        private bool? eoComfortOrEoComfortProInstalled;

        /// <summary>
        /// Guards InitNuko so that nukoActive and isNukoAdminOrSuperAdmin are computed once; those
        /// two fields mean nothing until this is true.
        /// </summary>
        private bool initNuko;

        private bool nukoActive;

        private bool isNukoAdminOrSuperAdmin;

        public EnvironmentService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        private IPlugInManager PlugInManager
        {
            // Resolved on first use and kept afterwards; unlike the installed-environment lookups,
            // which pass false and test for null, this passes true and uses the result without a
            // null check.
            get { return plugInManager ?? (plugInManager = workItem.Services.Get<IPlugInManager>(true)); }
        }

        private IEnvironmentManager EnvironmentManager
        {
            // Same lazy pattern; all component-id lookups in this class go through this cached
            // manager.
            get { return environmentManager ?? (environmentManager = workItem.Services.Get<IEnvironmentManager>(true)); }
        }

        /// <summary>
        /// Indicates whether EO is installed and the installed environment is PhantasyPro.
        /// </summary>
        /// <returns><see langword="true" /> if EO is installed and the environment is PhantasyPro; otherwise <see langword="false" />.</returns>
        public bool IsAnwaltDatenBasisInstalled()
        {
            if (anwaltDatenBasisInstalled.HasValue)
            {
                return anwaltDatenBasisInstalled.Value;
            }

            // Example: if K0005000 is missing, IsEoInstalled returns false and false is cached
            // here without the installed environment ever being queried.
            if (IsEoInstalled())
            {
                anwaltDatenBasisInstalled = IsPhantasyPro();
            }
            else
            {
                anwaltDatenBasisInstalled = false;
            }

            return anwaltDatenBasisInstalled.Value;
        }

        /// <summary>
        /// Indicates whether the DokumentenImport component K0005001 exists.
        /// </summary>
        /// <returns><see langword="true" /> if the DokumentenImport component K0005001 exists; otherwise <see langword="false" />.</returns>
        public bool IsPostFristenUndBescheideInstalled()
        {
            if (postFristenUndBescheideInstalled.HasValue)
            {
                return postFristenUndBescheideInstalled.Value;
            }

            IComponent component = EnvironmentManager.GetComponent("K0005001");
            // A component that exists but is not successfully installed counts as absent; both
            // cases cache false.
            postFristenUndBescheideInstalled = component != null && component.IsSuccessfullyInstalled();
            return postFristenUndBescheideInstalled.Value;
        }

        /// <summary>
        /// Indicates whether the ZMSD Framework component K0000009 is installed.
        /// </summary>
        /// <returns><see langword="true" /> if the ZMSD Framework component K0000009 is installed; otherwise <see langword="false" />.</returns>
        public bool IsZmsdMainKomponentInstalled()
        {
            if (zmsdMainKomponentInstalled.HasValue)
            {
                return zmsdMainKomponentInstalled.Value;
            }

            IComponent component = EnvironmentManager.GetComponent("K0000009");
            // GetZmsdActiveDataPath relies on this cached answer before it touches the component.
            zmsdMainKomponentInstalled = component != null && component.IsSuccessfullyInstalled();
            return zmsdMainKomponentInstalled.Value;
        }

        /// <summary>
        /// Returns the data path of the active ZMSD version.
        /// </summary>
        /// <returns>The data path of the active ZMSD version.</returns>
        public string GetZmsdActiveDataPath()
        {
            // If the main component is absent, callers get an empty string instead of a path; they
            // cannot tell this apart from a component that returns an empty path.
            if (!IsZmsdMainKomponentInstalled())
            {
                return string.Empty;
            }

            // The component is looked up again here because only the boolean, not the component
            // itself, is cached.
            IComponent component = EnvironmentManager.GetComponent("K0000009");
            return component.GetActiveDataPath("Data");
        }

        /// <summary>
        /// Indicates whether a enterprise structure were build for the current installation.
        /// </summary>
        /// <returns><see langword="true" /> if the enterprise structure were build; otherwise <see langword="false" />.</returns>
        public bool IsUnternehmensstrukturenInstalled()
        {
            if (unternehmensstrukturenInstalled.HasValue)
            {
                return unternehmensstrukturenInstalled.Value;
            }

            // Same dependency as IsAnwaltDatenBasisInstalled: company structures are reported only
            // on top of an installed K0005000.
            if (IsEoInstalled())
            {
                unternehmensstrukturenInstalled = IsCompanyStructures();
            }
            else
            {
                unternehmensstrukturenInstalled = false;
            }

            return unternehmensstrukturenInstalled.Value;
        }

        /// <summary>
        /// Indicates whether the Kanzlei-Register (EO) K0005000 is installed.
        /// </summary>
        /// <returns><see langword="true" /> if the Kanzlei-Register (EO) K0005000 is installed; otherwise <see langword="false" />.</returns>
        public bool IsEoInstalled()
        {
            if (eoInstalled.HasValue)
            {
                return eoInstalled.Value;
            }

            // Preset to false so that every path that does not reach the assignment to true caches
            // false, whether the component is missing or failed to install.
            eoInstalled = false;
            IComponent component =
                EnvironmentManager.GetComponent("K0005000");
            if (component != null)
            {
                if (component.IsSuccessfullyInstalled())
                {
                    try
                    {
                        eoInstalled = true;
                    }
                    catch (System.Exception exc)
                    {
                        if (DmsExceptionHelper.IsSystemException(exc))
                        {
                            throw;
                        }
                    }
                }
            }
            return eoInstalled.Value;
        }

        /// <summary>
        /// Indicates whether EO comfort or higher is installed.
        /// </summary>
        /// <returns><see langword="true" /> if EO comfort or higher is installed; otherwise <see langword="false" />.</returns>
        public bool IsEoComfortOrEoComfortProInstalled()
        {
            if (eoComfortOrEoComfortProInstalled.HasValue)
            {
                return eoComfortOrEoComfortProInstalled.Value;
            }

            // Comfort editions are checked only after K0005000 is confirmed; otherwise false is
            // cached directly.
            if (IsEoInstalled())
            {
                eoComfortOrEoComfortProInstalled = IsEOComfort();
            }
            else
            {
                eoComfortOrEoComfortProInstalled = false;
            }

            return eoComfortOrEoComfortProInstalled.Value;
        }

        public bool NukoActive()
        {
            // The first call to either security query triggers initialization; later calls read
            // the stored fields.
            if (!initNuko)
            {
                InitNuko();
            }
            return nukoActive;
        }

        public bool IsNukoAdminOrSuperAdmin()
        {
            if (!initNuko)
            {
                InitNuko();
            }
            return isNukoAdminOrSuperAdmin;
        }

        private void InitNuko()
        {
            if (initNuko)
            {
                return;
            }
            // The security plug-in has to be loaded and activated before the security manager is
            // requested, so this call must stay ahead of the service lookup.
            InitSecurityPlugIn();
            var securityManager = workItem.Services.Get<ISecurityManager>(true);
            if (securityManager.IsActive)
            {
                nukoActive = true;
                // Only the Admin and SuperAdmin roles give true; every other role leaves the admin
                // flag false while security stays active.
                var principal = Thread.CurrentPrincipal as NukoPrincipal;
                if (principal.Identity.UserRole == NukoBuiltInRole.Admin ||
                    principal.Identity.UserRole == NukoBuiltInRole.SuperAdmin)
                {
                    isNukoAdminOrSuperAdmin = true;
                }
                else
                {
                    isNukoAdminOrSuperAdmin = false;
                }
            }
            else
            {
                // With security inactive, the admin flag is false whatever the current user is.
                nukoActive = false;
                isNukoAdminOrSuperAdmin = false;
            }

            // Set only at the end, so if anything above throws, initNuko stays false and the next
            // call runs initialization again.
            initNuko = true;
        }

        private void InitSecurityPlugIn()
        {
            // Loads the plug-in only when its name is not yet in the PlugIns collection, so
            // repeated initialization does not load it twice.
            if (!PlugInManager.PlugIns.Contains("Torderel.Framework.Security"))
            {
                // init security plugin
                PlugInManager.LoadPlugIn(null, "Torderel.Framework.Security", false);
                PlugInManager.ActivatePlugIns();
            }
        }

        private bool IsPhantasyPro()
        {
            try
            {
                // Passes false and then tests for null; when no installed-environment manager is
                // registered, the method falls through to false.
                var installedEnvironmentManager = workItem.Services.Get<IInstalledEnvironmentManager>(false);
                if (installedEnvironmentManager != null)
                {
                    return installedEnvironmentManager.GetInstalledEnvironment().IsPhantasyPro;
                }
            }
            catch (System.Exception exc)
            {
                // System exceptions are rethrown; any other exception is swallowed and the answer
                // becomes false, which IsAnwaltDatenBasisInstalled then caches.
                if (DmsExceptionHelper.IsSystemException(exc))
                {
                    throw;
                }
            }

            return false;
        }

        private bool IsCompanyStructures()
        {
            var installedEnvironmentManager = workItem.Services.Get<IInstalledEnvironmentManager>(false);
            // This method has no try/catch, so an exception from GetInstalledEnvironment reaches
            // the caller and leaves the cached field unset, and the next call queries again.
            return installedEnvironmentManager != null && installedEnvironmentManager.GetInstalledEnvironment().IsCompanyStructures;
        }

        private bool IsEOComfort()
        {
            var installedEnvironmentManager = workItem.Services.Get<IInstalledEnvironmentManager>(false);
            // Either flag is enough; when IsEOComfort is true, short-circuiting skips the second
            // GetInstalledEnvironment call, otherwise the environment is fetched twice.
            return installedEnvironmentManager != null && (installedEnvironmentManager.GetInstalledEnvironment().IsEOComfort || installedEnvironmentManager.GetInstalledEnvironment().IsEOComfortPro);
        }
    }
}
