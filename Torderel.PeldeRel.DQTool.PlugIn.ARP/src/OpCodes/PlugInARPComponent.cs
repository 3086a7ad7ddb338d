/*
 * Base class of the ARP plug-in's trace op-code classes: it numbers the modules whose value each
 * derived class passes when it builds its OPCode values.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public abstract class PlugInARPComponent : DmsApplication
    {
        protected enum Module
        {
            None = 0,
            ValidationStrategy = 1,
            ARPDataAccess = 2,
            ARPPrinciples = 3,
            ARPAutomaticCleanUp = 4,
            ARPSharedLayerAccess = 5,
            ARPDataProvider = 6,
            ARPProposedDataProvider = 7
        }
    }
}
