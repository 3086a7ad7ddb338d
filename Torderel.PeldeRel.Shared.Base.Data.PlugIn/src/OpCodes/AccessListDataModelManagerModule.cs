/*
 * Defines the access list data model manager's operation codes, ReadSingle through Delete numbered
 * 1 to 5, as static fields built once by Create.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class AccessListDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.AccessListDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// Every field passes the same Domain, Layer, MethodSet and MODULE, so code alone tells
        /// them apart.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
