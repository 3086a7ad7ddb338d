/*
 * Exposes the read, insert, update and delete operation codes for the case-file reference data
 * model manager, numbered 1 to 5 and built by Create when the type initializes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CaseFileReferenceDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CaseFileReferenceDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// Create(3) yields an OPCode with the inherited Domain and Layer, MethodSet, this MODULE
        /// and 3.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
