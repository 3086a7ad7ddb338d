/*
 * Defines the op-codes for the DocumentAdapters module, which covers per-application operations on
 * Word, Excel and PowerPoint documents: saving, closing, toggling events, reading properties and
 * fields, handling links, quitting and deleting native metadata. Every field is built once by
 * Create from an integer, together with the DocumentAdapters module and the domain, perspective
 * and component shared with the other adapter modules. Within each application the integers run
 * consecutively, except WordDeleteNativeMetadata at 44, and PowerPoint starts at 45.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// WordToggleEvents, ExcelToggleEvents and PowerPointToggleEvents also exist in AdaptersModule
    /// with other numbers and another module, so each must be referenced through its class.
    /// </summary>
    public sealed class DocumentAdaptersModule : OfficeIntegrationComponent
    {
        #region Constants

        /// <summary>
        /// Specifies the module for those OP-Codes.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.DocumentAdapters;

        #endregion

        #region Op-Codes

        /// <summary>
        /// OP-Code: Word Document Save As
        /// </summary>
        public static readonly OPCode WordSaveAs = Create(1);
        /// <summary>
        /// Save-as, close and plain save get separate codes (1, 2 and 3), so a trace can tell a
        /// save-as from a plain save.
        /// </summary>
        public static readonly OPCode WordClose = Create(2);
        public static readonly OPCode WordSave = Create(3);
        public static readonly OPCode WordToggleEvents = Create(4);
        public static readonly OPCode WordGetProperty = Create(5);
        public static readonly OPCode WordGetBuiltInDocumentProperty = Create(6);
        public static readonly OPCode WordGetWellKnownDocumentPropertyValue = Create(7);
        public static readonly OPCode WordGetDatePartOfDateTimeProperty = Create(8);
        public static readonly OPCode WordGetTimePartOfDateTimeProperty = Create(9);
        public static readonly OPCode WordGetFulltextDocumentProperty = Create(10);
        public static readonly OPCode WordGetDocumentPropertyValueFromVariables = Create(11);
        public static readonly OPCode WordDeliverDocumentMetadata = Create(12);
        public static readonly OPCode WordCreateDocumentLink = Create(13);
        public static readonly OPCode WordGetDocumentLinks = Create(14);
        public static readonly OPCode WordDoUpdateOfModifiedLink = Create(15);
        public static readonly OPCode WordGuardTemporaryWrlClipboardFile = Create(16);
        public static readonly OPCode WordAddOrUpdateDocumentVariable = Create(17);
        public static readonly OPCode WordUpdateDocumentPropertyFields = Create(18);
        public static readonly OPCode WordGetField = Create(19);
        /// <summary>
        /// Values read from fields, bookmarks and form fields have the consecutive codes 20, 21 and
        /// 22, so each source can be traced on its own.
        /// </summary>
        public static readonly OPCode WordGetFieldValueFromFields = Create(20);
        public static readonly OPCode WordGetFieldValueFromBookmarks = Create(21);
        public static readonly OPCode WordGetFieldValueFromFormFields = Create(22);
        public static readonly OPCode WordTryToQuitApplication = Create(23);
        /// <summary>
        /// The combined date-and-time lookup has code 24, separate from the date-only code 8 and
        /// the time-only code 9, so all three Word date lookups are traced separately.
        /// </summary>
        public static readonly OPCode WordGetDateTimePartOfDateTimeProperty = Create(24);
        public static readonly OPCode WordDeleteNativeMetadata = Create(44);

        /// <summary>
        /// The Excel run repeats most of the Word operations under its own integers; for example,
        /// ExcelSave is 27 while WordSave is 3.
        /// </summary>
        public static readonly OPCode ExcelSaveAs = Create(25);
        public static readonly OPCode ExcelClose = Create(26);
        public static readonly OPCode ExcelSave = Create(27);
        public static readonly OPCode ExcelToggleEvents = Create(28);
        public static readonly OPCode ExcelGetProperty = Create(29);
        public static readonly OPCode ExcelCreateDocumentLink = Create(30);
        public static readonly OPCode ExcelGetNextCellToSelect = Create(31);
        public static readonly OPCode ExcelDoUpdateOfModifiedLink = Create(32);
        public static readonly OPCode ExcelGetDocumentLinks = Create(33);
        public static readonly OPCode ExcelGetWellKnownDocumentPropertyValue = Create(34);
        public static readonly OPCode ExcelGetDocumentPropertyValueFromCustomDocumentProperties = Create(35);
        public static readonly OPCode ExcelGetBuiltInDocumentProperty = Create(36);
        public static readonly OPCode ExcelGetDatePartOfDateTimeProperty = Create(37);
        public static readonly OPCode ExcelGetTimePartOfDateTimeProperty = Create(38);
        public static readonly OPCode ExcelDeliverDocumentMetadata = Create(39);
        public static readonly OPCode ExcelGetField = Create(40);
        public static readonly OPCode ExcelTryToQuitApplication = Create(41);
        public static readonly OPCode ExcelGetDateTimePartOfDateTimeProperty = Create(42);
        public static readonly OPCode ExcelDeleteNativeMetadata = Create(43);
        

        /// <summary>
        /// The PowerPoint run starts at 45 and opens in the same order as the Excel run: SaveAs 45,
        /// Close 46, Save 47, ToggleEvents 48, GetProperty 49.
        /// </summary>
        public static readonly OPCode PowerPointSaveAs = Create(45);
        public static readonly OPCode PowerPointClose = Create(46);
        public static readonly OPCode PowerPointSave = Create(47);
        public static readonly OPCode PowerPointToggleEvents = Create(48);
        public static readonly OPCode PowerPointGetProperty = Create(49);
        public static readonly OPCode PowerPointDoUpdateOfModifiedLink = Create(50);
        public static readonly OPCode PowerpointGetWellKnownDocumentPropertyValue = Create(51);
        public static readonly OPCode PowerpointGetDocumentPropertyValueFromCustomDocumentProperties = Create(52);
        public static readonly OPCode PowerpointGetBuiltInDocumentProperty = Create(53);
        public static readonly OPCode PowerpointGetDatePartOfDateTimeProperty = Create(54);
        public static readonly OPCode PowerpointGetTimePartOfDateTimeProperty = Create(55);
        public static readonly OPCode PowerPointTryToQuitApplication = Create(56);
        public static readonly OPCode PowerpointGetDateTimePartOfDateTimeProperty = Create(57);

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a OP-Code from a given code.
        /// </summary>
        /// <param name="code">code</param>
        /// <param name="tags">op-code tags</param>
        /// <returns></returns>
        private static OPCode Create(int code,
            OPCodeTags tags = OPCodeTags.None)
        {
            // Works like Create in the other modules; only MODULE differs. For example, Create(47)
            // gives PowerPointSave with module DocumentAdapters and code 47. No field passes tags,
            // so each gets OPCodeTags.None.
            return new OPCode(OPDomain.DabcTools,
                (byte)OpPerspective.OfficeIntegration,
                (byte)OfficeIntegrationComponent.Component.AdapterFoundation,
                (byte)MODULE,
                code, tags);
        }
        #endregion
    }
}
