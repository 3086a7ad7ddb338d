/*
 * Declares the trace operation codes for three office-integration use-case modules. Each module is
 * a sealed class whose public static readonly OPCode fields are built once, during type
 * initialization, by that class's private Create factory. Create combines DOMAIN, a fixed
 * application class and application, the class's own Module constant and a per-field number into
 * one OPCode, so a code is identified by the whole tuple rather than by its number alone. The same
 * number therefore appears in more than one class, such as 1 in each, while within one class every
 * number is used at most once. Callers only read the fields; nothing here changes them after
 * initialization.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
	/// <summary>
	/// Groups its codes by topic in numbered blocks: process guarding, profiles, temporary files,
	/// file names, documents and revisions.
	/// </summary>
	public sealed class UseCaseBusinessModule : OfficeIntegrationComponent
	{
		/// <summary>
		/// Declared const rather than static readonly, so its value is fixed at compile time; the
		/// field initializers below call Create during type initialization and can never see this
		/// value unset, whatever order the fields are declared in.
		/// </summary>
		private const Module MODULE = Module.UseCaseBusiness;

        /// <summary>
        /// Process-guarding codes occupy 1 to 13. Changing an existing number changes the value
        /// written to traces, so traces recorded before and after the change would no longer match;
        /// a new code should take an unused number instead.
        /// </summary>
        public static readonly OPCode GuardOiUseCase                            = Create(1);
	    public static readonly OPCode AcquireProcessMutex                            = Create(2);
        public static readonly OPCode ProcessSyncLockDispose                            = Create(3);
        public static readonly OPCode GetCurrentOiProcess                        = Create(4);
        public static readonly OPCode GetOiSharedMemory                            = Create(5);
        public static readonly OPCode WriteCurrentOiProcess                            = Create(6);
        public static readonly OPCode TerminateOiProcessManagement                            = Create(7);
        public static readonly OPCode GuardianDispose                            = Create(8);
        public static readonly OPCode UnguardOiUseCase                            = Create(9);
        public static readonly OPCode ResetCurrentOiProcess                        = Create(10);
        public static readonly OPCode ProvideEndUserFeedback                        = Create(11);
        public static readonly OPCode IsRequestedOiUseCaseTheSameAsCurrent = Create(12);
        public static readonly OPCode GuardNoEventsBlock = Create(13);
	    /// <summary>
	    /// Number 14 is unassigned; the profile block starts at 15 and ends at 17.
	    /// </summary>
	    public static readonly OPCode SelectProfile                         = Create(15);
		public static readonly OPCode SelectOiProfileFromSelectionDialog    = Create(16);
        public static readonly OPCode SelectProfileByName                         = Create(17);
        /// <summary>
        /// The temporary-file block runs from 20 to 25, so 18 and 19 are unassigned.
        /// </summary>
        public static readonly OPCode GetOiTemporaryPath       = Create(20);
		public static readonly OPCode GetOiTemporaryLinksPath = Create(21);
	    public static readonly OPCode DeleteTemporaryFiles     = Create(22);
		public static readonly OPCode DeleteFileAsync          = Create(23);
		public static readonly OPCode SetFileAttribute         = Create(24);
		public static readonly OPCode GetFileAttributes        = Create(25);
		/// <summary>
		/// File-name codes occupy 30 to 37, leaving 26 to 29 unassigned.
		/// </summary>
		public static readonly OPCode GetFileNameForDocument             = Create(30);
		public static readonly OPCode GetDocumentFileNameForUseCase      = Create(31);
		public static readonly OPCode AppendDocumentFileExtensionForUseCase       = Create(32);
        public static readonly OPCode HasDocumentChanged                            = Create(33);
        public static readonly OPCode SetDocumentNativeSaved                        = Create(34);
        public static readonly OPCode GetArchiveTableName                        = Create(35);
        public static readonly OPCode GetAllFileNamesToArchive = Create(36);
        public static readonly OPCode GuardSubjectAsFileName = Create(37);
        /// <summary>
        /// Document codes run from 40 to 45, and 38 and 39 are unassigned.
        /// </summary>
        public static readonly OPCode AddOiDocument              = Create(40);
		public static readonly OPCode RemoveOiDocument         = Create(41);
		public static readonly OPCode GetOiDocument            = Create(42);
		public static readonly OPCode AddOrUpdateOiDocument    = Create(43);
		public static readonly OPCode AddOrUpdateOiDocumentWithKey    = Create(44);
		public static readonly OPCode CloneOiDocument          = Create(45);
		/// <summary>
		/// Revision codes 50 to 57 are contiguous and form the last block of this module.
		/// </summary>
		public static readonly OPCode AddRevisionInfo              = Create(50);
		public static readonly OPCode HideRevisionInfo         = Create(51);
		public static readonly OPCode ProcessRevisionInfo      = Create(52);
		public static readonly OPCode GetCurrentRevisionInfo = Create(53);
		public static readonly OPCode UpdateRevisionInfoViaDialog = Create(54);
        public static readonly OPCode SetCurrentRevisionInfo = Create(55);
        public static readonly OPCode GetDefaultCommentFromProfile = Create(56);
        public static readonly OPCode GetRevisionCommentByStrategies = Create(57);

        /// <summary>
        /// Every field in this class calls this with the default, so all of its codes carry
        /// OPCodeTags.None; the optional parameter lets a single field pass other tags without
        /// touching the rest.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Only MODULE and code vary between the three classes; DOMAIN and the AppClass and
            // Application values are cast to int and passed identically by every factory here.
            return new OPCode(DOMAIN, (int)AppClass.AnyXWithDmsBusiness, (int)Application.MicrosoftOfficeIntegration, (int)MODULE, code, tags);
        }
    }

	/// <summary>
	/// Holds the codes for field mappings and their post-processing (1 to 17), document links (20
	/// to 43), and captions and document properties (45 to 60).
	/// </summary>
	public sealed class UseCaseBusiness2Module : OfficeIntegrationComponent
	{
		/// <summary>
		/// Module.UseCaseBusiness2 is what keeps these codes apart from the first class's, so
		/// Create(1) here yields a different OPCode from Create(1) there.
		/// </summary>
		private const Module MODULE = Module.UseCaseBusiness2;

        public static readonly OPCode ProcessFieldMappings              = Create(1);
	    public static readonly OPCode ProcessConcreteFieldMapping       = Create(2);
        public static readonly OPCode GetConstFieldMappingValue                        = Create(3);
        public static readonly OPCode GetStrategy                       = Create(4);
        public static readonly OPCode ProcessFieldMappingByBusinessLogic  = Create(5);
        public static readonly OPCode GetValueForVmVj = Create(6);
	    public static readonly OPCode GetPropertyFieldMappingValue = Create(7);

        /// <summary>
        /// Property reading and post-processing continue straight on from the mapping codes 1 to 7,
        /// running from 8 to 17 without a gap.
        /// </summary>
        public static readonly OPCode GetFixDocumentPropertyValue              = Create(8);
        public static readonly OPCode GetOfficeDocumentPropertyValue                    = Create(9);
        public static readonly OPCode GetNativeOfficeDocumentProperty                = Create(10);
        public static readonly OPCode UpdateDocumentProperty                       = Create(11);
        public static readonly OPCode GetFieldFieldMappingValue                        = Create(12);
        public static readonly OPCode ProcessFieldMappingByPostProcessing  = Create(13);
	    public static readonly OPCode PostProcessKaw003802                 = Create(14);
	    public static readonly OPCode PostProcessKaw002952                 = Create(15);
        public static readonly OPCode PostProcessNegativeAndZeroValues     = Create(16);
	    public static readonly OPCode PostProcessKaw010995                 = Create(17);

        /// <summary>
        /// Link codes restart at 20, which leaves 18 and 19 unassigned.
        /// </summary>
        public static readonly OPCode GetDocumentLinkInfo                    = Create(20);
        public static readonly OPCode CreateDisplayName     = Create(21);
        public static readonly OPCode CreateAddress                     = Create(22);
        public static readonly OPCode CreateToolTipText                     = Create(23);
        public static readonly OPCode ConvertLegacyDocumentLinks     = Create(24);
        public static readonly OPCode CheckForSaperionLink                 = Create(25);
        public static readonly OPCode ConfirmSaperionLinksConversion   = Create(26);
        public static readonly OPCode ConvertSaperionLinksIntoDlkLinks      = Create(27);
        public static readonly OPCode GetLeafDocumentFromXhDoc  = Create(28);
        public static readonly OPCode GetRootDocumentFromLeafDocument    = Create(29);
        public static readonly OPCode UpdateCurrentDocumentLink  = Create(30);
        public static readonly OPCode GetOutlookDocumentLinkInfo = Create(31);
	    public static readonly OPCode ExportSubDocumentWithFileName = Create(32);
	    public static readonly OPCode CreateDlkLinkFromSubDocumentWithFileName = Create(33);
	    public static readonly OPCode GetRootXhDocViaDatabase = Create(34);
	    public static readonly OPCode DisposeDocumentLinkAdapters = Create(35);
	    public static readonly OPCode GetOutlookSubDocumentLinkInfoAsFile = Create(36);
	    public static readonly OPCode ProcessLegacyDocumentLinks = Create(37);
	    public static readonly OPCode ExportLinkedSubDocuments = Create(38);
	    public static readonly OPCode LoadSubDocumentByXhDoc = Create(39);
	    public static readonly OPCode SetReadOnlyAttribute = Create(40);
	    public static readonly OPCode CreateDlkLinkFileFromDmsDocument = Create(41);
	    public static readonly OPCode GetUniqueDocIdViaDatabase = Create(42);

	    /// <summary>
	    /// 43 is the last link code; 44 is unassigned, and the caption block begins at 45.
	    /// </summary>
	    public static readonly OPCode WriteDlkLink = Create(43);

        /// <summary>
        /// Caption and document-property codes run contiguously from 45 to 60.
        /// </summary>
        public static readonly OPCode UpdateCaptions = Create(45);
        public static readonly OPCode GuardDmsDocumentPropertiesInOffice = Create(46);
        public static readonly OPCode PrepareOfficeDocumentProperties = Create(47);
        public static readonly OPCode ReadConfigurationValue = Create(48);
        public static readonly OPCode GetOfficeDocumentPropertiesFromCaptionTemplate = Create(49);
        public static readonly OPCode GetFieldNamesFromCaptionTemplate = Create(50);
	    public static readonly OPCode GetValueForDocumentProperties = Create(51);
	    public static readonly OPCode BuildOiDocumentPropertyFromFieldList = Create(52);
        public static readonly OPCode GetOfficeDocumentPropertiesFromAdditionalFields = Create(53);
	    public static readonly OPCode UpdateDocumentCaption = Create(54);
	    public static readonly OPCode UpdateApplicationCaption = Create(55);
	    public static readonly OPCode ReplaceCaptionTemplateWithFieldValues = Create(56);
	    public static readonly OPCode PassDocumentPropertiesToOffice = Create(57);
	    public static readonly OPCode UpdateFields = Create(58);
	    public static readonly OPCode PassLawyerDocumentPropertiesToOffice = Create(59);
        public static readonly OPCode FillLawyerDocumentPropertiesWithOfficeFieldNames = Create(60);
        /// <summary>
        /// Matches the other classes' factories except for the MODULE it reads. Each class needs
        /// its own copy because the method is private and reads that class's own constant.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DOMAIN, (int)AppClass.AnyXWithDmsBusiness, (int)Application.MicrosoftOfficeIntegration, (int)MODULE, code, tags);
        }
    }

    /// <summary>
    /// Holds the codes for legal-practice document properties (1 to 8), their deserialization (20
    /// and 21), client updates (25 to 27) and mail attachments (40 to 48).
    /// </summary>
    public sealed class UseCaseBusiness3Module : OfficeIntegrationComponent
    {
        private const Module MODULE = Module.UseCaseBusiness3;

        /// <summary>
        /// The first block ends at 8; numbers 9 to 19 are unassigned.
        /// </summary>
        public static readonly OPCode CreateLawyerDocumentProperties = Create(1);
        public static readonly OPCode ExistsLawyerContext = Create(2);
        public static readonly OPCode UpdateLawyerMasterData = Create(3);
        public static readonly OPCode ConvertLawyerDocumentProperties2OfficeDocumentProperties = Create(4);
        public static readonly OPCode PerformCancellationHandling = Create(5);
        public static readonly OPCode PerformInitialFilingFinalization = Create(6);
        public static readonly OPCode GuardLawyerXmlFile = Create(7);
        public static readonly OPCode DeleteLawyerFiles = Create(8);

        /// <summary>
        /// Only 20 and 21 are used here, and 22 to 24 stay unassigned before the next block.
        /// </summary>
        public static readonly OPCode Deserialize = Create(20);
        public static readonly OPCode AsOfficeDocumentProperties = Create(21);

        /// <summary>
        /// Numbers 28 to 39 are unassigned after this block, which ends at 27.
        /// </summary>
        public static readonly OPCode UpdateLawyerDocument = Create(25);
        public static readonly OPCode RetrieveLawyerClient = Create(26);
        public static readonly OPCode UpdateClientInLawyerDocument = Create(27);

        /// <summary>
        /// Attachment codes occupy 40 to 48 with no gaps, so a new attachment code would take 49 or
        /// an unused number from an earlier gap.
        /// </summary>
        public static readonly OPCode SelectAttachments = Create(40);
        public static readonly OPCode SaveAttachments = Create(41);
        public static readonly OPCode RemoveAttachmentsPath = Create(42);
        public static readonly OPCode GuardAttachmentsSubDirectory = Create(43);
        public static readonly OPCode SaveAttachmentsToAttachmentsPath = Create(44);
        public static readonly OPCode SelectAttachmentsViaDialog = Create(45);
        public static readonly OPCode CheckAttachmentsAgainstBlackWhiteLists = Create(46);
        public static readonly OPCode AddNewAttachment = Create(47);
        public static readonly OPCode CheckAttachmentsAgainstFileOutlookAttachments = Create(48);

        /// <summary>
        /// Built the same way as in the other two classes; only Module.UseCaseBusiness3 separates
        /// these codes, so number 1 here does not collide with number 1 in either class above.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DOMAIN, (int)AppClass.AnyXWithDmsBusiness, (int)Application.MicrosoftOfficeIntegration, (int)MODULE, code, tags);
        }
    }
}
