/*
 * Defines the trace operation codes that the master-data transfer cache manager uses to record its
 * operations. Every code is built through Create, which fixes the component and component module
 * taken from the base class, the functional area Communication and the module MODULE_4. The codes
 * in this class therefore differ only in their number and tags. Two fields sharing a number would
 * produce codes that cannot be told apart in a trace.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    /// <summary>
    /// The class holds no instance state and exposes its codes only as static readonly fields.
    /// </summary>
    public sealed class MasterDataTransferCacheManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Every code below carries this module value, so changing it moves all forty codes
        /// together.
        /// </summary>
        private const Module MODULE = Module.MODULE_4;

        /// <summary>
        /// Tags default to NONE, and every field below relies on that default.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.NONE)
        {
            return new OPCode(component: Component, compModule: COMPONENTMODULE, functional: Functional.Communication, module: MODULE, code: code, tags: tags);
        }

        /// <summary>
        /// Numbers run from 1 to 40 without gaps, so a new operation takes 41.
        /// </summary>
        public static readonly OPCode GetCompanyById = Create(1);
        public static readonly OPCode GetCompanyByGuid = Create(2);
        public static readonly OPCode GetBranchByGuid = Create(3);
        public static readonly OPCode GetSubjectGroupByGuid = Create(4);
        public static readonly OPCode GetCostCentreByGuid = Create(5);
        public static readonly OPCode GetClientByGuid = Create(6);
        public static readonly OPCode GetOrderByYearNumber = Create(7);
        public static readonly OPCode GetUnitByNumber = Create(8);
        public static readonly OPCode GetClerkByGuidFromDataProvider = Create(9);
        public static readonly OPCode InitAllClerksFromDataProvider = Create(10);
        public static readonly OPCode AddCompanyToCacheAndSddCache = Create(11);
        public static readonly OPCode AddCompanyToCache = Create(12);
        public static readonly OPCode AddBranchToCache = Create(13);
        public static readonly OPCode AddSubjectGroupToCache = Create(14);
        public static readonly OPCode AddCostCentreToCache = Create(15);
        public static readonly OPCode AddClientToCache = Create(16);
        public static readonly OPCode AddOrderToCache = Create(17);
        public static readonly OPCode AddUnitToCache = Create(18);
        public static readonly OPCode ClearAllCompanyCache = Create(19);
        public static readonly OPCode ClearBranchCache = Create(20);
        public static readonly OPCode ClearSubjectGroupCache = Create(21);
        public static readonly OPCode ClearCostCentreCache = Create(22);
        public static readonly OPCode ClearClientCache = Create(23);
        public static readonly OPCode CompanyCacheCheckMaxElementsCount = Create(24);
        public static readonly OPCode BranchCacheCheckMaxElementsCount = Create(25);
        public static readonly OPCode SubjectGroupCacheCheckMaxElementsCount = Create(26);
        public static readonly OPCode CostCentreCacheCheckMaxElementsCount = Create(27);
        public static readonly OPCode ClientCacheCheckMaxElementsCount = Create(28);
        public static readonly OPCode OrderCacheCheckMaxElementsCount = Create(29);
        public static readonly OPCode UnitCacheCheckMaxElementsCount = Create(30);
        /// <summary>
        /// Numbers do not follow the grouping by kind: the clear codes for orders, units, all units
        /// and clerks come after the count checks. Look codes up by name rather than by numeric
        /// range.
        /// </summary>
        public static readonly OPCode ClearOrderCache = Create(31);
        public static readonly OPCode ClearUnitCache = Create(32);
        public static readonly OPCode ClearAllUnitCache = Create(33);
        public static readonly OPCode ClearClerkCache = Create(34);
        /// <summary>
        /// Codes 35 to 40 cover the Sdd cache and the client and order transfers.
        /// </summary>
        public static readonly OPCode AddClientToSddCache = Create(35);
        public static readonly OPCode TransferClients = Create(36);
        public static readonly OPCode AddOrderToSddCache = Create(37);
        public static readonly OPCode TransferOrders = Create(38);
        public static readonly OPCode SddCacheContainsOrder = Create(39);
        public static readonly OPCode SddCacheContainsClient = Create(40);
    }
}
