/*
 * Defines the single trace operation code of this module, number 1, built by Create with the
 * module value; any code added later would continue from 2.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class ARPProposedDataProviderModule : PlugInARPComponent
    {
        private const Module MODULE = Module.ARPProposedDataProvider;

        public static readonly OPCode ProvideProposedData
            = Create(1);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
