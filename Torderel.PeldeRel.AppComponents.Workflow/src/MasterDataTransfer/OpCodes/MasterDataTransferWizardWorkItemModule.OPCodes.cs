/*
 * Defines the trace codes that the master data transfer wizard work item records against. Each
 * public field is an OPCode built once, at type initialization, by Create. Create fixes the
 * domain, subsystem and layer from MasterDataTransferComponent and the module from MODULE. Only
 * the per-module number and the tags vary between fields. Callers hand these fields to the
 * recorder to mark which step a record belongs to.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes
{
    public sealed class MasterDataTransferWizardWorkItemModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Module number stamped into every code below; changing it moves all of this class's codes
        /// to another module slot.
        /// </summary>
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.MasterDataTransferWizardWorkItemModule;

        /// <summary>
        /// Tags default to None, and no field here passes other tags. Codes from this class
        /// therefore differ only in the code argument, so each value must stay unique within the
        /// class.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(
                MasterDataTransferComponent.OPDomain,
                MasterDataTransferComponent.OPSubsystem,
                MasterDataTransferComponent.OPLayer,
                (int)MODULE,
                code,
                tags);
        }

        /// <summary>
        /// Code numbers rise in hex from 0x01; for example, Create(0x10) yields code 16 within this
        /// module.
        /// </summary>
        public static readonly OPCode Constructor = Create(0x01);

        public static readonly OPCode GetWizardWorkItem = Create(0x02);

        public static readonly OPCode GetWorkItemManager = Create(0x03);

        public static readonly OPCode GetSmartPartManager = Create(0x4);

        public static readonly OPCode GetMessageManager = Create(0x5);

        public static readonly OPCode GetContentManager = Create(0x6);

        public static readonly OPCode GetResourceDataManager = Create(0x7);

        public static readonly OPCode GetCommandLineManager = Create(0x8);

        public static readonly OPCode GetMasterDataTransferEnvironmentService = Create(0x9);

        public static readonly OPCode GetEnvironmentService = Create(0xa);

        /// <summary>
        /// No field here uses 0x0b, so the numbering jumps from 0xa to 0xc.
        /// </summary>
        public static readonly OPCode GetRunBatch = Create(0xc);

        public static readonly OPCode GetNotNukoAdminMessage = Create(0xd);

        public static readonly OPCode GetLongLastingTransferMessage = Create(0xe);

        public static readonly OPCode GetClientsSummary = Create(0xf);

        public static readonly OPCode GetPfbSummary = Create(0x10);

        public static readonly OPCode GetOrdersSummary = Create(0x11);

        public static readonly OPCode GetCaseFilesSummary = Create(0x12);

        public static readonly OPCode RunWizard = Create(0x13);

        /// <summary>
        ///     Runs the wizard in batchmode.
        /// </summary>
        public static readonly OPCode RunBatchMode = Create(0x14);

        /// <summary>
        ///     Fired when the wizard is canceled
        /// </summary>
        public static readonly OPCode WizardCanceled = Create(0x15);

        /// <summary>
        ///     Fired when wizard completes
        /// </summary>
        public static readonly OPCode WizardFinished = Create(0x16);

        /// <summary>
        /// From 0x17 on, the codes mark page initialization, selection, validation and finishing
        /// steps, continuing the sequence after WizardFinished.
        /// </summary>
        public static readonly OPCode InitMasterDataSelectionPage = Create(0x17);

        public static readonly OPCode InitSummaryPage = Create(0x18);

        public static readonly OPCode OnMasterDataSelectionChanged = Create(0x19);

        public static readonly OPCode MapSelectionToDataTransferOptions = Create(0x1a);

        public static readonly OPCode RefreshSummaryMessages = Create(0x1b);

        public static readonly OPCode RefreshResultsMessages = Create(0x1c);

        public static readonly OPCode IsUserNukoAdmin = Create(0x1d);

        public static readonly OPCode InitWizardWorkItem = Create(0x1e);

        public static readonly OPCode InitStartPage = Create(0x1f);

        public static readonly OPCode WizardFinishing = Create(0x20);

        public static readonly OPCode ValidateMasterDataSelection = Create(0x21);

        public static readonly OPCode RunWizardInBatchMode = Create(0x22);

        public static readonly OPCode InitResultsPage = Create(0x23);

        public static readonly OPCode ValidateStep = Create(0x24);

        public static readonly OPCode OnApplicationIdleLoaded = Create(0x25);
    }
}
