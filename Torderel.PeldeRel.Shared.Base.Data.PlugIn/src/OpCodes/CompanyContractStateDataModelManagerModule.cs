/*
 * Supplies the company contract state data model manager's five operation codes, each created once
 * as a static readonly OPCode.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CompanyContractStateDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CompanyContractStateDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// No field passes tags, so all five codes carry OPCodeTags.None; Create(1), for example,
        /// builds ReadSingle from this MODULE and 1.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
