/*
 * Holds the trace operation codes for the office-integration use-case workflows, each a static
 * readonly OPCode produced by Create. Create uses the application domain, the office-integration
 * component, major version 23 and the workflows module, so only the passed number differs. Fields
 * are set once at type initialization and read directly, and nothing else is shared.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes
{
    /// <summary>
    /// Define OP-Codes for use-cases for office integration
    /// </summary>
    public sealed class UseCaseWorkflowsModule : OfficeIntegrationComponent
    {
        #region Fields
        
        /// <summary>
        /// IsDmsCheckoutDirectory exists here as code 20 and in the base-classes module as code 3,
        /// and the two stay different codes because this module part differs.
        /// </summary>
        private const Module MODULE = Module.UseCases_Workflows;

        /// <summary>
        /// Creates a <see cref="OPCode"/> for this module
        /// </summary>
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // No field in this class passes tags, so all codes carry OPCodeTags.None.
            return new OPCode(OPDomain.Application,
                              (int) Component.OfficeIntegration,
                              (int) VersionMajor.Version23,
                              (int) MODULE,
                              code,
                              tags);
        }

        #endregion

        #region Behaviors

        public static readonly OPCode DocumentOpen = Create(1);

        public static readonly OPCode Dispose = Create(2);

        public static readonly OPCode DocumentBeforeClose = Create(3);

        public static readonly OPCode DocumentBeforeSave = Create(4);

        public static readonly OPCode Disconnect = Create(5);

        public static readonly OPCode QueryDocument = Create(6);

        public static readonly OPCode ArchiveActiveDocument = Create(7);

        public static readonly OPCode ArchiveNewDocument = Create(8);

        public static readonly OPCode AddToDocument = Create(9);

        public static readonly OPCode InsertLink = Create(10);

        public static readonly OPCode GetInitialStartupString = Create(11);

        public static readonly OPCode GuardOiUseCase = Create(12);

        public static readonly OPCode PerformOiRelatedPreChecks = Create(13);

        public static readonly OPCode ExecuteStartupStringStrategy = Create(14);

        public static readonly OPCode GetStartupValueForSendMode = Create(15);

        public static readonly OPCode ArchiveSelectedDocuments = Create(16);

        public static readonly OPCode IsLawyerContextDocument = Create(17);

        public static readonly OPCode ExecuteCloseUseCaseForLawyerContext = Create(18);

        public static readonly OPCode DocumentBeforeCloseInLayerContext = Create(19);
        
        public static readonly OPCode IsDmsCheckoutDirectory = Create(20);

        /// <summary>
        /// Numbering runs from 1 to 20, then restarts at 30. Any new code needs a number not
        /// already taken in this class, because the other four parts are the same for all fields
        /// here.
        /// </summary>
        public static readonly OPCode ExecuteUseCaseApplication = Create(30);

        public static readonly OPCode ExecuteUseCaseDocument = Create(31);

        public static readonly OPCode GetUseCaseHandler = Create(32);

        public static readonly OPCode ExecuteUseCaseWithoutSetup = Create(33);

        #endregion
    }
}
