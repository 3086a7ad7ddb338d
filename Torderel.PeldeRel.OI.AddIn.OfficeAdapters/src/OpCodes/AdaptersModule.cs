/*
 * Builds a fixed set of OPCode values for the Adapters module, one public static readonly field
 * per traced operation, each made by the private Create helper from a small integer. Create
 * combines that integer with the domain, perspective and component shared by all three adapter
 * modules and with this class's MODULE constant, so two codes here differ only in their integer.
 * The runtime initializes the fields before any of them is first read, and every caller then
 * shares the same instances. The integers fall into blocks: 1 to 9 for general archive and insert
 * actions, 15 to 23 for Word, 25 to 39 mostly for Excel, 40 to 48 for PowerPoint, and 50 to 56 for
 * adapter creation, metadata and assembly resolution.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// Declares only static members and takes the nested Module and Component enums from
    /// OfficeIntegrationComponent, using them for MODULE and in Create. BaseAdaptersModule and
    /// DocumentAdaptersModule declare fields with some of the same names, so callers must qualify a
    /// field with its class. For example, AdaptersModule.ProvideNativeDocumentMetadata (code 54,
    /// module Adapters) and BaseAdaptersModule.ProvideNativeDocumentMetadata (code 6, module
    /// BaseAdapters) are different op-codes. Likewise, AdaptersModule.WordToggleEvents is code 21
    /// here, while the field of the same name in DocumentAdaptersModule is code 4.
    /// </summary>
    public sealed class AdaptersModule : OfficeIntegrationComponent
    {
        #region Constants

        /// <summary>
        /// Specifies the module for those OP-Codes.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.Adapters;

        #endregion

        #region Op-Codes

        /// <summary>
        /// OP-Code for subscribing to the office integration events.
        /// </summary>
        public static readonly OPCode SubscribeOfficeIntegrationEvents = Create(1);

        /// <summary>
        /// OP-Code for unsubscribing from the office integration events.
        /// </summary>
        public static readonly OPCode UnsubscribeOfficeIntegrationEvents = Create(2);

        /// <summary>
        /// OP-Code for retrieving a document for query processing.
        /// </summary>
        public static readonly OPCode QueryDocument = Create(3);

        /// <summary>
        /// OP-Code for archiving the active document.
        /// </summary>
        public static readonly OPCode ArchiveActiveDocument = Create(4);

        /// <summary>
        /// OP-Code for archiving a new Document.
        /// </summary>
        public static readonly OPCode ArchiveNewDocument = Create(5);

        /// <summary>
        /// OP-Code to add a document inside another document.
        /// </summary>
        public static readonly OPCode AddToDocument = Create(6);

        /// <summary>
        /// OP-Code to insert a document link inside the active document.
        /// </summary>
        public static readonly OPCode InsertLink = Create(7);

        /// <summary>
        /// OP-Code for retrieving the initial startup string.
        /// </summary>
        public static readonly OPCode GetInitialStartupString = Create(8);

        /// <summary>
        /// OP-Code for checking, if binary exists.
        /// </summary>
        public static readonly OPCode GuardFileDoesAlreadyExist = Create(9);

        /// <summary>
        /// OP-Code: Word application opens Document
        /// </summary>
        public static readonly OPCode WordDocumentOpen = Create(15);

        /// <summary>
        /// OP-Code: Word application closes Document
        /// </summary>
        public static readonly OPCode WordDocumentBeforeClose = Create(16);

        /// <summary>
        /// OP-Code: Word application saves document
        /// </summary>
        public static readonly OPCode WordDocumentBeforeSave = Create(17);
       
        /// <summary>
        /// OP-Code for checking prerequisites for Word document archiving. 
        /// </summary>
        public static readonly OPCode WordCheckArchivePrerequisites = Create(18);

        /// <summary>
        /// OP-Code for checking prerequisites for Word document insertion. 
        /// </summary>
        public static readonly OPCode WordCheckInsertPrerequisites = Create(19);

        /// <summary>
        /// OP-Code for determination of default save extension in oder not to try
        /// to save with invalid file format, e.g. "xlsx"
        /// </summary>
        public static readonly OPCode WordGetDefaultSaveExtension = Create(20);

        /// <summary>
        /// OP-Code for toggeling of Word EventHandling
        /// </summary>
        public static readonly OPCode WordToggleEvents = Create(21);

        /// <summary>
        /// OP-Code: WordIsFileSupported
        /// </summary>
        public static readonly OPCode WordIsFileSupported = Create(22);

        /// <summary>
        /// OP-Code: WordOpenDocument
        /// </summary>
        public static readonly OPCode WordOpenDocument = Create(23);

        /// <summary>
        /// OP-Code: Excel application opens Workbook
        /// </summary>
        public static readonly OPCode ExcelWorkbookOpen = Create(25);

        /// <summary>
        /// OP-Code: Excel application closes Workbook
        /// </summary>
        public static readonly OPCode ExcelWorkbookBeforeClose = Create(26);

        /// <summary>
        /// OP-Code: Excel application saves Workbook
        /// </summary>
        public static readonly OPCode ExcelWorkbookBeforeSave = Create(27);

        /// <summary>
        /// OP-Code for checkking undefined name & recently name conflicts.
        /// </summary>
        public static readonly OPCode ExcelCheckArchivePrerequisites = Create(28);

        /// <summary>
        /// OP-Code for retrieving the current Workbook.
        /// </summary>
        public static readonly OPCode ExcelMyActiveWorkbook = Create(29);

        /// <summary>
        /// OP-Code for checking tableprefix requirements.
        /// </summary>
        public static readonly OPCode ExcelHasTableprefix = Create(30);

        /// <summary>
        /// OP-Code for checking if user is editing (e.g. within cell).
        /// </summary>
        public static readonly OPCode ExcelIsEditing = Create(31);

        /// <summary>
        /// OP-Code for sending to back.
        /// </summary>
        public static readonly OPCode ExcelSendToActiveWindow = Create(32);

        /// <summary>
        /// OP-Code for checking prerequisites for Excel Worksheet insertion (e.g. DND, ShortCuts and Link)
        /// </summary>
        public static readonly OPCode ExcelCheckInsertPrerequisites = Create(33);

        /// <summary>
        /// OP-Code for determination of default save extension in order not to try
        /// to save with invalid file format, e.g. "docx"
        /// </summary>
        public static readonly OPCode ExcelGetDefaultSaveExtension = Create(34);

        /// <summary>
        /// OP-Code for toggling of Excel EventHandling
        /// </summary>
        public static readonly OPCode ExcelToggleEvents = Create(35);

        /// <summary>
        /// OP-Code: ExcelIsFileSupported
        /// </summary>
        public static readonly OPCode ExcelIsFileSupported = Create(36);

        /// <summary>
        /// OP-Code: ExcelOpenDocument
        /// </summary>
        public static readonly OPCode ExcelOpenDocument = Create(37);

        /// <summary>
        /// OP-Code for guarding long running Excel actions (ArchiveNewDocument, ArchiveActiveDocument, InsertDocument)
        /// </summary>
        public static readonly OPCode ExcelGuardLongRunningActions = Create(38);

        /// <summary>
        /// OP-Code for retrieving save format from a given extension, e.g. .docx -> XlFileFormat.xlOpenXMLWorkbook
        /// </summary>
        public static readonly OPCode GetSaveFormatFromExtension = Create(39);

        /// <summary>
        /// OP-Code: PowerPoint application opens a presentation
        /// </summary>
        public static readonly OPCode PowerPointPresentationOpen = Create(40);

        /// <summary>
        /// OP-Code: PowerPoint application closes a presentation
        /// </summary>
        public static readonly OPCode PowerPointPresentationBeforeClose = Create(41);

        /// <summary>
        /// OP-Code: PowerPoint application saves presentation
        /// </summary>
        public static readonly OPCode PowerPointPresentationBeforeSave = Create(42);

        /// <summary>
        /// OP-Code for checking prerequisites for PowerPoint presentation archiving (e.g. does it contain protected or owner views). 
        /// </summary>
        public static readonly OPCode PowerPointCheckArchivePrerequisites = Create(43);

        /// <summary>
        /// OP-Code for checking prerequisites for PowerPoint insertion. 
        /// </summary>
        public static readonly OPCode PowerPointCheckInsertPrerequisites = Create(44);

        /// <summary>
        /// OP-Code for determination of default save extension in order not to try
        /// to save with invalid file format, e.g. "xlsx"
        /// </summary>
        public static readonly OPCode PowerPointGetDefaultSaveExtension = Create(45);

        /// <summary>
        /// OP-Code for toggling of PowerPoint EventHandling
        /// </summary>
        public static readonly OPCode PowerPointToggleEvents = Create(46);

        /// <summary>
        /// OP-Code: PowerPointIsFileSupported
        /// </summary>
        public static readonly OPCode PowerPointIsFileSupported = Create(47);

        /// <summary>
        /// OP-Code: PowerPointOpenDocument
        /// </summary>
        public static readonly OPCode PowerPointOpenDocument = Create(48);

        /// <summary>
        /// OP-Code for application actions performed via the native application abstraction layer.
        /// </summary>
        public static readonly OPCode Nar = Create(50);

        /// <summary>
        /// OP-Code for creating a new IDocumentAdapter.
        /// </summary>
        public static readonly OPCode CreateDocumentAdapter = Create(51);

        /// <summary>
        /// OP-Code for creating a new IDocumentAdapter for a given child document.
        /// </summary>
        public static readonly OPCode CreateSpecificDocumentAdapter = Create(52);

        /// <summary>
        /// OP-Code for retrieving the currently active document.
        /// </summary>
        public static readonly OPCode GetActiveDocument = Create(53);

        /// <summary>
        /// OP-Code for providing metadata information from a MSOffice document
        /// </summary>
        public static readonly OPCode ProvideNativeDocumentMetadata = Create(54);

        /// <summary>
        /// OP-Code for redirecting a resolve assembly in current app domain.
        /// </summary>
        public static readonly OPCode OnAssemblyResolveInCurrentDomain = Create(55);

        /// <summary>
        /// OP-Code for retrieving the executing assembly of the current cross domain call context.
        /// </summary>
        public static readonly OPCode GetCrossAppDomainCaller = Create(56);
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a OP-Code from a given code.
        /// </summary>
        /// <param name="code">code</param>
        /// <param name="tags">op-code tags</param>
        /// <returns></returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Builds the OPCode from the DabcTools domain, the OfficeIntegration perspective, the
            // AdapterFoundation component and this class's module, each enum cast to byte,
            // followed by the caller's integer and tags. MODULE is a const, so its value is fixed
            // at compile time and is available while Create runs from the static field
            // initializers. In C#'s default unchecked context a byte cast keeps only the low eight
            // bits, so an enum value above 255 would wrap without an error. For example,
            // Create(17) yields WordDocumentBeforeSave with module Adapters and code 17. No field
            // here passes tags, so each one gets OPCodeTags.None.
            return new OPCode(OPDomain.DabcTools,
                              (byte)OpPerspective.OfficeIntegration,
                              (byte)OfficeIntegrationComponent.Component.AdapterFoundation,
                              (byte)MODULE,
                              code, tags);
        }

        #endregion
    }
}
