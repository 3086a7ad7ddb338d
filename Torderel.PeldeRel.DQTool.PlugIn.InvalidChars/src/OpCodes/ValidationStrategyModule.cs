/*
 * Defines the trace op codes recorded by ValidationStrategy: one each for Execute, GetStatus,
 * InitPlugInStatus and GetExistingTables, all under Module.ValidationStrategy.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using static Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes.PlugInInvalidCharsComponent;
using assCode = Torderel.Framework.Diagnostics.RealTimeTracing.OPCode;
using assCodeTags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;
using assomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain;


namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes
{
    public sealed class ValidationStrategyModule : PlugInInvalidCharsComponent
    {
        private const Module MODULE = Module.ValidationStrategy;        
        /// <summary>
        /// Built the same way as in the other op-code classes; only MODULE differs, so codes 1 to 4
        /// here do not clash with codes 1 to 4 there.
        /// </summary>
        private static assCode Create(int code, assCodeTags tags = assCodeTags.Default)
        {
            return new assCode(assomain.RealTimeTrace, (int) DmsApplication.Product.DocumentQualityTool, (int) COMPONENT, (int) MODULE, code, tags);
        }        
        public static readonly assCode Execute = Create(1);
        public static readonly assCode GetStatus = Create(2);
        public static readonly assCode InitPlugInStatus = Create(3);
        public static readonly assCode GetExistingTables = Create(4);        
    }
}
