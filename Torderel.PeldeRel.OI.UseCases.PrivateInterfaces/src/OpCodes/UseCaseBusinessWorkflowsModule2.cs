/*
 * Declares the second set of business-workflow trace codes as static read-only OPCode fields, each
 * made once during type initialization by the private Create helper. Only the step number varies
 * between fields; domain, service, component and module are the same for all of them. Step numbers
 * begin new tens at 10, 20 and 30: 1 to 6, 10 to 15, 20 to 24 and 30 to 46, with no number used
 * twice. Code that traces a step reads the matching field directly, and no shared mutable state or
 * call order is involved.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// The decimal digits '286' based on the component identifier '14' of 'UseCases/BusinessWorkflows'
    /// </summary>
    public sealed class UseCaseBusinessWorkflowsModule2 : OfficeIntegrationComponent
    {
        /// <summary>
        /// This module value is what keeps these codes apart from UseCaseBusinessWorkflowsModule,
        /// which uses the same component and overlapping step numbers. For example, step 30 is
        /// MultiArchivingExecuteUseCase here and PerformArchivePreChecks there, and the two differ
        /// only in this byte. Declaring it const makes it a compile-time constant, so the field
        /// initializers below can use it no matter where they appear relative to it.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.UseCaseBusinessWorkflows2;

        /// <summary>
        /// Every field here calls Create with just a number, so every code gets the default
        /// OPCodeTags.None. Passing a tag value is the only way a single code could differ in tags
        /// from its neighbours. Because Create is private, the set of codes for this module is
        /// exactly the fields declared in this class.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The call builds the code from the domain, service, component byte, module byte, step
            // number and tags, in that order. For example, GuardMasterDocumentToBeUseable =
            // Create(46) becomes (OfficeIntegration, OfficeIntegration, (byte)UseCases,
            // (byte)UseCaseBusinessWorkflows2, 46, None). The byte casts act on enum constants, so
            // an enum value beyond the byte range would fail at compile time rather than wrap. A
            // new step must take an unused number, or it would share all six arguments with an
            // existing field.
            return new OPCode(OPDomain.OfficeIntegration, Service.OfficeIntegration, (byte)ServiceComponent.UseCases, (byte)MODULE, code, tags);
        }

        ///<summary>
        ///Document, 1, OfficeIntegration.UseCaseBusinessWorkflows2.SelectDmsDocument
        ///</summary>
        public static readonly OPCode SelectDmsDocument = Create(1);

        ///<summary>
        ///Document, 2, OfficeIntegration.UseCaseBusinessWorkflows2.QueryDmsDocumentForOfficeDocument
        ///</summary>
        public static readonly OPCode QueryDmsDocumentForOfficeDocument = Create(2);

        ///<summary>
        ///Document, 3, OfficeIntegration.UseCaseBusinessWorkflows2.SelectDestinationDocument
        ///</summary>
        public static readonly OPCode SelectDestinationDocument = Create(3);

        ///<summary>
        ///Document, 4, OfficeIntegration.UseCaseBusinessWorkflows2.ToggleEmaGlobalVariable
        ///</summary>
        public static readonly OPCode ToggleEmaGlobalVariable = Create(4);

        ///<summary>
        ///Document, 5, OfficeIntegration.UseCaseBusinessWorkflows2.SelectSubDocumentFromRoot
        ///</summary>
        public static readonly OPCode SelectSubDocumentFromRoot = Create(5);

        ///<summary>
        ///Document, 6, OfficeIntegration.UseCaseBusinessWorkflows2.SelectSubDocumentsFromRoot
        ///</summary>
        public static readonly OPCode SelectSubDocumentsFromRoot = Create(6);

        ///<summary>
        ///Document, 10, OfficeIntegration.UseCaseBusinessWorkflows2.InsertLinkExecuteUseCase
        ///</summary>
        public static readonly OPCode InsertLinkExecuteUseCase = Create(10);

        ///<summary>
        ///Document, 11, OfficeIntegration.UseCaseBusinessWorkflows2.TriggerCreationOfDocumentLink
        ///</summary>
        public static readonly OPCode TriggerCreationOfDocumentLink = Create(11);

        ///<summary>
        ///Document, 12, OfficeIntegration.UseCaseBusinessWorkflows2.TriggerCreationOfOutlookLink
        ///</summary>
        public static readonly OPCode TriggerCreationOfOutlookLink = Create(12);

        ///<summary>
        ///Document, 13, OfficeIntegration.UseCaseBusinessWorkflows2.ProcessSingleDocumentLinkExcludingOutlook
        ///</summary>
        public static readonly OPCode ProcessSingleDocumentLinkExcludingOutlook = Create(13);

        ///<summary>
        ///Document, 14, OfficeIntegration.UseCaseBusinessWorkflows2.ProcessDocumentLinksForOutlook
        ///</summary>
        public static readonly OPCode ProcessDocumentLinksForOutlook = Create(14);

        ///<summary>
        ///Document, 15, OfficeIntegration.UseCaseBusinessWorkflows2.ProcessDocumentLinksAsOriginalFile
        ///</summary>
        public static readonly OPCode ProcessDocumentLinksAsOriginalFile = Create(15);

        ///<summary>
        ///Document, 20, OfficeIntegration.UseCaseBusinessWorkflows2.QueryExecuteUseCase
        ///</summary>
        public static readonly OPCode QueryExecuteUseCase = Create(20);

        ///<summary>
        ///Document, 21, OfficeIntegration.UseCaseBusinessWorkflows2.PrepareDmsDocument
        ///</summary>
        public static readonly OPCode PrepareDmsDocument = Create(21);

        ///<summary>
        ///Document, 22, OfficeIntegration.UseCaseBusinessWorkflows2.CheckoutDmsDocument
        ///</summary>
        public static readonly OPCode CheckoutDmsDocument = Create(22);

        ///<summary>
        ///Document, 23, OfficeIntegration.UseCaseBusinessWorkflows2.OpenDmsDocumentInOffice
        ///</summary>
        public static readonly OPCode OpenDmsDocumentInOffice = Create(23);

        ///<summary>
        ///Document, 24, OfficeIntegration.UseCaseBusinessWorkflows2.CreateDocumentTypeFilter
        ///</summary>
        public static readonly OPCode CreateDocumentTypeFilter = Create(24);

        ///<summary>
        ///Document, 30, OfficeIntegration.UseCaseBusinessWorkflows2.MultiArchivingExecuteUseCase
        ///</summary>
        public static readonly OPCode MultiArchivingExecuteUseCase = Create(30);

        ///<summary>
        ///Document, 31, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedPersons
        ///</summary>
        public static readonly OPCode GetSelectedPersons = Create(31);

        ///<summary>
        ///Document, 32, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedTrainings
        ///</summary>
        public static readonly OPCode GetSelectedTrainings = Create(32);

        ///<summary>
        ///Document, 33, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedPersonIds
        ///</summary>
        public static readonly OPCode GetSelectedPersonIds = Create(33);

        ///<summary>
        ///Document, 34, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedPersonsByTheirIds
        ///</summary>
        public static readonly OPCode GetSelectedPersonsByTheirIds = Create(34);

        ///<summary>
        ///Document, 35, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedTrainingKeys
        ///</summary>
        public static readonly OPCode GetSelectedTrainingKeys = Create(35);

        ///<summary>
        ///Document, 36, OfficeIntegration.UseCaseBusinessWorkflows2.GetSelectedTrainingsByTheirKeys
        ///</summary>
        public static readonly OPCode GetSelectedTrainingsByTheirKeys = Create(36);

        ///<summary>
        ///Document, 37, OfficeIntegration.UseCaseBusinessWorkflows2.GetArchiveKind
        ///</summary>
        public static readonly OPCode GetArchiveKind = Create(37);

        ///<summary>
        ///Document, 38, OfficeIntegration.UseCaseBusinessWorkflows2.PerformMultiArchivingOfMasterDocument
        ///</summary>
        public static readonly OPCode PerformMultiArchivingOfMasterDocument = Create(38);

        ///<summary>
        ///Document, 39, OfficeIntegration.UseCaseBusinessWorkflows2.PerformMultiArchivingForPersons
        ///</summary>
        public static readonly OPCode PerformMultiArchivingForPersons = Create(39);

        ///<summary>
        ///Document, 40, OfficeIntegration.UseCaseBusinessWorkflows2.PerformMultiArchivingForTrainings
        ///</summary>
        public static readonly OPCode PerformMultiArchivingForTrainings = Create(40);

        ///<summary>
        ///Document, 41, OfficeIntegration.UseCaseBusinessWorkflows2.PrepareMasterDocumentForMultiArchiving
        ///</summary>
        public static readonly OPCode PrepareMasterDocumentForMultiArchiving = Create(41);

        ///<summary>
        ///Document, 42, OfficeIntegration.UseCaseBusinessWorkflows2.CopyPhysicalDocumentForClone
        ///</summary>
        public static readonly OPCode CopyPhysicalDocumentForClone = Create(42);

        ///<summary>
        ///Document, 43, OfficeIntegration.UseCaseBusinessWorkflows2.ClearDocumentSpecificProperties
        ///</summary>
        public static readonly OPCode ClearDocumentSpecificProperties = Create(43);

        ///<summary>
        ///Document, 44, OfficeIntegration.UseCaseBusinessWorkflows2.CleanUpTemporaryFiles
        ///</summary>
        public static readonly OPCode CleanUpTemporaryFiles = Create(44);

        ///<summary>
        ///Document, 45, OfficeIntegration.UseCaseBusinessWorkflows2.GetAssociationContextDataFromUseCaseInfos
        ///</summary>
        public static readonly OPCode GetAssociationContextDataFromUseCaseInfos = Create(45);

        ///<summary>
        ///Document, 46, OfficeIntegration.UseCaseBusinessWorkflows2.GuardMasterDocumentToBeUseable
        ///</summary>
        public static readonly OPCode GuardMasterDocumentToBeUseable = Create(46);
    }
}
