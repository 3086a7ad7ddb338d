/*
 * Defines the trace operation codes for the presentation layer of the use-cases. Each public field
 * is an OPCode built once, when the class is first used, through Create. Create fixes the
 * application domain, the office-integration component, major version 23 and this class's module,
 * so the fields differ only by the number passed in. Callers read the fields directly, and there
 * is no instance state and no call order.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// Define OP-Codes for Presentation layer of OI use-cases
    /// </summary>
    public sealed class UseCasePresentationModule : OfficeIntegrationComponent
    {
        #region Fields
        
        /// <summary>
        /// This module part is shared by every code here, and it keeps code 1 in this class
        /// distinct from code 1 in the workflow modules.
        /// </summary>
        private const Module MODULE = Module.UseCases_Presentation;

        /// <summary>
        /// Creates a <see cref="OPCode"/> for this module
        /// </summary>
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Tags default to None, and no field below passes any, so every code here carries
            // OPCodeTags.None.
            return new OPCode(OPDomain.Application,
                              (int) Component.OfficeIntegration,
                              (int) VersionMajor.Version23,
                              (int) MODULE,
                              code,
                              tags);
        }

        #endregion

        #region Behaviors
        
        /// <summary>
        /// Numbers are not contiguous (1–3, 10, 15, 20–21, 25–27, 30, 35–47). All other parts are
        /// the same for every field here, so a new code must take a number not yet used in this
        /// class or it would equal an existing one.
        /// </summary>
        public static readonly OPCode CenterToParent = Create(1);

        public static readonly OPCode OnPaint = Create(2);

        public static readonly OPCode WndProc = Create(3);

        public static readonly OPCode TerminateProgressBarThread = Create(10);

        public static readonly OPCode ShowFullExceptionDialog = Create(15);

        public static readonly OPCode ShowRevisionInfoDialog = Create(20);

        public static readonly OPCode GetRevisionInfo = Create(21);

        public static readonly OPCode SelectOiProfile = Create(25);

        public static readonly OPCode CreateOiProfilesViewModel = Create(26);

        public static readonly OPCode OnDataGridSelectionChanged = Create(27);

        public static readonly OPCode SelectAttachments = Create(30);

        public static readonly OPCode SelectSubDocuments = Create(35);

        public static readonly OPCode PrepareDmsDocumentDataForTree = Create(36);
        
        public static readonly OPCode ShowSubDocumentOfParentDocument = Create(37);
        
        public static readonly OPCode GetImageKeyBasedOnDocumentExtension = Create(38);

        public static readonly OPCode QueryDocumentIcon = Create(39);

        public static readonly OPCode DisposeImages = Create(40);

        public static readonly OPCode OnDocStructureAfterSelect = Create(41);

        public static readonly OPCode PrepareImageListFromExtensions = Create(42);

        public static readonly OPCode SetSelectedSubDocument = Create(43);

        public static readonly OPCode DeriveSelectedSubDocuments = Create(44);

        public static readonly OPCode OnDocStructureAfterCheck = Create(45);

        public static readonly OPCode SetCheckStateForDescendants = Create(46);

        public static readonly OPCode OnDocStructureNodeDoubleClick = Create(47);

        #endregion
    }
}
