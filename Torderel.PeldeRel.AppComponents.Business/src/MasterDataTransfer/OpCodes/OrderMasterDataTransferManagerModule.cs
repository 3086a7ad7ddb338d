/*
 * Provides the trace codes for transferring orders. These cover a full run, single, multiple and
 * all-order transfers, filtered runs by year or by having a case file, changed orders, and orders
 * linked to clients or year numbers. They also cover saving and flags, plus an XML package path.
 * The 19 fields are numbered 1 to 19 without gaps, each built once through Create with the order
 * module's prefix.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class OrderMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Names this class's Module member (Assignment) as a compile-time constant.
        /// </summary>
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Assignment;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode TransferSingleOrder = Create(2, OPCodeTags.None);
        public static readonly OPCode TransferMultipleOrders = Create(3, OPCodeTags.None);
        public static readonly OPCode TransferAllOrders = Create(4, OPCodeTags.None);
        public static readonly OPCode TransferAllOrderFilterOrderYear = Create(5, OPCodeTags.None);
        public static readonly OPCode TransferAllOrderFilterHavingCaseFile = Create(6, OPCodeTags.None);
        public static readonly OPCode TransferChangedOrders = Create(7, OPCodeTags.None);
        public static readonly OPCode TransferOrdersReferencingClient = Create(8, OPCodeTags.None);
        public static readonly OPCode TransferOrdersForYearNumbers = Create(9, OPCodeTags.None);
        /// <summary>
        /// Numbers 10 and 11 separate the batch step from the single-order step, so a log shows
        /// which of the two ran.
        /// </summary>
        public static readonly OPCode TransferOrders = Create(10, OPCodeTags.None);
        public static readonly OPCode TransferOrder = Create(11, OPCodeTags.None);
        public static readonly OPCode SaveOrderToDms = Create(12, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(13, OPCodeTags.None);
        public static readonly OPCode SetPropertyTransAllOrdersOk = Create(14, OPCodeTags.None);
        public static readonly OPCode TransferOrdersForReferencingClients = Create(15, OPCodeTags.None);
        public static readonly OPCode TransferOrderAsXml = Create(16, OPCodeTags.None);
        public static readonly OPCode OrderListToXml = Create(17, OPCodeTags.None);
        public static readonly OPCode PackageSizeXml = Create(18, OPCodeTags.None);
        public static readonly OPCode SaveOrderPackageAsXml = Create(19, OPCodeTags.None);
        /// <summary>
        /// Every field passes OPCodeTags.None, which is also the parameter's default, so none of
        /// the order codes carry tags.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The fourth value, 6, is the lowest among the modules and marks order codes. For
            // example, TransferOrderAsXml becomes (AppComponents, 9, 12, 6, 16, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
