/*
 * Defines the op-codes for the BaseAdapters module: guarding and performing saves, comparing
 * target file timestamps, and updating links, setting properties and reading or deleting native
 * document metadata. Each public field is built once by Create from a consecutive integer from 1
 * to 10, together with the BaseAdapters module and the domain, perspective and component shared
 * with the other adapter modules.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// ProvideNativeDocumentMetadata here shares its name with a field in AdaptersModule but has a
    /// different module and number, so the two are separate op-codes and must be referenced through
    /// their class. The next unused integer in this module is 11.
    /// </summary>
    public sealed class BaseAdaptersModule : OfficeIntegrationComponent
    {
        #region Constants

        /// <summary>
        /// Specifies the module for those OP-Codes.
        /// </summary>
        private const OfficeIntegrationComponent.Module MODULE = OfficeIntegrationComponent.Module.BaseAdapters;

        #endregion

        #region Op-Codes

        /// <summary>
        /// OP-Code for guarding the save operation.
        /// </summary>
        public static readonly OPCode GuardSaveAction = Create(1);

        /// <summary>
        /// OP-Code for guarding the saveAs operation.
        /// </summary>
        public static readonly OPCode GuardSaveAsAction = Create(2);

        /// <summary>
        /// OP-Code for comparison of a fileTimestamp.
        /// </summary>
        public static readonly OPCode CompareTargetFileTimeStamp = Create(3);

        /// <summary>
        /// OP-Code for performing a guarded save action.
        /// </summary>
        public static readonly OPCode PerformGuardedSaveAction = Create(4);

        /// <summary>
        /// OP-Code for performing a basic save action.
        /// </summary>
        public static readonly OPCode PerformBasicSaveAction = Create(5);

        /// <summary>
        /// OP-Code for providing metadata information from a MSOffice document.
        /// </summary>
        public static readonly OPCode ProvideNativeDocumentMetadata = Create(6);

        /// <summary>
        /// OP-Code for updating the document links.
        /// </summary>
        public static readonly OPCode UpdateDocumentLinks = Create(7);

        /// <summary>
        /// OP-Code for setting the document properties.
        /// </summary>
        public static readonly OPCode SetDocumentProperties = Create(8);

        /// <summary>
        /// OP-Code for add or update custom document properties.
        /// </summary>
        public static readonly OPCode AddOrUpdateCustomDocumentProperty = Create(9);

        /// <summary>
        /// OP-Code for deleting the native document metadata.
        /// </summary>
        public static readonly OPCode DeleteNativeDocumentMetadata = Create(10);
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
            // Works like Create in the other modules; only MODULE differs. For example, Create(4)
            // gives PerformGuardedSaveAction with module BaseAdapters and code 4. No field passes
            // tags, so each gets OPCodeTags.None.
            return new OPCode(OPDomain.DabcTools,
                (byte)OpPerspective.OfficeIntegration,
                (byte)OfficeIntegrationComponent.Component.AdapterFoundation,
                (byte)MODULE,
                code, tags);
        }
        #endregion
    }
}
