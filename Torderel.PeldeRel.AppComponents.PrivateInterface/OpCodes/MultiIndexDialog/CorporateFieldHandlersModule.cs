/*
 * The op codes of the multi-index field handlers of company data (debtors and creditors, employees, articles, data stores), numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
    /// <summary>
    /// Every code here is Create(Module.CorporateFieldHandlers, n): domain AppComponents, subsystem
    /// 9, layer 13, module 3, no tags, with n running from 1 to 15 without gaps.
    /// </summary>
    public sealed class CorporateFieldHandlersModule : AppComponentsComponent
    {
        /// <summary>
        /// Module number 3 keeps these codes apart from codes with the same n in other modules.
        /// </summary>
        private const Module MODULE = Module.CorporateFieldHandlers;

        /// <summary>
        /// Codes 1 to 7 are the commodity operations; FillCommodityData, for example, is
        /// (AppComponents, 9, 13, 3, 3).
        /// </summary>
        public static readonly OPCode CommodityGetInitialEditingInfo = Create(MODULE, 1);
        public static readonly OPCode CommodityGetValueFieldGroup = Create(MODULE, 2);
        public static readonly OPCode FillCommodityData = Create(MODULE, 3);
        public static readonly OPCode CreateNewFieldCommodityGroup = Create(MODULE, 4);
        public static readonly OPCode AddDependentCommodityField = Create(MODULE, 5);
        public static readonly OPCode ExecuteCommodityNumberStrategy = Create(MODULE, 6);
        public static readonly OPCode ExecuteCommodityNameStrategy = Create(MODULE, 7);
        /// <summary>
        /// Codes 8 to 15 are the DebCred and DebKred operations; the next free number is 16, and a
        /// number used twice would give two operations the same code.
        /// </summary>
        public static readonly OPCode DebCredGetInitialEditingInfo = Create(MODULE, 8);
        public static readonly OPCode DebCredGetValueFieldGroup = Create(MODULE, 9);
        public static readonly OPCode GetDebCredData = Create(MODULE, 10);
        public static readonly OPCode CreateNewFieldDebCredGroup = Create(MODULE, 11);
        public static readonly OPCode AddDependentDebCredField = Create(MODULE, 12);
        public static readonly OPCode ExecuteDebKredNrStrategy = Create(MODULE, 13);
        public static readonly OPCode ExecuteDebKredBezStrategy = Create(MODULE, 14);
        public static readonly OPCode ExecuteDebKredAbwNrStrategy = Create(MODULE, 15);
    }
}
