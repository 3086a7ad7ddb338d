/*
 * The op codes of the multi-index dialog, its processing, backend, partners and state, numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
    /// <summary>
    /// Codes of the multi-index dialog: each is (AppComponents, 9, 13, module 1, n) with no tags, n
    /// running from 1 to 37 without gaps; Execute, for example, is (AppComponents, 9, 13, 1, 1).
    /// </summary>
    public sealed class MultiIndexDialogModule : AppComponentsComponent
    {
        private const Module MODULE = Module.MultiIndexDialog;

        /// <summary>
        /// 1 to 8: execution, formatting of values, reading documents, and the service's mask and
        /// reset.
        /// </summary>
        public static readonly OPCode Execute = Create(MODULE, 1);
        public static readonly OPCode SetValuesForDocument = Create(MODULE, 2);
        public static readonly OPCode FormatIndexFieldValuesByType = Create(MODULE, 3);
        public static readonly OPCode FormatValueByType = Create(MODULE, 4);
        public static readonly OPCode ReadSelectedDocuments = Create(MODULE, 5);
        public static readonly OPCode ReadAllDocuments = Create(MODULE, 6);
        public static readonly OPCode ServiceShowMultiIndexMask = Create(MODULE, 7);
        public static readonly OPCode ServiceResetCurrentRun = Create(MODULE, 8);
        /// <summary>
        /// 9 to 14: the Business requests for initial editing data, a field group, a hierarchical
        /// item and a field, validation, and the field handler manager's reset.
        /// </summary>
        public static readonly OPCode RequestInitialEditingData = Create(MODULE, 9);
        public static readonly OPCode BusinessRequestFieldGroupForField = Create(MODULE, 10);
        public static readonly OPCode BusinessRequestHierarchicalDataItemForField = Create(MODULE, 11);
        public static readonly OPCode BusinessRequestFieldForHierarchicalDataItem = Create(MODULE, 12);
        public static readonly OPCode BusinessValidateFieldValueForField = Create(MODULE, 13);
        public static readonly OPCode BusinessFieldHandlerManagerReset = Create(MODULE, 14);
        public static readonly OPCode GetPartnerComponents = Create(MODULE, 15);
        public static readonly OPCode GetPartnerSetup = Create(MODULE, 16);
        public static readonly OPCode GetPartnerCategoryInfo = Create(MODULE, 17);
        public static readonly OPCode GetPartnerSetupData = Create(MODULE, 18);
        /// <summary>
        /// 19 and 20 are the Business variants of executing multi-indexing and removing a value
        /// field; 27 and 28 below carry the same names without the prefix and have codes of their
        /// own.
        /// </summary>
        public static readonly OPCode BusinessExecuteMultiIndexing = Create(MODULE, 19);
        public static readonly OPCode BusinessRemoveMultiIndexValueField = Create(MODULE, 20);
        public static readonly OPCode ShowMultiIndexDialog = Create(MODULE, 21);
        /// <summary>
        /// 22 to 26 mirror 9 to 13 by name without the Business prefix, yet keep their own numbers,
        /// so a trace tells the two apart by code.
        /// </summary>
        public static readonly OPCode RequestInitialEditingInfo = Create(MODULE, 22);
        public static readonly OPCode RequestFieldGroupForField = Create(MODULE, 23);
        public static readonly OPCode RequestHierarchicalDataItemForField = Create(MODULE, 24);
        public static readonly OPCode RequestFieldForHierarchicalDataItem = Create(MODULE, 25);
        public static readonly OPCode ValidateFieldValueForField = Create(MODULE, 26);
        public static readonly OPCode RemoveValueField = Create(MODULE, 27);
        public static readonly OPCode ExecuteMultiIndexing = Create(MODULE, 28);
        public static readonly OPCode CancelMultiIndexing = Create(MODULE, 29);
        public static readonly OPCode IsMultiIndexingRunning = Create(MODULE, 30);
        /// <summary>
        /// InitializeSmartParts and InitializeWorkspaces also appear among the note dialog's codes,
        /// where module 5 keeps them distinct.
        /// </summary>
        public static readonly OPCode InitializeSmartParts = Create(MODULE, 31);
        public static readonly OPCode InitializeWorkspaces = Create(MODULE, 32);
        public static readonly OPCode DialogOnTerminating = Create(MODULE, 33);
        public static readonly OPCode ProvideMultiIndexFields = Create(MODULE, 34);
        public static readonly OPCode ShowHierarchicalData = Create(MODULE, 35);
        /// <summary>
        /// 37 is the last number, so a new code takes 38.
        /// </summary>
        public static readonly OPCode QueryDocumentList = Create(MODULE, 36);
        public static readonly OPCode GetMultiIndexFields = Create(MODULE, 37);
    }
}
