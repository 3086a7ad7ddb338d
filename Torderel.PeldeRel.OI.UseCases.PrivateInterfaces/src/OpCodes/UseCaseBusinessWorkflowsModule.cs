/*
 * Declares one read-only OPCode for each traced step of the business workflows. Each field is
 * built when the type initializes, no later than its first use, by passing a step number to the
 * private Create helper. Create fixes every other part of the code: the domain, the service, the
 * UseCases component and this class's module, so only the step number differs between fields.
 * Callers just reference a field when they trace a step, since the class holds no instance state
 * and needs no call order. Step numbers are unique here, 34 and 49 to 54 are unused, and 30 to 33
 * are declared out of numeric order.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// The decimal digits '281' based on the component identifier '9' of 'UseCases/BusinessWorkflows'
    /// </summary>
    public sealed class UseCaseBusinessWorkflowsModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Supplies the module byte that separates these codes from other modules that reuse the
        /// same step numbers. For example, ArchiveQueryOiUseCase here and SelectDmsDocument in
        /// UseCaseBusinessWorkflowsModule2 are both step 1 and differ only in this value. Because
        /// it is const, it is a compile-time value, so the static field initializers below never
        /// see an unset module. A static readonly field declared after them would be read while
        /// still holding its default, because static initializers run in textual order.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.UseCaseBusinessWorkflows;

        /// <summary>
        /// Builds every code in this class. Callers pass only the step number and, optionally,
        /// tags. No field here passes tags, so every code carries OPCodeTags.None. Create is
        /// private, so no other class can mint codes for this module through it. The fields are
        /// readonly, so each one keeps the single instance made during type initialization.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The arguments are, in order, domain, service, component byte, module byte, step
            // number and tags. For example, ReplacePhysicalDocument = Create(7) becomes
            // (OfficeIntegration, OfficeIntegration, (byte)UseCases,
            // (byte)UseCaseBusinessWorkflows, 7, None). Both byte casts convert enum constants, so
            // they are constant expressions: a member value outside 0 to 255 stops compilation
            // instead of wrapping. A new step needs a number not yet used in this class, because
            // two fields with the same number would be built from identical arguments.
            return new OPCode(OPDomain.OfficeIntegration, Service.OfficeIntegration, (byte)ServiceComponent.UseCases, (byte)MODULE, code, tags);
        }

        ///<summary>
        ///Document, 1, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveQueryOiUseCase
        ///</summary>
        public static readonly OPCode ArchiveQueryOiUseCase = Create(1);

        ///<summary>
        ///Document, 2, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveExecuteUseCase
        ///</summary>
        public static readonly OPCode ArchiveExecuteUseCase = Create(2);

        ///<summary>
        ///Document, 3, OfficeIntegration.UseCaseBusinessWorkflows.FillDocumentPropertiesViaIndexMask
        ///</summary>
        public static readonly OPCode FillDocumentPropertiesViaIndexMask = Create(3);

        ///<summary>
        ///Document, 4, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveDocumentAsDmsDocument
        ///</summary>
        public static readonly OPCode ArchiveDocumentAsDmsDocument = Create(4);

        ///<summary>
        ///Document, 5, OfficeIntegration.UseCaseBusinessWorkflows.FinalizeUseCaseArchive
        ///</summary>
        public static readonly OPCode FinalizeUseCaseArchive = Create(5);

        ///<summary>
        ///Document, 6, OfficeIntegration.UseCaseBusinessWorkflows.UpdateDmsDocumentForFiling
        ///</summary>
        public static readonly OPCode UpdateDmsDocumentForFiling = Create(6);

        ///<summary>
        ///Document, 7, OfficeIntegration.UseCaseBusinessWorkflows.ReplacePhysicalDocument
        ///</summary>
        public static readonly OPCode ReplacePhysicalDocument = Create(7);

        ///<summary>
        ///Document, 8, OfficeIntegration.UseCaseBusinessWorkflows.AddRevisionInformation
        ///</summary>
        public static readonly OPCode AddRevisionInformation = Create(8);

        ///<summary>
        ///Document, 9, OfficeIntegration.UseCaseBusinessWorkflows.GuardCheckoutStateOfCurrentDocument
        ///</summary>
        public static readonly OPCode GuardCheckoutStateOfCurrentDocument = Create(9);

        ///<summary>
        ///Document, 10, OfficeIntegration.UseCaseBusinessWorkflows.IsArchivingOfSubDocumentInSubFolder
        ///</summary>
        public static readonly OPCode IsArchivingOfSubDocumentInSubFolder = Create(10);

        ///<summary>
        ///Document, 11, OfficeIntegration.UseCaseBusinessWorkflows.EnforceCloseOfDmsDocument
        ///</summary>
        public static readonly OPCode EnforceCloseOfDmsDocument = Create(11);

        ///<summary>
        ///Document, 12, OfficeIntegration.UseCaseBusinessWorkflows.PreFinalizeSubDocumentInSubFolder
        ///</summary>
        public static readonly OPCode PreFinalizeSubDocumentInSubFolder = Create(12);

        ///<summary>
        ///Document, 13, OfficeIntegration.UseCaseBusinessWorkflows.PostFinalizeSubDocumentInSubFolder
        ///</summary>
        public static readonly OPCode PostFinalizeSubDocumentInSubFolder = Create(13);

        ///<summary>
        ///Document, 14, OfficeIntegration.UseCaseBusinessWorkflows.InsertPhysicalDocuments
        ///</summary>
        public static readonly OPCode InsertPhysicalDocuments = Create(14);

        ///<summary>
        ///Document, 15, OfficeIntegration.UseCaseBusinessWorkflows.RemoveFilesAfterArchiving
        ///</summary>
        public static readonly OPCode RemoveFilesAfterArchiving = Create(15);

        ///<summary>
        ///Document, 16, OfficeIntegration.UseCaseBusinessWorkflows.FillDocumentPropertiesFromEnvironment
        ///</summary>
        public static readonly OPCode FillDocumentPropertiesFromEnvironment = Create(16);

        ///<summary>
        ///Document, 17, OfficeIntegration.UseCaseBusinessWorkflows.CheckOiUseCasePrerequisites
        ///</summary>
        public static readonly OPCode CheckOiUseCasePrerequisites = Create(17);

        ///<summary>
        ///Document, 18, OfficeIntegration.UseCaseBusinessWorkflows.FillDocumentPropertiesFromLawyerContext
        ///</summary>
        public static readonly OPCode FillDocumentPropertiesFromLawyerContext = Create(18);

        ///<summary>
        ///Document, 19, OfficeIntegration.UseCaseBusinessWorkflows.PerformCancellationHandlingInLawyerContext
        ///</summary>
        public static readonly OPCode PerformCancellationHandlingInLawyerContext = Create(19);

        ///<summary>
        ///Document, 20, OfficeIntegration.UseCaseBusinessWorkflows.PerformInitialFilingFinalizationInLawyerContext
        ///</summary>
        public static readonly OPCode PerformInitialFilingFinalizationInLawyerContext = Create(20);

        ///<summary>
        ///Document, 21, OfficeIntegration.UseCaseBusinessWorkflows.QueryArchivingOiProfile
        ///</summary>
        public static readonly OPCode QueryArchivingOiProfile = Create(21);

        ///<summary>
        ///Document, 22, OfficeIntegration.UseCaseBusinessWorkflows.QueryArchiveProfileBasedOnLeafDocument
        ///</summary>
        public static readonly OPCode QueryArchiveProfileBasedOnLeafDocument = Create(22);

        ///<summary>
        ///Document, 23, OfficeIntegration.UseCaseBusinessWorkflows.AddOiProfileNameAsDocumentProperty
        ///</summary>
        public static readonly OPCode AddOiProfileNameAsDocumentProperty = Create(23);

        ///<summary>
        ///Document, 24, OfficeIntegration.UseCaseBusinessWorkflows.GuardRefreshOfUseCaseDocuments
        ///</summary>
        public static readonly OPCode GuardRefreshOfUseCaseDocuments = Create(24);

        ///<summary>
        ///Document, 25, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveMultipleDocumentsInAssociationContext
        ///</summary>
        public static readonly OPCode ArchiveMultipleDocumentsInAssociationContext = Create(25);

        ///<summary>
        ///Document, 26, OfficeIntegration.UseCaseBusinessWorkflows.SetApplicationContextInAssociationContext
        ///</summary>
        public static readonly OPCode SetApplicationContextInAssociationContext = Create(26);

        ///<summary>
        ///Document, 27, OfficeIntegration.UseCaseBusinessWorkflows.MemorizeAssociationContextDataFromDocument
        ///</summary>
        public static readonly OPCode MemorizeAssociationContextDataFromDocument = Create(27);

        ///<summary>
        ///Document, 28, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveCreateDmsDocument
        ///</summary>
        public static readonly OPCode ArchiveCreateDmsDocument = Create(28);

        ///<summary>
        ///Document, 29, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveCreateNewDmsDocumentBasedOnOpenedSubDocument
        ///</summary>
        public static readonly OPCode ArchiveCreateNewDmsDocumentBasedOnOpenedSubDocument = Create(29);

        ///<summary>
        ///Document, 32, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveIsDmsDocumentStructure
        ///</summary>
        public static readonly OPCode ArchiveIsDmsDocumentStructure = Create(32);

        ///<summary>
        ///Document, 33, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveQueryLeafDmsDocumentData
        ///</summary>
        public static readonly OPCode ArchiveQueryLeafDmsDocumentData = Create(33);

        ///<summary>
        ///Document, 30, OfficeIntegration.UseCaseBusinessWorkflows.PerformArchivePreChecks
        ///</summary>
        public static readonly OPCode PerformArchivePreChecks = Create(30);

        ///<summary>
        ///Document, 31, OfficeIntegration.UseCaseBusinessWorkflows.CheckCurrentAndCheckedByUser
        ///</summary>
        public static readonly OPCode CheckCurrentAndCheckedByUser = Create(31);

        ///<summary>
        ///Document, 35, OfficeIntegration.UseCaseBusinessWorkflows.AddToDocExecuteUseCase
        ///</summary>
        public static readonly OPCode AddToDocExecuteUseCase = Create(35);

        ///<summary>
        ///Document, 36, OfficeIntegration.UseCaseBusinessWorkflows.PerformArchivingUseCase
        ///</summary>
        public static readonly OPCode PerformArchivingUseCase = Create(36);

        ///<summary>
        ///Document, 37, OfficeIntegration.UseCaseBusinessWorkflows.UpdateExistingDmsDocument
        ///</summary>
        public static readonly OPCode UpdateExistingDmsDocument = Create(37);

        ///<summary>
        ///Document, 38, OfficeIntegration.UseCaseBusinessWorkflows.PrepareLeafDocumentInfo
        ///</summary>
        public static readonly OPCode PrepareLeafDocumentInfo = Create(38);

        ///<summary>
        ///Document, 39, OfficeIntegration.UseCaseBusinessWorkflows.FinalizeArchivingUseCase
        ///</summary>
        public static readonly OPCode FinalizeArchivingUseCase = Create(39);

        ///<summary>
        ///Document, 40, OfficeIntegration.UseCaseBusinessWorkflows.GetAddedLeafDocument
        ///</summary>
        public static readonly OPCode GetAddedLeafDocument = Create(40);

        ///<summary>
        ///Document, 41, OfficeIntegration.UseCaseBusinessWorkflows.CheckoutAddedLeafDocument
        ///</summary>
        public static readonly OPCode CheckoutAddedLeafDocument = Create(41);

        ///<summary>
        ///Document, 42, OfficeIntegration.UseCaseBusinessWorkflows.FinalizeUseCaseAddToDocument
        ///</summary>
        public static readonly OPCode FinalizeUseCaseAddToDocument = Create(42);

        ///<summary>
        ///Document, 43, OfficeIntegration.UseCaseBusinessWorkflows.CheckOfficeDocumentIfDmsDocument
        ///</summary>
        public static readonly OPCode CheckOfficeDocumentIfDmsDocument = Create(43);

        ///<summary>
        ///Document, 44, OfficeIntegration.UseCaseBusinessWorkflows.MemorizeOriginalOiDocument
        ///</summary>
        public static readonly OPCode MemorizeOriginalOiDocument = Create(44);

        ///<summary>
        ///Document, 45, OfficeIntegration.UseCaseBusinessWorkflows.RevertToInitialDocumentState
        ///</summary>
        public static readonly OPCode RevertToInitialDocumentState = Create(45);

        ///<summary>
        ///Document, 46, OfficeIntegration.UseCaseBusinessWorkflows.GuardDestinationDocumentIsUseable
        ///</summary>
        public static readonly OPCode GuardDestinationDocumentIsUseable = Create(46);

        ///<summary>
        ///Document, 47, OfficeIntegration.UseCaseBusinessWorkflows.CleanupDestinationDocument
        ///</summary>
        public static readonly OPCode CleanupDestinationDocument = Create(47);

        ///<summary>
        ///Document, 48, OfficeIntegration.UseCaseBusinessWorkflows.BeAwareOfProfileSettingArchiveAndClose
        ///</summary>
        public static readonly OPCode BeAwareOfProfileSettingArchiveAndClose = Create(48);

        ///<summary>
        ///Document, 55, OfficeIntegration.UseCaseBusinessWorkflows.ArchiveNewExecuteUseCase
        ///</summary>
        public static readonly OPCode ArchiveNewExecuteUseCase = Create(55);

        ///<summary>
        ///Document, 56, OfficeIntegration.UseCaseBusinessWorkflows.PerformUseCaseInitialFiling
        ///</summary>
        public static readonly OPCode PerformUseCaseInitialFiling = Create(56);
    }
}
