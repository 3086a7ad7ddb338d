/*
 * Supplies the multi-index dialog with its partner plug-ins and their setups. On its first call,
 * GetPartnerComponents builds a list holding this component's own logic plug-in, followed by the
 * partners read from the PeldeRelMultiIndexPartner configuration section. It keeps that list in an
 * instance property, so later calls return the same collection without reading configuration
 * again. GetPartnerSetup first makes sure the named plug-in is loaded and activated through the
 * plug-in manager. It then reads a DmsMultiIndexPartnerSetup from the configuration context named
 * by that plug-in ref, and returns null when either the context or the setup is absent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.DataModel.Lifetime;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PlugInModel;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.Recorder;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {
    /// <summary>
    /// Registered as the IDmsMultiIndexPartnerLoader service; the partner cache lives in this
    /// instance, so only callers holding the same instance share one cached list.
    /// </summary>
    [Torderel.Framework.PlugInModel.Service(typeof(IDmsMultiIndexPartnerLoader))]
    public sealed class DmsMultiIndexPartnerLoader : DmsBaseMicropartService, IDmsMultiIndexPartnerLoader {
        #region IDmsMultiIndexProcessor

        /// <summary>
        ///     Holt alle Partner-Informationen.
        /// </summary>
        /// <returns>
        ///     Gibt eine Auflistung der Partner-Informationen zurück.
        /// </returns>
        public IReadOnlyCollection<IPlugInCategoryInfo> GetPartnerComponents() {
            IReadOnlyCollection<IPlugInCategoryInfo> result;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Method, MultiIndexDialogModule.GetPartnerComponents, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                try {
                    // A null cache means no list has been stored yet; once filled it is never
                    // cleared, so configuration changes made after the first call are not seen by
                    // this instance.
                    result = this.GetFromCache();
                    if (result == null) {
                        result = this.GetInitialPartners();
                        if (result != null) {
                            this.AddToCache(result);
                        } else {
                            throw new DmsAppComponentsBusinessException("NO partner-collection!");
                        }
                    }
                } catch (KeyNotFoundException e) {
                    // Exceptions the helper classifies as system exceptions are rethrown
                    // unrecorded; all others are recorded first, business exceptions are then
                    // rethrown as they are, and anything else is wrapped in a new business
                    // exception.
                    if (Shared.Interfaces.DmsExceptionHelper.IsSystemException(e)) {
                        throw;
                    }
                    DmsRecorder.RecordError(MultiIndexDialogModule.GetPartnerComponents, e);
                    if (Shared.Interfaces.DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(e)) {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("ERROR in GetPartnerComponents", e);
                }

                // The trace records the list size as text, e.g. the own plug-in plus two
                // configured partners gives "3".
                scope.SetScopeReturnValue(result.Count.ToString(CultureInfo.CurrentCulture));
            }
            return result;
        }

        /// <summary>
        ///     Holt das PartnerSetup für ein bestimmtes Partner-Plugin.
        /// </summary>
        /// <param name="plugInRef">
        ///     ID des Partner-Plugins.
        /// </param>
        /// <returns>
        ///     Gibt das Partner-Setup zurück.
        /// </returns>
        public IDmsMultiIndexPartnerSetup GetPartnerSetup(string plugInRef) {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(plugInRef)) {
                throw new ArgumentNullException("plugInRef", "NO plugInRef given!");
            }

            IDmsMultiIndexPartnerSetup result;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Method, MultiIndexDialogModule.GetPartnerSetup, plugInRef, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                // The plug-in is loaded and activated before its configuration context is
                // requested; a failure while loading propagates before any setup is read.
                this.LoadPartnerPlugin(plugInRef);

                result = this.GetPartnerSetupData(plugInRef);

                // A missing setup is not an error here: the call returns null normally and only
                // the trace shows "<null>", so callers must handle null.
                scope.SetScopeReturnValue(result != null ? "OK" : "<null>");
            }

            return result;
        }
        #endregion IDmsMultiIndexProcessor

        #region DmsMultiIndexProcessor


        /// <summary>
        /// Per-instance cache of the partner list, null until GetPartnerComponents stores its first
        /// result.
        /// </summary>
        private IReadOnlyCollection<IPlugInCategoryInfo> PlugInCategoryInfoCache {
            get;
            set;
        }


        private IReadOnlyCollection<IPlugInCategoryInfo> GetFromCache() {
            return this.PlugInCategoryInfoCache;
        }

        private void AddToCache(IReadOnlyCollection<IPlugInCategoryInfo> partnerCollection) {
            this.PlugInCategoryInfoCache = partnerCollection;
        }

        private IReadOnlyCollection<IPlugInCategoryInfo> GetInitialPartners() {
            // The own plug-in always comes first, and configured partners follow in the order the
            // configuration yields them.
            ICollection<IPlugInCategoryInfo> result = this.CreatePartnerCollection();
            this.GetSelfAsPartner(result);
            this.GetPartnerCategoryInfo(result);
            // List<T> implements IReadOnlyCollection<T>, so this cast hands back the same list
            // object.
            return result as IReadOnlyCollection<IPlugInCategoryInfo>;
        }

        private ICollection<IPlugInCategoryInfo> CreatePartnerCollection() {
            return new List<IPlugInCategoryInfo>();
        }

        private void GetSelfAsPartner(ICollection<IPlugInCategoryInfo> partnerCollection) {
            if (partnerCollection == null) {
                throw new ArgumentNullException("partnerCollection", "NO partnerCollection given!");
            }

            // Entry for this component's own logic plug-in, added whether or not any partners are
            // configured, so the returned list always has at least one element.
            PlugInCategoryInfo self = new PlugInCategoryInfo("Torderel.PeldeRel.AppComponents.MultiIndexLogic.PlugIn");
            partnerCollection.Add(self);
        }

        private void GetPartnerCategoryInfo(ICollection<IPlugInCategoryInfo> partnerCollection) {
            if (partnerCollection == null) {
                throw new ArgumentNullException("partnerCollection", "NO partnerCollection given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Method, MultiIndexDialogModule.GetPartnerCategoryInfo, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {
                PlugInCategoryInfoCollection categoryInfo;
                // TryRead reports whether the section could be read; on false categoryInfo is not
                // touched and the collection keeps only the own entry.
                bool ok = this.ConfigurationManager.TryRead<PlugInCategoryInfoCollection>(out categoryInfo, "PeldeRelMultiIndexPartner");
                if (ok) {
                    scope.RecordInformation("FOUND {0} partners", categoryInfo.Count);
                    // Each configured partner is appended after the own entry; nothing checks for
                    // repeated PlugInRef values, so duplicates appear twice.
                    foreach(var x in categoryInfo) {
                        partnerCollection.Add(x);
                        scope.RecordInformation("Added {0}", x.PlugInRef);
                    }
                } else {
                    scope.RecordInformation("NO partners for {0}", "PeldeRelMultiIndexPartner");
                }
            }
        }

        private void LoadPartnerPlugin(string plugInRef) {
            if(string.IsNullOrEmpty(plugInRef)) {
                throw new ArgumentNullException("plugInRef", "NO plugInRef given!");
            }

            IPlugInManager plugInManager = this.WorkItem.Services.Get<IPlugInManager>();
            // Plug-ins the manager already holds are left alone, so repeated GetPartnerSetup calls
            // for one ref load it only once.
            if (!plugInManager.PlugIns.Contains(plugInRef)) {
                // This is a substring test: any ref containing the own plug-in's name is loaded
                // with the multi-index dialog plug-in's configuration context, while every other
                // partner is loaded by its ref alone.
                if (plugInRef.Contains("Torderel.PeldeRel.AppComponents.MultiIndexLogic.PlugIn")) {
                    IConfigurationContext context = this.ConfigurationManager.GetConfigurationContext("Torderel.PeldeRel.AppComponents.MultiIndexDialog.PlugIn");
                    plugInManager.LoadPlugIn(context, plugInRef);
                    // Activation follows each load, so the new plug-in is active before its setup
                    // is read.
                    plugInManager.ActivatePlugIns();
                } else {
                    plugInManager.LoadPlugIn(plugInRef);
                    plugInManager.ActivatePlugIns();
                }
            }
        }

        private IDmsMultiIndexPartnerSetup GetPartnerSetupData(string plugInRef) {
            DmsMultiIndexPartnerSetup result = null;

            if (string.IsNullOrEmpty(plugInRef)) {
                throw new ArgumentNullException("plugInRef", "NO plugInRef given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Shared.Interfaces.Recorder.Implementation.Reasons.Method, MultiIndexDialogModule.GetPartnerSetupData, plugInRef, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this)) {

                // The plug-in ref itself names the configuration context that holds its partner
                // setup.
                IConfigurationContext context = this.ConfigurationManager.GetConfigurationContext(plugInRef);

                if (context != null) {
                    DmsMultiIndexPartnerSetup setup;
                    if (this.ConfigurationManager.TryRead<DmsMultiIndexPartnerSetup>(out setup, context)) {
                        result = setup;
                    } else {
                        scope.RecordInformation("NO setup!");
                    }
                } else {
                    scope.RecordInformation("NO configuration-context!");
                }
            }
            // Null when either the context or the setup is missing; both cases are only recorded,
            // never thrown.
            return result;
        }
        #endregion DmsMultiIndexProcessor
    }

}
