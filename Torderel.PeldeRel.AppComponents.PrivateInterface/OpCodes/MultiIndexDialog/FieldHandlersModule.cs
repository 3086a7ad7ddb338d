/*
 * The op codes of the multi-index field handlers and validators, numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog
{
    /// <summary>
    /// Codes of the field handlers: each is (AppComponents, subsystem 9, layer 13, module 2, n)
    /// with no tags, n running from 1 to 43 without gaps and grouped by handler. They are static
    /// readonly, so the static initializer sets each code once and it can't be reassigned.
    /// </summary>
    public sealed class FieldHandlersModule : AppComponentsComponent
    {
        /// <summary>
        /// FieldHandlers is 2, the multi-index dialog's module is 1 and the company-data handlers'
        /// module is 3, so the same n in those classes still gives distinct codes.
        /// </summary>
        private const Module MODULE = Module.FieldHandlers;

        /// <summary>
        /// 1 and 2: the BrowseData handler; BrowseDataGetValueFieldGroup, for example, is
        /// (AppComponents, 9, 13, 2, 2).
        /// </summary>
        public static readonly OPCode BrowseDataGetInitialEditingInfo = Create(MODULE, 1);
        public static readonly OPCode BrowseDataGetValueFieldGroup = Create(MODULE, 2);
        /// <summary>
        /// 3 to 10: the CasefileClientOrder handler, with codes 8 to 10 split into client, order
        /// and casefile.
        /// </summary>
        public static readonly OPCode CasefileClientOrderFieldHandlerGetInitialEditingInfo = Create(MODULE, 3);
        public static readonly OPCode CasefileClientOrderGetValueFieldGroup = Create(MODULE, 4);
        public static readonly OPCode CasefileClientOrderFieldHandlerInitialize = Create(MODULE, 5);
        public static readonly OPCode CasefileClientOrderFieldHandlerMakeResultValueFieldGroupFromCurrentField = Create(MODULE, 6);
        public static readonly OPCode CasefileCientOrderAddDependentFieldsToGroup = Create(MODULE, 7);
        public static readonly OPCode CasefileClientOrderAddDependentFieldsForClient = Create(MODULE, 8);
        public static readonly OPCode CasefileClientOrderAddDependentFieldsForOrder = Create(MODULE, 9);
        public static readonly OPCode CasefileClientOrderAddDependentFieldsForCasefile = Create(MODULE, 10);
        /// <summary>
        /// 11 stands alone for DataAccessInformation.
        /// </summary>
        public static readonly OPCode DataAccessInformation = Create(MODULE, 11);
        /// <summary>
        /// 12 to 16: the DateAndCheckField handler.
        /// </summary>
        public static readonly OPCode DateAndCheckFieldGetInitialEditingInfo = Create(MODULE, 12);
        public static readonly OPCode DateAndCheckFieldGetValueFieldGroup = Create(MODULE, 13);
        public static readonly OPCode DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField = Create(MODULE, 14);
        public static readonly OPCode DateAndCheckFieldAddDependentFieldsToGroup = Create(MODULE, 15);
        public static readonly OPCode DateAndCheckFieldAddDependentFieldsForReminder = Create(MODULE, 16);
        /// <summary>
        /// 17 to 29: the filing plan, from building its hierarchical data items to the dependent
        /// fields for area and folder, each given or empty, and for register only when given.
        /// </summary>
        public static readonly OPCode FilingPlanCreateHierarchicalDataItem = Create(MODULE, 17);
        public static readonly OPCode FilingPlanCreateFilingPlan = Create(MODULE, 18);
        public static readonly OPCode FilingPlanAddFoldersForArea = Create(MODULE, 19);
        public static readonly OPCode FilingPlanAddRegistersForFolder = Create(MODULE, 20);
        public static readonly OPCode FilingPlanGetInitialEditingInfo = Create(MODULE, 21);
        public static readonly OPCode FilingPlanGetValueFieldGroup = Create(MODULE, 22);
        public static readonly OPCode FilingPlanRequestHierarchicalDataView = Create(MODULE, 23);
        public static readonly OPCode FilingPlanRequestFieldForHierarchicalDataItem = Create(MODULE, 24);
        public static readonly OPCode FilingPlanAddDependentFieldsWhenAreaIsGiven = Create(MODULE, 25);
        public static readonly OPCode FilingPlanAddDependentFieldsWhenAreaIsEmpty = Create(MODULE, 26);
        public static readonly OPCode FilingPlanAddDependentFieldsWhenFolderIsGiven = Create(MODULE, 27);
        public static readonly OPCode FilingPlanAddDependentFieldsWhenFolderIsEmpty = Create(MODULE, 28);
        public static readonly OPCode FilingPlanAddDependentFieldsWhenRegisterIsGiven = Create(MODULE, 29);
        /// <summary>
        /// 30 to 32: the LookupTable handler.
        /// </summary>
        public static readonly OPCode LookupTableGetInitialEditingInfo = Create(MODULE, 30);
        public static readonly OPCode LookupTableGetValueFieldGroup = Create(MODULE, 31);
        public static readonly OPCode LookupTableGetDdcFieldForMultiIndexField = Create(MODULE, 32);
        /// <summary>
        /// SimpleText has only a value-field-group code and no initial-editing-info code.
        /// </summary>
        public static readonly OPCode SimpleTextGetValueFieldGroup = Create(MODULE, 33);
        /// <summary>
        /// 34 to 41: UserRelated, YearMonthDate, YearMonthAssessment and YesNoCheck, each with a
        /// GetInitialEditingInfo code followed by a GetValueFieldGroup code.
        /// </summary>
        public static readonly OPCode UserRelatedGetInitialEditingInfo = Create(MODULE, 34);
        public static readonly OPCode UserRelatedGetValueFieldGroup = Create(MODULE, 35);
        public static readonly OPCode YearMonthDateGetInitialEditingInfo = Create(MODULE, 36);
        public static readonly OPCode YearMonthDateGetValueFieldGroup = Create(MODULE, 37);
        public static readonly OPCode YearMonthAssessmentGetInitialEditingInfo = Create(MODULE, 38);
        public static readonly OPCode YearMonthAssessmentGetValueFieldGroup = Create(MODULE, 39);
        public static readonly OPCode YesNoCheckGetInitialEditingInfo = Create(MODULE, 40);
        public static readonly OPCode YesNoCheckGetValueFieldGroup = Create(MODULE, 41);
        /// <summary>
        /// 42 and 43 for EmployeeField are the last codes; a new code takes 44, because a number
        /// used twice would give two operations one OPCode.
        /// </summary>
        public static readonly OPCode EmployeeFieldAddDependentFields = Create(MODULE, 42);
        public static readonly OPCode EmployeeFieldGetValueFieldGroup = Create(MODULE, 43);
    }
}
