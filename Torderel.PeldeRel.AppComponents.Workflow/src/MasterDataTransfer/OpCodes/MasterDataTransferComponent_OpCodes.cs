/*
 * Each sealed class below pairs one module number with a private Create helper and a block of
 * static readonly OPCode fields, so a caller traces an operation by referencing a field such as
 * ContentWorkItemModule.ShowStartPage rather than building an OPCode itself. Create always passes
 * OPDomain.Client, two fixed numbers, the class's MODULE value, a per-class code and the tags, so
 * two fields are told apart only by module number and code. The fields hold no mutable state and
 * need no call order; each is built once when its class is first initialized. Codes within a class
 * run from 1 upward without gaps, and names such as Constructor or GetClient repeat across classes
 * while staying distinct through MODULE.
 */
namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes
{
    using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

    using Torderel.Framework.Diagnostics.RealTimeTracing;

    #region Component: DiagnosticsCockpitModule

    /// <summary>
    /// Derives from AppComponentsComponent rather than MasterDataTransferComponent, so its MODULE
    /// value belongs to the AppComponentsComponent.Module numbering and not to the numbering shared
    /// by the other classes in this namespace.
    /// </summary>
    public sealed class DiagnosticsCockpitModule : AppComponentsComponent
    {
        /// <summary>
        /// The module number every code in this class carries.
        /// </summary>
        const AppComponentsComponent.Module MODULE = Module.Diagnostics;

        /// <summary>
        /// Unlike every other Create helper here, this one passes 13 instead of 12 as the third
        /// OPCode argument; the remaining arguments follow the same pattern as the classes below.
        /// </summary>
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Code numbers follow declaration order, 1 through 5 here, and because static field
        /// initializers run in textual order, each Create call runs exactly once when the class
        /// initializes.
        /// </summary>
        public static readonly OPCode OnRunStarted = Create(1, OPCodeTags.None);

        public static readonly OPCode OnTerminating = Create(2, OPCodeTags.None);

        public static readonly OPCode OnFormKeyUp = Create(3, OPCodeTags.None);

        public static readonly OPCode CheckDiagnosticsCockpitUnlocked = Create(4, OPCodeTags.None);

        public static readonly OPCode ShellWorkspaceShellWorkspaceClosed = Create(5, OPCodeTags.None);
    }

    #endregion

    #region Component: DdmaMasterDataTransferServiceModule

    /// <summary>
    /// Lookup codes for one service variant; the DocTray, DownstreamArchiving and RichClient
    /// service classes reuse the same field names with their own module numbers, so a trace entry
    /// is attributed to a variant only through MODULE.
    /// </summary>
    public sealed class DdmaMasterDataTransferServiceModule : MasterDataTransferComponent
    {
        /// <summary>
        /// The module numbers of the MasterDataTransferComponent classes in this namespace are all
        /// distinct (19, 20, 21, 23 to 30 and 45); giving two classes the same number would make
        /// them produce identical OPCode argument tuples for the same code.
        /// </summary>
        const MasterDataTransferComponent.Module MODULE = (Module)27;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetMasterDataTransferOrchestratorWorkItem = Create(2, OPCodeTags.None);

        public static readonly OPCode GetClient = Create(3, OPCodeTags.None);

        /// <summary>
        /// Traced through Create, this field is new OPCode(OPDomain.Client, 9, 12, 27, 4,
        /// OPCodeTags.None); the same name in RichClientMasterDataTransferServiceModule differs
        /// only in the fourth argument, 29.
        /// </summary>
        public static readonly OPCode GetOrder = Create(4, OPCodeTags.None);

        public static readonly OPCode GetCaseFile = Create(5, OPCodeTags.None);
    }

    #endregion

    #region Component: DocTrayMasterDataTransferServiceModule

    public sealed class DocTrayMasterDataTransferServiceModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)30;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetMasterDataTransferOrchestratorWorkItem = Create(2, OPCodeTags.None);

        public static readonly OPCode GetClient = Create(3, OPCodeTags.None);

        /// <summary>
        /// Code 4 here is GetClientAndOrder, while the Ddma and RichClient classes use code 4 for
        /// GetOrder, so equal code numbers do not imply the same operation across classes.
        /// </summary>
        public static readonly OPCode GetClientAndOrder = Create(4, OPCodeTags.None);

        public static readonly OPCode GetCaseFile = Create(5, OPCodeTags.None);
    }

    #endregion

    #region Component: DownstreamArchivingMasterDataTransferServiceModule

    /// <summary>
    /// Declares no orchestrator work-item code, so GetClient, GetOrder and GetCaseFile sit one
    /// number lower (2, 3 and 4) than their namesakes in DdmaMasterDataTransferServiceModule.
    /// </summary>
    public sealed class DownstreamArchivingMasterDataTransferServiceModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)45;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetClient = Create(2, OPCodeTags.None);

        public static readonly OPCode GetOrder = Create(3, OPCodeTags.None);

        public static readonly OPCode GetCaseFile = Create(4, OPCodeTags.None);
    }

    #endregion

    #region Component: MasterDataTransferBrowsingServiceModule

    /// <summary>
    /// No Constructor code is declared, so numbering starts with BrowseClient at 1 instead of at
    /// the second position used by most classes.
    /// </summary>
    public sealed class MasterDataTransferBrowsingServiceModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)28;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode BrowseClient = Create(1, OPCodeTags.None);

        public static readonly OPCode BrowseOrder = Create(2, OPCodeTags.None);

        public static readonly OPCode BrowseOrderForClientNumber = Create(3, OPCodeTags.None);

        public static readonly OPCode BrowseCaseFile = Create(4, OPCodeTags.None);

        /// <summary>
        /// StartDiagnostics shares this module's numbering with the browse operations and resolves
        /// to code 5 under module 28.
        /// </summary>
        public static readonly OPCode StartDiagnostics = Create(5, OPCodeTags.None);
    }

    #endregion

    #region Component: RichClientMasterDataTransferServiceModule

    /// <summary>
    /// Codes 1 to 5 match DdmaMasterDataTransferServiceModule name for name, and codes 6 to 9 cover
    /// the mask operations that only this class declares.
    /// </summary>
    public sealed class RichClientMasterDataTransferServiceModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)29;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetMasterDataTransferOrchestratorWorkItem = Create(2, OPCodeTags.None);

        public static readonly OPCode GetClient = Create(3, OPCodeTags.None);

        public static readonly OPCode GetOrder = Create(4, OPCodeTags.None);

        public static readonly OPCode GetCaseFile = Create(5, OPCodeTags.None);

        public static readonly OPCode SetClientToMask = Create(6, OPCodeTags.None);

        public static readonly OPCode SetOrderToMask = Create(7, OPCodeTags.None);

        public static readonly OPCode SetCaseFileToMask = Create(8, OPCodeTags.None);

        /// <summary>
        /// A new operation belongs at the next free code, 10 here; reusing or renumbering an
        /// existing code changes the argument tuple an existing field produces.
        /// </summary>
        public static readonly OPCode GetClientFromMask = Create(9, OPCodeTags.None);
    }

    #endregion

    #region Component: CommandLineManagerModule

    /// <summary>
    /// Covers validation, batch run, help and parameter construction under module 26, each with its
    /// own code from 1 to 9.
    /// </summary>
    public sealed class CommandLineManagerModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)26;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode IsCommandLineValid = Create(2, OPCodeTags.None);

        public static readonly OPCode RunBatch = Create(3, OPCodeTags.None);

        public static readonly OPCode ShowHelp = Create(4, OPCodeTags.None);

        public static readonly OPCode MapClpToDto = Create(5, OPCodeTags.None);

        /// <summary>
        /// Old and new parameter validation get separate codes, 6 and 7, so the two paths stay
        /// distinguishable in a trace.
        /// </summary>
        public static readonly OPCode ValidateOldParameters = Create(6, OPCodeTags.None);

        public static readonly OPCode ValidateNewParameters = Create(7, OPCodeTags.None);

        public static readonly OPCode CreateCommandLineParameters = Create(8, OPCodeTags.None);

        public static readonly OPCode CreateDataTransferOptions = Create(9, OPCodeTags.None);
    }
    #endregion

    #region Component: CommandLineParametersModule

    /// <summary>
    /// This module declares only a Constructor code, so every code it supplies carries module 25
    /// and code 1.
    /// </summary>
    public sealed class CommandLineParametersModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)25;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);
    }

    #endregion

    #region Component: MasterDataTransferOrchestratorWorkItemModule

    /// <summary>
    /// Nine codes under module 24; OnRunStarted and OnTerminated here share names with fields in
    /// ContentWorkItemModule and MainWorkItemModule but are distinct codes because MODULE differs.
    /// </summary>
    public sealed class MasterDataTransferOrchestratorWorkItemModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)24;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode RunMasterDataMasterDataTransfer = Create(1, OPCodeTags.None);

        public static readonly OPCode CheckAndRunNonExistingGuidAssignment = Create(2, OPCodeTags.None);

        /// <summary>
        /// Enabling and disabling the idle service are separate codes, 3 and 4, so the two
        /// directions remain distinguishable.
        /// </summary>
        public static readonly OPCode EnableApplicationIdleService = Create(3, OPCodeTags.None);

        public static readonly OPCode DisableApplicationIdleService = Create(4, OPCodeTags.None);

        public static readonly OPCode CheckAndPrepareForMasterDataTransfer = Create(5, OPCodeTags.None);

        public static readonly OPCode OnRunStarted = Create(6, OPCodeTags.None);

        public static readonly OPCode OnTerminated = Create(7, OPCodeTags.None);

        public static readonly OPCode ShowResultSingleTransfer = Create(8, OPCodeTags.None);

        public static readonly OPCode ResultMessageLinkExecuteRequest = Create(9, OPCodeTags.None);
    }

    #endregion

    #region Component: CommandLineHelpWorkItemModule

    /// <summary>
    /// Five codes under module 23; GetSmartPartManager here is code 2 as in ContentWorkItemModule,
    /// yet the two differ through MODULE, 23 against 19.
    /// </summary>
    public sealed class CommandLineHelpWorkItemModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)23;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetSmartPartManager = Create(2, OPCodeTags.None);

        public static readonly OPCode GetContentManager = Create(3, OPCodeTags.None);

        public static readonly OPCode RunCommandLineHelp = Create(4, OPCodeTags.None);

        public static readonly OPCode OnCloseButtonClicked = Create(5, OPCodeTags.None);
    }

    #endregion

    #region Component: ContentWorkItemModule

    /// <summary>
    /// The largest block, thirteen codes under module 19, mixing manager getters (2 to 6),
    /// lifecycle events (7 to 9) and start-page or shell actions (10 to 13).
    /// </summary>
    public sealed class ContentWorkItemModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)19;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetSmartPartManager = Create(2, OPCodeTags.None);

        public static readonly OPCode GetPresentationManager = Create(3, OPCodeTags.None);

        public static readonly OPCode GetCommandLineManager = Create(4, OPCodeTags.None);

        public static readonly OPCode GetMasterDataTransferManager = Create(5, OPCodeTags.None);

        public static readonly OPCode GetMessageManager = Create(6, OPCodeTags.None);

        public static readonly OPCode OnInitialized = Create(7, OPCodeTags.None);

        /// <summary>
        /// OnTerminated precedes OnRunStarted here (8 then 9), so code order follows declaration
        /// order rather than lifecycle order.
        /// </summary>
        public static readonly OPCode OnTerminated = Create(8, OPCodeTags.None);

        public static readonly OPCode OnRunStarted = Create(9, OPCodeTags.None);

        public static readonly OPCode ShowStartPage = Create(10, OPCodeTags.None);

        public static readonly OPCode StartMasterDataTransferWizard = Create(11, OPCodeTags.None);

        public static readonly OPCode CloseShell = Create(12, OPCodeTags.None);

        public static readonly OPCode StartCommandLineHelp = Create(13, OPCodeTags.None);
    }

    #endregion

    #region Component: MainActionContextModule

    /// <summary>
    /// Three codes under module 20; ViewStartPage here is distinct from
    /// ContentWorkItemModule.ShowStartPage, which is code 10 under module 19.
    /// </summary>
    public sealed class MainActionContextModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)20;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode FileExit = Create(2, OPCodeTags.None);

        public static readonly OPCode ViewStartPage = Create(3, OPCodeTags.None);
    }

    #endregion

    #region Component: MainWorkItemModule

    /// <summary>
    /// Codes 3 to 8 cover the shell workspace events and 9 to 11 the heartbeat, activation and
    /// run-start events, all under module 21.
    /// </summary>
    public sealed class MainWorkItemModule : MasterDataTransferComponent
    {
        const MasterDataTransferComponent.Module MODULE = (Module)21;

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Client, OPSubsystem, OPLayer, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1, OPCodeTags.None);

        public static readonly OPCode GetMessageManager = Create(2, OPCodeTags.None);

        public static readonly OPCode OnShellWorkspaceShown = Create(3, OPCodeTags.None);

        public static readonly OPCode OnShellWorkspaceActivated = Create(4, OPCodeTags.None);

        public static readonly OPCode OnShellWorkspaceDeactivated = Create(5, OPCodeTags.None);

        public static readonly OPCode OnShellWorkspaceClosing = Create(6, OPCodeTags.None);

        /// <summary>
        /// DiagnosticsCockpitModule.ShellWorkspaceShellWorkspaceClosed is a separate code under
        /// that class's own module and helper, not an alias of this field.
        /// </summary>
        public static readonly OPCode OnShellWorkspaceClosed = Create(7, OPCodeTags.None);

        public static readonly OPCode OnShellWorkspaceCreated = Create(8, OPCodeTags.None);

        public static readonly OPCode OnApplicationHeartbeat = Create(9, OPCodeTags.None);

        public static readonly OPCode OnActivated = Create(10, OPCodeTags.None);

        public static readonly OPCode OnRunStarted = Create(11, OPCodeTags.None);
    }

    #endregion
}
