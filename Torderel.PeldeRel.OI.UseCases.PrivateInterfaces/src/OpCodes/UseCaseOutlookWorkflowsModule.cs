/*
 * Declares the mail-archiving trace codes, steps 1 to 10 with no gaps, as static read-only OPCode
 * fields. Each field is built once during type initialization by the private Create helper, which
 * varies only the step number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// The decimal digits '283' based on the component identifier '11' of 'UseCases/OutlookWorkflows'
    /// </summary>
    public sealed class UseCaseOutlookWorkflowsModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// This module byte keeps steps 1 to 10 apart from the same numbers in the other workflow
        /// modules.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.UseCaseOutlookWorkflows;

        /// <summary>
        /// No field passes tags, so every code here carries OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // For example, DeleteArchivedMails = Create(10) becomes (OfficeIntegration,
            // OfficeIntegration, (byte)UseCases, (byte)UseCaseOutlookWorkflows, 10, None).
            return new OPCode(OPDomain.OfficeIntegration, Service.OfficeIntegration, (byte)ServiceComponent.UseCases, (byte)MODULE, code, tags);
        }

        ///<summary>
        ///Document, 1, OfficeIntegration.UseCaseOutlookWorkflows.ExecuteUseCase
        ///</summary>
        public static readonly OPCode ExecuteUseCase = Create(1);

        ///<summary>
        ///Document, 2, OfficeIntegration.UseCaseOutlookWorkflows.ArchiveSingleDocument
        ///</summary>
        public static readonly OPCode ArchiveSingleDocument = Create(2);

        ///<summary>
        ///Document, 3, OfficeIntegration.UseCaseOutlookWorkflows.ArchiveMultipleDocuments
        ///</summary>
        public static readonly OPCode ArchiveMultipleDocuments = Create(3);

        ///<summary>
        ///Document, 4, OfficeIntegration.UseCaseOutlookWorkflows.ArchiveMultipleDocumentsAsSeparateDocuments
        ///</summary>
        public static readonly OPCode ArchiveMultipleDocumentsAsSeparateDocuments = Create(4);

        ///<summary>
        ///Document, 5, OfficeIntegration.UseCaseOutlookWorkflows.GetMasterDocumentViaIndexMask
        ///</summary>
        public static readonly OPCode GetMasterDocumentViaIndexMask = Create(5);

        ///<summary>
        ///Document, 6, OfficeIntegration.UseCaseOutlookWorkflows.ArchiveDocumentsBasedOnMaster
        ///</summary>
        public static readonly OPCode ArchiveDocumentsBasedOnMaster = Create(6);

        ///<summary>
        ///Document, 7, OfficeIntegration.UseCaseOutlookWorkflows.PerformInitialFilingWithCoreArchiving
        ///</summary>
        public static readonly OPCode PerformInitialFilingWithCoreArchiving = Create(7);

        ///<summary>
        ///Document, 8, OfficeIntegration.UseCaseOutlookWorkflows.CleanUpDmsDocument
        ///</summary>
        public static readonly OPCode CleanUpDmsDocument = Create(8);

        ///<summary>
        ///Document, 9, OfficeIntegration.UseCaseOutlookWorkflows.RefreshDocumentProperties
        ///</summary>
        public static readonly OPCode RefreshDocumentProperties = Create(9);

        ///<summary>
        ///Document, 10, OfficeIntegration.UseCaseOutlookWorkflows.DeleteArchivedMails
        ///</summary>
        public static readonly OPCode DeleteArchivedMails = Create(10);
    }
}
