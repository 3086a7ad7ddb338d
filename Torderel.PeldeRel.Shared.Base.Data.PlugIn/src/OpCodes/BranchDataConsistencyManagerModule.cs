/*
 * Holds the branch data consistency manager's operation codes as static OPCode values, each built
 * once by Create.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class BranchDataConsistencyManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.BranchDataConsistencyManager;

        public static readonly OPCode DataModelConnectionManager = Create(1);
        public static readonly OPCode DeleteGuidForBranchMissingCompany = Create(2);

        /// <summary>
        /// Only code differs between fields, so each number must stay unique here; tags defaults to
        /// None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
