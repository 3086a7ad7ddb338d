/*
 * Exposes the company cost unit data model manager's operation codes as static OPCode fields built
 * when the type initializes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CompanyCostUnitDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CompanyCostUnitDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// tags is optional and defaults to None; a caller of Create could pass other OPCodeTags,
        /// though none here do.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
