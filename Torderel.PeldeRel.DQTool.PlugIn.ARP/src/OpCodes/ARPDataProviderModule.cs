/*
 * Defines trace operation codes 1 to 6 for the data provider steps, all built by the private
 * Create helper with the module value, the shared domain and fixed numbers, and default tags.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class ARPDataProviderModule : PlugInARPComponent
    {
        private const Module MODULE = Module.ARPDataProvider;

        public static readonly OPCode ProvideDmsData
            = Create(1);
        public static readonly OPCode GetOrdnerDescriptions
            = Create(2);
        public static readonly OPCode GetRegisterDescriptions
            = Create(3);
        public static readonly OPCode GetPreallocationData
            = Create(4);
        public static readonly OPCode IsDmsProviderDataToLarge
            = Create(5);
        /// <summary>
        /// OnBrowsingRequested uses the last number, 6, so the next code added would be Create(7).
        /// </summary>
        public static readonly OPCode OnBrowsingRequested
            = Create(6);
        
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
