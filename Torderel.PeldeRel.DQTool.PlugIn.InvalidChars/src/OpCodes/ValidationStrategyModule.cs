/*
 * Defines the trace op codes recorded by ValidationStrategy: one each for Execute, GetStatus,
 * InitPlugInStatus and GetExistingTables, all under Module.ValidationStrategy.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using static Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes.PlugInInvalidCharsComponent;


namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes
{
    public sealed class ValidationStrategyModule : PlugInInvalidCharsComponent
    {
        private const Module MODULE = Module.ValidationStrategy;        
        /// <summary>
        /// Built the same way as in the other op-code classes; only MODULE differs, so codes 1 to 4
        /// here do not clash with codes 1 to 4 there.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.RealTimeTrace, (int) DmsApplication.Product.DocumentQualityTool, (int) COMPONENT, (int) MODULE, code, tags);
        }        
        public static readonly OPCode Execute = Create(1);
        public static readonly OPCode GetStatus = Create(2);
        public static readonly OPCode InitPlugInStatus = Create(3);
        public static readonly OPCode GetExistingTables = Create(4);        
    }
}
