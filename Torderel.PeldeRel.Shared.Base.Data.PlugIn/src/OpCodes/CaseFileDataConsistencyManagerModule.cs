/*
 * Declares ten operation codes for the case-file data consistency manager, covering
 * redundant-relation refreshes, case-file saving and duplicate removal, each built by Create from
 * this module's identity and a sequential number.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class CaseFileDataConsistencyManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.CaseFileDataConsistencyManager;

        /// <summary>
        /// The singular and plural refresh variants get separate numbers, 1 and 2, so each has its
        /// own code.
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create(1);
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create(2);
        public static readonly OPCode DataModelConnectionManager = Create(3);
        public static readonly OPCode RefreshRedundantRelationOrderForNumber = Create(4);
        public static readonly OPCode RefreshRedundantRelationOrderForYearNumber = Create(5);
        public static readonly OPCode RefreshRedundantRelationOrders = Create(6);
        public static readonly OPCode RefreshRedundantRelationClients = Create(7);
        public static readonly OPCode RefreshRedundantRelationClient = Create(8);
        public static readonly OPCode SaveCaseFiles = Create(9);
        public static readonly OPCode DeleteDuplicateUnitsByNumber = Create(10);

        /// <summary>
        /// Numbers run from 1 to 10 without gaps, so a new code takes 11; reusing a number would
        /// give two fields identical arguments.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
