/*
 * Holds the configuration of the multi-index processing service: an XML-serializable data class
 * with one Background flag under the root MultiIndexProcessing, and a wrapper that exposes it
 * through Setup and falls back to a default with background processing on when given null.
 */
using System;
using System.Xml.Serialization;

using Torderel.Framework.ConfigurationModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {
    [ConfigurationSerializable(typeof(DmsMultiIndexProcessingSetupData))]
    public sealed class DmsMultiIndexProcessingSetup {

        private DmsMultiIndexProcessingSetupData _processingSetupData;

        public DmsMultiIndexProcessingSetup(DmsMultiIndexProcessingSetupData configuration) {
            _processingSetupData = configuration;
        }

        public DmsMultiIndexProcessingSetupData Setup {
            get {
                if (_processingSetupData == null) {
                    // A null configuration is replaced on first access by the shared default, so
                    // Setup never returns null.
                    _processingSetupData = DefaultSetup;
                }
                return _processingSetupData;
            }
        }

        /// <summary>
        /// Static and shared by every wrapper that falls back to it.
        /// </summary>
        private static readonly DmsMultiIndexProcessingSetupData DefaultSetup = new DmsMultiIndexProcessingSetupData {
            RunInBackground = true
        };
    }

    [XmlRoot("MultiIndexProcessing")]
    [Serializable]
    public sealed class DmsMultiIndexProcessingSetupData {

        /// <summary>
        /// When XmlSerializer reads data without this element, the property keeps its default of
        /// false.
        /// </summary>
        [XmlElement("Background")]
        public bool RunInBackground {
            get;
            set;
        }
    }

}
