/*
 * Defines trace operation codes 1 to 4 for the database access steps, each built by Create with
 * this module's value and the same domain and fixed numbers that the other modules use.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class DataBaseAccessModule : PlugInARPComponent
    {
        private const Module MODULE = Module.ARPDataAccess;

        public static readonly OPCode ExcuteArpValidationQuery
            = Create(1);
        public static readonly OPCode MapToARPQueryResult
            = Create(2);
        public static readonly OPCode GetIntValueFromField
            = Create(3);
        public static readonly OPCode GetStatementByTable
            = Create(4);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
