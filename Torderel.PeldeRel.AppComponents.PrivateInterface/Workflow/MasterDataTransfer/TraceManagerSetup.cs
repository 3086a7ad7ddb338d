/*
 * The trace settings of the master-data transfer (its configuration): whether tracing is switched
 * on while a transfer runs, and at which level.
 */
using System.Xml.Serialization;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    [ConfigurationSerializable(typeof(TraceManagerSetup))]
    [XmlRoot("TraceManager")]
    public class TraceManagerSetup
    {
        public TraceManagerSetup()
        {
        }

        public TraceManagerSetup(TraceManagerSetup data)
        {
            TracingEnabled = data.TracingEnabled;
            TraceLevel = data.TraceLevel;
        }

        [XmlAttribute]
        public bool TracingEnabled { get; set; }

        [XmlAttribute]
        public Level TraceLevel { get; set; }
    }
}
