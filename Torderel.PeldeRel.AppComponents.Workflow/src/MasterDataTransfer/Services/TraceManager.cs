/*
 * Raises the global tracer settings during master data transfer and restores them afterwards.
 * ActivateDflTracing saves the current TracingEnabled and TraceLevel, reads the plug-in's
 * TraceManagerSetup and applies the combination. ResetDflTracing writes the saved values back. A
 * static flag shared by all instances stops a second activation from saving already raised values,
 * so each activation is meant to be paired with a reset.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using TraceLevel = Torderel.Framework.Diagnostics.Level;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.Services
{
    /// <summary>
    /// Service component that manages trace.
    /// </summary>
    [Service(typeof(ITraceManager))]
    public class TraceManager : ITraceManager
    {
        private readonly WorkItem workItem;
        private IConfigurationManager configurationManager;
        private IConfigurationContext configurationContext;
        /// <summary>
        /// Setup read from configuration and cached; while the read yields nothing it stays null,
        /// and activation then leaves the tracer untouched.
        /// </summary>
        private TraceManagerSetup traceManagerSetupMasterDataTransferPlugin;

        /// <summary>
        /// Tracer state saved at activation and written back by ResetDflTracing.
        /// </summary>
        private bool tracingEnabled;
        private TraceLevel traceLevel;
        /// <summary>
        /// Static, so it is shared by every TraceManager instance; while it is true, further
        /// activations return at once and the saved values are not overwritten.
        /// </summary>
        private static bool activated;

        /// <summary>
        /// Gets the ConfigurationManager service.
        /// </summary>
        /// <value>
        /// ConfigurationService.
        /// </value>
        private IConfigurationManager ConfigurationManager
        {
            get
            {
                return configurationManager ?? (configurationManager = workItem.Services.Get<IConfigurationManager>(true));
            }
        }

        /// <summary>
        /// Gets the tracing configuration context by plugin.
        /// </summary>
        private IConfigurationContext ConfigurationContext
        {
            get
            {
                try
                {
                    if (configurationContext == null)
                    {
                        // Cached only once a context is obtained. After a non-system exception the
                        // getter returns null and the next access tries again, while system
                        // exceptions propagate.
                        configurationContext = ConfigurationManager.GetConfigurationContext("Torderel.PeldeRel.AppComponents.MasterDataTransfer.PlugIn");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                    {
                        throw;
                    }

                    return null;
                }

                return configurationContext;
            }
        }

        /// <summary>
        /// Gets the trace manager setup.
        /// </summary>
        /// <value>
        /// trace manager setup.
        /// </value>
        private TraceManagerSetup TraceManagerSetupMasterDataTransferPlugin
        {
            get
            {
                if (traceManagerSetupMasterDataTransferPlugin == null)
                {
                    // TryRead fills the field by reference; if it leaves the field null, the read
                    // is repeated on every later access.
                    ConfigurationManager.TryRead(ref traceManagerSetupMasterDataTransferPlugin, ConfigurationContext);
                }

                return traceManagerSetupMasterDataTransferPlugin;
            }
        }

        /// <summary>
        /// Initializes the <see cref="TraceManager"/> class.
        /// </summary>
        /// <param name="workItem">
        /// The context.
        /// </param>
        public TraceManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            // Clears the shared flag, so constructing a new instance also re-enables activation
            // for every existing instance.
            activated = false;
        }

        #region ITraceManager Members

        /// <summary>
        /// Activates trace loader tracing.
        /// </summary>
        public void ActivateDflTracing()
        {
            if (activated)
            {
                return;
            }

            // Saved before the setup check, so even without a setup, the values Reset later writes
            // back equal the current ones.
            tracingEnabled = Tracer.TraceManager.TracingEnabled;
            traceLevel = Tracer.TraceManager.TraceLevel;

            if (TraceManagerSetupMasterDataTransferPlugin == null)
            {
                return;
            }

            // The OR keeps tracing on if it was already on; the setup can only switch tracing on,
            // never off.
            Tracer.TraceManager.TracingEnabled = tracingEnabled || TraceManagerSetupMasterDataTransferPlugin.TracingEnabled;
            Tracer.TraceManager.TraceLevel = GetHighestTraceLevel(traceLevel, TraceManagerSetupMasterDataTransferPlugin.TraceLevel);

            // Set only after applying, so a missing setup leaves the manager inactive and a later
            // call tries again.
            activated = true;
        }

        /// <summary>
        /// Resets tracing.
        /// </summary>
        public void ResetDflTracing()
        {
            // Writes back the values saved by the last activation attempt and clears the shared
            // flag, so the next ActivateDflTracing saves afresh.
            Tracer.TraceManager.TracingEnabled = tracingEnabled;
            Tracer.TraceManager.TraceLevel = traceLevel;

            activated = false;
        }

        private TraceLevel GetHighestTraceLevel(TraceLevel traceLevel1, TraceLevel traceLevel2)
        {
            // Each later check overrides the earlier ones, so the order of precedence is Detail,
            // then Debug, then Info, then Warning, then Error. When neither argument matches any
            // of these, the result is Unspecified. Example: Info and Debug give Debug, and Debug
            // and Warning give Debug.
            var result = TraceLevel.Unspecified;

            if (traceLevel1 == TraceLevel.Error || traceLevel2 == TraceLevel.Error)
            {
                result = TraceLevel.Error;
            }

            if (traceLevel1 == TraceLevel.Warning || traceLevel2 == TraceLevel.Warning)
            {
                result = TraceLevel.Warning;
            }

            if (traceLevel1 == TraceLevel.Info || traceLevel2 == TraceLevel.Info)
            {
                result = TraceLevel.Info;
            }

            if (traceLevel1 == TraceLevel.Debug || traceLevel2 == TraceLevel.Debug)
            {
                result = TraceLevel.Debug;
            }

            if (traceLevel1 == TraceLevel.Detail || traceLevel2 == TraceLevel.Detail)
            {
                result = TraceLevel.Detail;
            }

            return result;
        }

        #endregion ITraceManager Members
    }
}
