/*
 * Defines the largest set of trace codes, covering the case-file transfer steps. These range from
 * whole runs, filtered bulk runs and single or specific case files to saving, relinking relations,
 * sync dates and the XML package path. All 27 fields go through Create, which adds this class's
 * fixed prefix. Their numbers run without gaps from 1 to 27, so the next new code takes 28.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class CaseFileMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Names this class's Module member; the value is a compile-time constant.
        /// </summary>
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.CaseFile;
        /// <summary>
        /// The codes are numbered by hand in declaration order. Reordering the lines does not
        /// change any code, but renumbering one does change what earlier logs mean.
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode ExecuteMasterDataTransferSingleCase = Create(2, OPCodeTags.None);
        public static readonly OPCode TransferAllCaseFiles = Create(3, OPCodeTags.None);
        public static readonly OPCode TransferAllCaseFileFilterCaseFileYear = Create(4, OPCodeTags.None);
        public static readonly OPCode TransferAllCaseFileFilterActiveCaseFile = Create(5, OPCodeTags.None);
        public static readonly OPCode TransferChangedCaseFiles = Create(6, OPCodeTags.None);
        public static readonly OPCode TransferSingleCaseFile = Create(7, OPCodeTags.None);
        public static readonly OPCode TransferMultipleCaseFile = Create(8, OPCodeTags.None);
        public static readonly OPCode TransferCaseFiles = Create(9, OPCodeTags.None);
        /// <summary>
        /// This combined save step has its own code, apart from the separate saves numbered 19 and
        /// 20. Logs therefore show which save path ran.
        /// </summary>
        public static readonly OPCode SaveCaseFileAndCaseFileReferenceToDms = Create(10, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(11, OPCodeTags.None);
        /// <summary>
        /// Numbers 12 to 18 mark the follow-up steps after a save: filling in IDs, lookup by
        /// number, flags, relations and the sync date.
        /// </summary>
        public static readonly OPCode CompleteIdsFromGuids = Create(12, OPCodeTags.None);
        public static readonly OPCode GetCaseFileByNumberWithGuids = Create(13, OPCodeTags.None);
        public static readonly OPCode SetPropertyTransAllCaseFilesOk = Create(14, OPCodeTags.None);
        public static readonly OPCode RefreshRelationToCaseFile = Create(15, OPCodeTags.None);
        public static readonly OPCode RefreshRelationToCaseFiles = Create(16, OPCodeTags.None);
        public static readonly OPCode SetCaseFileSyncDate = Create(17, OPCodeTags.None);
        public static readonly OPCode SetRelevantDataToCaseFileReference = Create(18, OPCodeTags.None);
        public static readonly OPCode SaveCaseFileToDms = Create(19, OPCodeTags.None);
        public static readonly OPCode SaveCaseFileReferenceToDms = Create(20, OPCodeTags.None);
        /// <summary>
        /// Numbers 21 to 27 belong to the package and XML steps, and each needs a number unused
        /// elsewhere in this class.
        /// </summary>
        public static readonly OPCode TranserReferencedDataFromPackage = Create(21, OPCodeTags.None);
        public static readonly OPCode TransferSpecificCaseFiles = Create(22, OPCodeTags.None);
        public static readonly OPCode GetAverageCaseFilePackageSize = Create(23, OPCodeTags.None);
        public static readonly OPCode CaseFileListToXml = Create(24, OPCodeTags.None);
        public static readonly OPCode TransferCaseFileAsXml = Create(25, OPCodeTags.None);
        public static readonly OPCode PackageSizeXml = Create(26, OPCodeTags.None);
        public static readonly OPCode SaveCaseFilePackageAsXml = Create(27, OPCodeTags.None);
        /// <summary>
        /// The tags parameter defaults to None, and every field passes None explicitly, so no
        /// case-file code carries a tag.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth value, 14, identifies case-file codes. For example,
            // TransferSingleCaseFile becomes (AppComponents, 9, 12, 14, 7, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
