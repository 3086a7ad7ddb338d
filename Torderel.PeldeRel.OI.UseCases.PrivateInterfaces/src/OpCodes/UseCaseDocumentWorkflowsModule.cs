/*
 * Declares trace codes for the document close, open and save workflows as static read-only OPCode
 * fields. Each field is created once, during type initialization, by the private Create helper
 * from a single step number. Steps 1 to 9 and 30 begin with BeforeClose, 10 to 17 with Open, 20
 * and 21 with BeforeSave, while 18 and 34 are the exceptions. Numbers 19, 22 to 29 and 31 to 33
 * are unused, and no number repeats.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// The decimal digits '280' based on the component identifier '8' of 'UseCases/DocumentWorkflows'
    /// </summary>
    public sealed class UseCaseDocumentWorkflowsModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Gives these codes their own module byte. Step numbers that also occur in the
        /// business-workflow classes, such as 1, which is BeforeCloseExecuteUseCase here, therefore
        /// still produce distinct argument sets. As a const, it holds a compile-time value that the
        /// field initializers can always rely on.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.UseCaseDocumentWorkflows;

        /// <summary>
        /// All fields call Create without tags, so each code carries OPCodeTags.None. Being
        /// private, Create limits this module's codes to the fields declared below.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // For example, OpenExecuteUseCase = Create(10) becomes (OfficeIntegration,
            // OfficeIntegration, (byte)UseCases, (byte)UseCaseDocumentWorkflows, 10, None). Both
            // byte casts are of enum constants, so an out-of-range member value is rejected at
            // compile time.
            return new OPCode(OPDomain.OfficeIntegration, Service.OfficeIntegration, (byte)ServiceComponent.UseCases, (byte)MODULE, code, tags);
        }

        ///<summary>
        ///Document, 1, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseExecuteUseCase
        ///</summary>
        public static readonly OPCode BeforeCloseExecuteUseCase = Create(1);

        ///<summary>
        ///Document, 2, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseSetAbortCloseProcessingInUseCaseInfos
        ///</summary>
        public static readonly OPCode BeforeCloseSetAbortCloseProcessingInUseCaseInfos = Create(2);

        ///<summary>
        ///Document, 3, OfficeIntegration.UseCaseDocumentWorkflows.BeforeClosePerformCleanUpForDocument
        ///</summary>
        public static readonly OPCode BeforeClosePerformCleanUpForDocument = Create(3);

        ///<summary>
        ///Document, 4, OfficeIntegration.UseCaseDocumentWorkflows.BeforeClosePerformCleanUpForOutlookItem
        ///</summary>
        public static readonly OPCode BeforeClosePerformCleanUpForOutlookItem = Create(4);

        ///<summary>
        ///Document, 5, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseRemoveLegacyLinksSubDocuments
        ///</summary>
        public static readonly OPCode BeforeCloseRemoveLegacyLinksSubDocuments = Create(5);

        ///<summary>
        ///Document, 6, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseCreateDmsDocument
        ///</summary>
        public static readonly OPCode BeforeCloseCreateDmsDocument = Create(6);

        ///<summary>
        ///Document, 7, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseCreateNewDmsDocumentBasedOnOpenedSubDocument
        ///</summary>
        public static readonly OPCode BeforeCloseCreateNewDmsDocumentBasedOnOpenedSubDocument = Create(7);

        ///<summary>
        ///Document, 8, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseIsDmsDocumentStructure
        ///</summary>
        public static readonly OPCode BeforeCloseIsDmsDocumentStructure = Create(8);

        ///<summary>
        ///Document, 9, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseQueryLeafDmsDocumentData
        ///</summary>
        public static readonly OPCode BeforeCloseQueryLeafDmsDocumentData = Create(9);

        ///<summary>
        ///Document, 10, OfficeIntegration.UseCaseDocumentWorkflows.OpenExecuteUseCase
        ///</summary>
        public static readonly OPCode OpenExecuteUseCase = Create(10);

        ///<summary>
        ///Document, 11, OfficeIntegration.UseCaseDocumentWorkflows.OpenCheckOiUseCasePrerequisites
        ///</summary>
        public static readonly OPCode OpenCheckOiUseCasePrerequisites = Create(11);

        ///<summary>
        ///Document, 12, OfficeIntegration.UseCaseDocumentWorkflows.OpenCreateOrUpdateDmsDocument
        ///</summary>
        public static readonly OPCode OpenCreateOrUpdateDmsDocument = Create(12);

        ///<summary>
        ///Document, 13, OfficeIntegration.UseCaseDocumentWorkflows.OpenQueryLeafDmsDocumentData
        ///</summary>
        public static readonly OPCode OpenQueryLeafDmsDocumentData = Create(13);

        ///<summary>
        ///Document, 14, OfficeIntegration.UseCaseDocumentWorkflows.OpenIsDmsDocumentStructure
        ///</summary>
        public static readonly OPCode OpenIsDmsDocumentStructure = Create(14);

        ///<summary>
        ///Document, 15, OfficeIntegration.UseCaseDocumentWorkflows.OpenCreateNewDmsDocumentBasedOnOpenedSubDocument
        ///</summary>
        public static readonly OPCode OpenCreateNewDmsDocumentBasedOnOpenedSubDocument = Create(15);

        ///<summary>
        ///Document, 16, OfficeIntegration.UseCaseDocumentWorkflows.OpenBeAwareOfDocumentLinks
        ///</summary>
        public static readonly OPCode OpenBeAwareOfDocumentLinks = Create(16);

        ///<summary>
        ///Document, 17, OfficeIntegration.UseCaseDocumentWorkflows.OpenBeAwareOfDocumentPropertiesUpdate
        ///</summary>
        public static readonly OPCode OpenBeAwareOfDocumentPropertiesUpdate = Create(17);

        ///<summary>
        ///Document, 18, OfficeIntegration.UseCaseDocumentWorkflows.DmsDocWithOutOiInitialFiling
        ///</summary>
        public static readonly OPCode DmsDocWithOutOiInitialFiling = Create(18);

        ///<summary>
        ///Document, 20, OfficeIntegration.UseCaseDocumentWorkflows.BeforeSaveExecuteUseCase
        ///</summary>
        public static readonly OPCode BeforeSaveExecuteUseCase = Create(20);

        ///<summary>
        ///Document, 21, OfficeIntegration.UseCaseDocumentWorkflows.BeforeSaveCleanUpDmsDocuments
        ///</summary>
        public static readonly OPCode BeforeSaveCleanUpDmsDocuments = Create(21);

        ///<summary>
        ///Document, 30, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseInLawyerContextExecuteUseCase
        ///</summary>
        public static readonly OPCode BeforeCloseInLawyerContextExecuteUseCase = Create(30);

        ///<summary>
        ///Document, 34, OfficeIntegration.UseCaseDocumentWorkflows.BeforeCloseInLawyerCheckOiUseCasePrerequisites
        ///</summary>
        public static readonly OPCode BeforeCloseInLawyerCheckOiUseCasePrerequisites = Create(34);
    }
}
