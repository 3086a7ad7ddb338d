/*
 * Declares operation codes for the company nominal account data model manager, numbering its
 * ReadSingle, Read, Insert, Update and Delete operations 1 to 5.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CompanyNominalAccountDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CompanyNominalAccountDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// For example, Update is Create(4): the shared module identity plus code 4, with no tags.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
