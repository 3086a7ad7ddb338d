/*
 * Wraps one deserialized DmsMultiIndexPartnerSetupData object and exposes it through the
 * IDmsMultiIndexPartnerSetupData interface. The ConfigurationSerializable attribute ties this
 * class to that data type.
 */
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Tracing.RealTimeTracing;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {
    /// <summary>
    /// Setup-Class for DmsMultiIndexPartner.
    /// </summary>
    [ConfigurationSerializable(typeof(DmsMultiIndexPartnerSetupData))]
    public sealed class DmsMultiIndexPartnerSetup : IDmsMultiIndexPartnerSetup {

        /// <summary>
        /// Holds the setup-configuration.
        /// </summary>
        private readonly DmsMultiIndexPartnerSetupData _partnerSetupData;

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsMultiIndexPartnerSetup"/> class and initializes it with the passed <paramref name="configuration"/> parameter.
        /// </summary>
        /// <param name="configuration">The configuration's data.</param>
        public DmsMultiIndexPartnerSetup(DmsMultiIndexPartnerSetupData configuration) {
            // The reference is stored as given, with no null check. A null configuration therefore
            // makes Configuration return null.
            _partnerSetupData = configuration;
        }

        /// <summary>
        /// Gets the configuration-data.
        /// </summary>
        /// <value>
        /// The configuration-data.
        /// </value>
        public IDmsMultiIndexPartnerSetupData Configuration {
            get { return _partnerSetupData; }
        }
    }
}
