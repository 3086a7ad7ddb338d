/*
 * Defines the trace op codes recorded by InvalidCharsDataAccess. They are built the same way as
 * the manager's codes, but under the InvalidCharsDataAccessModule module, with one code per
 * data-access method.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using static Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes.PlugInInvalidCharsComponent;


namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes
{
    public sealed class InvalidCharsDataAccessModule : PlugInInvalidCharsComponent
    {
        private const Module MODULE = Module.InvalidCharsDataAccessModule;        
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.RealTimeTrace, (int) DmsApplication.Product.DocumentQualityTool, (int) COMPONENT, (int) MODULE, code, tags);
        }       

        public static readonly OPCode AddInvalidCharsResults = Create(1);
        public static readonly OPCode GetInvalidCharsStatement = Create(2);
        public static readonly OPCode MapToDocResult = Create(3);
        /// <summary>
        /// This is the code recorded by AddWhereClause, which builds the filter for any column, not
        /// only a Betreff column.
        /// </summary>
        public static readonly OPCode AddBetreffWhereClause = Create(4);
    }
}
