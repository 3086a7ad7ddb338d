/*
 * Defines trace operation codes 1 to 13 for the validation strategy steps, from execution and
 * lookups through status, grid and initialization. As in the other modules, each field is built
 * once by Create during static initialization. Only the number differs between fields; module,
 * domain, fixed numbers and tags are shared.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class ValidationStrategyModule : PlugInARPComponent
    {
        private const Module MODULE = Module.ValidationStrategy;

        public static readonly OPCode Execute
            = Create(1);

        public static readonly OPCode FindIssueDocumentsBySql
            = Create(2);

        public static readonly OPCode FindPrinciples
            = Create(3);

        public static readonly OPCode FindValuesForAutomaticCleanUp
            = Create(4);

        public static readonly OPCode IsARPCorrect
            = Create(5);

        public static readonly OPCode InitPlugInStatus
            = Create(6);

        public static readonly OPCode GetGroups
            = Create(7);

        public static readonly OPCode GetResult
            = Create(8);

        public static readonly OPCode GetStatus
            = Create(9);

        public static readonly OPCode GetExistingTables
            = Create(10);

        public static readonly OPCode CreateCustomGridFields
            = Create(11);

        public static readonly OPCode GetCustomGridData
            = Create(12);

        /// <summary>
        /// Initialize takes the highest number, 13, so a new step added here would take Create(14).
        /// </summary>
        public static readonly OPCode Initialize
            = Create(13);


        /// <summary>
        /// Create is private, and no field passes tags, so every code here gets OPCodeTags.Default.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
