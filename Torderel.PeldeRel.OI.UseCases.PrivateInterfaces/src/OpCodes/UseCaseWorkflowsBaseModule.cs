/*
 * Supplies the trace operation codes for the base classes of the office-integration use-cases:
 * executing, guarding, checkout and checkin, parent and root document refreshes, and Outlook item
 * handling. Every field is a static readonly OPCode made once at type initialization by Create.
 * Create combines the application domain, the office-integration component, major version 23, the
 * base-classes module and the given number. Nothing is mutable, so callers simply read the fields
 * in any order.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// Define OP-Codes for base use-cases for office integration
    /// </summary>
    public sealed class UseCaseWorkflowsBaseModule : OfficeIntegrationComponent
    {
        #region Fields
        
        /// <summary>
        /// This module part separates these codes from the workflows and presentation classes,
        /// which reuse the same numbers 1 upward with their own module value.
        /// </summary>
        private const Module MODULE = Module.UseCases_WorkflowsBaseClasses;

        /// <summary>
        /// Creates a <see cref="OPCode"/> for this module
        /// </summary>
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // All fields rely on the default tags, so each code here carries OPCodeTags.None.
            return new OPCode(OPDomain.Application,
                              (int) Component.OfficeIntegration,
                              (int) VersionMajor.Version23,
                              (int) MODULE,
                              code,
                              tags);
        }

        #endregion

        #region Behaviors
        
        /// <summary>
        /// Numbers run contiguously from 1 to 44. Because domain, component, version and module are
        /// fixed for this class, two fields given the same number would produce equal codes.
        /// </summary>
        public static readonly OPCode ExecuteApplication = Create(1);

        public static readonly OPCode ExecuteDocument = Create(2);

        /// <summary>
        /// This is the same name as code 20 in the workflows class, but the module part differs, so
        /// the two are separate codes.
        /// </summary>
        public static readonly OPCode IsDmsCheckoutDirectory = Create(3);

        public static readonly OPCode QueryOiProfileForUseCase = Create(4);

        public static readonly OPCode SaveCurrentDocumentToTemporaryOiDocument = Create(5);

        public static readonly OPCode SetMaskContextContainer = Create(6);

        public static readonly OPCode SerializeContextContainerToDmsDocument = Create(7);

        public static readonly OPCode CloseDmsDocument = Create(8);

        public static readonly OPCode GuardAccessibleDocument = Create(9);

        public static readonly OPCode EnforceCloseOfDmsDocument = Create(10);

        public static readonly OPCode CheckoutCurrentDmsDocument = Create(11);

        public static readonly OPCode GuardPhysicalDmsDocument = Create(12);

        public static readonly OPCode SwitchOfficeDocumentToCheckoutPath = Create(13);

        public static readonly OPCode CheckinCurrentDmsDocument = Create(14);

        public static readonly OPCode DiscardCurrentDmsDocument = Create(15);

        public static readonly OPCode GuardSaperionApplication = Create(16);

        public static readonly OPCode CheckOiUseCasePrerequisites = Create(17);

        public static readonly OPCode GetUidFromDmsCheckoutDirectory = Create(18);

        public static readonly OPCode GuardPhysicalOfficeDocument = Create(19);

        public static readonly OPCode GetParentDocument = Create(20);

        public static readonly OPCode RefreshLeafParentDocument = Create(21);

        public static readonly OPCode RefreshLeafDocument = Create(22);

        public static readonly OPCode GetRootDocument = Create(23);

        public static readonly OPCode RefreshInitialFilingDocuments = Create(24);

        public static readonly OPCode GuardParentDocumentWithFallback = Create(25);

        public static readonly OPCode RefreshLeafParentBasedOnLeafXhDoc = Create(26);

        public static readonly OPCode RefreshAssociatedRootDocument = Create(27);
        
        public static readonly OPCode MemorizeOriginalDocumentXhDocs = Create(28);

        public static readonly OPCode GuardDiscardOfOriginalDmsDocument = Create(29);
        
        public static readonly OPCode IsDmsDocument = Create(30);
        
        public static readonly OPCode EnsureToSaveOfficeDocument = Create(31);

        public static readonly OPCode BeAwareOfOutlookItemAttachments = Create(32);

        public static readonly OPCode SaveOutlookItemAttachments = Create(33);

        public static readonly OPCode BeAwareOfOutlookItemUnlocking = Create(34);

        public static readonly OPCode BeAwareOfOutlookBulkMode = Create(35);
        
        public static readonly OPCode SaveOutlookItemsInBulkMode = Create(36);
        
        public static readonly OPCode GuardRichClientWindowState = Create(37);

        public static readonly OPCode CanGetExclusiveAccess = Create(38);

        public static readonly OPCode UpdateCaptionsAndFields = Create(39);
 
        public static readonly OPCode GuardOfficeDocumentMacroEnabled = Create(40);

        public static readonly OPCode GuardModifiableDocument = Create(41);

        public static readonly OPCode BeAwareOfOutlookArchiveAndDelete = Create(42);

        public static readonly OPCode IsAssociationContext = Create(43);
 
        /// <summary>
        /// This is the highest number in the class, so a new code that continues the contiguous run
        /// would take 45.
        /// </summary>
        public static readonly OPCode DeleteNativeDocumentMetadata = Create(44);
        
        #endregion
    }
}
