/*
 * Defines the tracing operation codes for the mail client adapters. Each public field is an OPCode
 * built once, when the class is first used, through Create, which stamps it with the
 * OutlookAdapters domain and this module's id. The fields are grouped under the adapter class
 * whose operations they trace. The number given to Create is the only thing that tells two opcodes
 * of this module apart.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// Constant of all outlook adapters module opCodes.
    /// </summary>
    public sealed class OutlookAdaptersModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Being a const, MODULE is fixed at compile time, so every field initializer below sees
        /// its value whatever order the static fields are initialized in.
        /// </summary>
        private const Module MODULE = Module.OUTLOOK_ADAPTERS;

        // OutlookAdaptersTracer
        public static readonly OPCode GetDefaultSaveExtension = Create(1);
        /// <summary>
        /// Numbering inside a group follows declaration order: the OutlookAdaptersTracer group runs
        /// 1 to 7 and the next group carries on at 8.
        /// </summary>
        public static readonly OPCode ToggleEvents = Create(2);
        public static readonly OPCode IsFileSupported = Create(3);
        public static readonly OPCode OpenDocument = Create(4);
        public static readonly OPCode CreateSpecificDocumentAdapter = Create(5);
        public static readonly OPCode GetActiveDocument = Create(6);
        public static readonly OPCode QueryDocument = Create(7);

        // OutlookApplicationAdapter
        public static readonly OPCode OnNewInspector = Create(8);
        public static readonly OPCode DocumentOpen = Create(9);
        public static readonly OPCode DocumentBeforeClose = Create(10);
        public static readonly OPCode OnSentMailsItemAdd = Create(11);
        public static readonly OPCode IsItemValid = Create(12);
        public static readonly OPCode CheckForDmsOutlookItem = Create(13);
        public static readonly OPCode ProcessSendModeConfiguration = Create(14);
        public static readonly OPCode ArchiveSelectedDocuments = Create(15);
        public static readonly OPCode SubscribeOfficeIntegrationEvents = Create(16);
        public static readonly OPCode UnsubscribeOfficeIntegrationEvents = Create(17);

        // OutlookDocument
        public static readonly OPCode CheckArchiveSelectedPrerequisites = Create(18);
        public static readonly OPCode ParseSelection = Create(19);
        public static readonly OPCode IsEmaMail = Create(20);
        public static readonly OPCode CheckArchivePrerequisites = Create(21);
        public static readonly OPCode GetCurrentItemFromSelection = Create(22);
        /// <summary>
        /// The OutlookDocument group ends at 23, and the next group starts at 30 instead of 24.
        /// </summary>
        public static readonly OPCode AddSelectedDocumentsToDocument = Create(23);

        // OutlookDocumentWrapper
        public static readonly OPCode GetDescription = Create(30);
        public static readonly OPCode GuardValidFileName = Create(31);
        public static readonly OPCode RemoveUserProperties = Create(32);
        public static readonly OPCode ResetSavedFlag = Create(33);
        public static readonly OPCode SaveAs = Create(34);
        public static readonly OPCode Close = Create(35);
        public static readonly OPCode Save = Create(36);
        public static readonly OPCode AddUserProperty = Create(37);
        public static readonly OPCode ProvideAttachments = Create(38);
        public static readonly OPCode RemoveProperty = Create(39);
        public static readonly OPCode GetProperty = Create(40);
        public static readonly OPCode GetField = Create(41);
        public static readonly OPCode GetAttachmentsCount = Create(42);
        public static readonly OPCode GetMailItemField = Create(43);
        public static readonly OPCode GetCreationTimePart = Create(44);
        public static readonly OPCode GetParentFolderHierarchy = Create(45);
        public static readonly OPCode GetAllRecipients = Create(46);
        public static readonly OPCode NativeSaveAs = Create(47);
        public static readonly OPCode NativeSave = Create(48);
        public static readonly OPCode AddNewAttachment = Create(49);
        public static readonly OPCode Delete = Create(50);
        /// <summary>
        /// The numbers jump from 50 to 55 here and then to 58. When adding an opcode, give it a
        /// number no other field in this class already uses.
        /// </summary>
        public static readonly OPCode AttachmentSaveAs = Create(55);
        public static readonly OPCode IsDmsOutlookItem = Create(58);
        public static readonly OPCode IsUserPropertyPresent = Create(59);

        /// <summary>
        /// Every opcode of this module goes through here. The tags argument defaults to an empty
        /// OPCodeTags, so all fields above are created without tags.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = default(OPCodeTags))
        {
            // The domain and the values 9 and 23 are the same for every field. Only the cast
            // module id and the code vary, so code is the sole distinguishing value within this
            // module.
            return new OPCode(OPDomain.OutlookAdapters, 9, 23, (int)MODULE, code, tags);
        }
    }
}
