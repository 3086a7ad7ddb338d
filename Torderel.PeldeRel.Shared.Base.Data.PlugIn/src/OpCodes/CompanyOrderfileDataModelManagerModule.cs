/*
 * Holds the five operation codes of the Orderfile data model manager, ReadSingle to Delete, each
 * an OPCode built once by Create.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CompanyOrderfileDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CompanyOrderfileDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// ComponentType.MethodSet is fixed here, so every code of this module carries the same
        /// component type.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
