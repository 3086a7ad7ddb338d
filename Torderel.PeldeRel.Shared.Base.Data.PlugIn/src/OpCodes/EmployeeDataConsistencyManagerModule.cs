/*
 * Declares the employee data consistency manager's three operation codes, numbered 1 to 3.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class EmployeeDataConsistencyManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.EmployeeDataConsistencyManager;

        public static readonly OPCode DataModelConnectionManager = Create(1);
        public static readonly OPCode RefreshRedundantRelationClients = Create(2);
        public static readonly OPCode RefreshRedundantRelationClient = Create(3);

        /// <summary>
        /// RefreshRedundantRelationClients is 2 here but 7 in the case-file module, because numbers
        /// count only within each MODULE.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
