/*
 * Defines the record type data model manager's operation codes, ReadSingle through Delete, built
 * once as static readonly OPCode values.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class RecordTypeDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.RecordTypeDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// Delete is Create(5), the highest number here, so a new operation would take 6 to stay
        /// unique within this module.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
