/*
 * Declares static operation codes for the company incident data model manager, pairing its module
 * identity with numbers 1 to 5 for reading, inserting, updating and deleting.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CompanyIncidentDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CompanyIncidentDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// The fields are static readonly, so each OPCode is built once and shared by all users.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
