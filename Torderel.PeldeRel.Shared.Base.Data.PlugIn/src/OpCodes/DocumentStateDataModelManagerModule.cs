/*
 * Provides the document state data model manager's five operation codes as static OPCode values,
 * one per CRUD operation.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class DocumentStateDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.DocumentStateDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// Create combines the inherited Domain and Layer, MethodSet, this MODULE and the code, so
        /// the same numbers in other modules stay distinct.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
