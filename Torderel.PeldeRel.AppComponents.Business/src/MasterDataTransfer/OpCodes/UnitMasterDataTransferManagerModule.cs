/*
 * Provides the trace codes for transferring organisational units. These cover a full run, single,
 * multiple and all-unit transfers, reads of one unit or a list, saving to the document management
 * system, setting data and removing duplicates by number. Every field is created once through
 * Create, with this class's fixed prefix in front of its own number.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class UnitMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.Unit;
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1, OPCodeTags.None);
        public static readonly OPCode TransferMultipleUnits = Create(2, OPCodeTags.None);
        public static readonly OPCode TransferSingleUnit = Create(3, OPCodeTags.None);
        public static readonly OPCode GetUnit = Create(4, OPCodeTags.None);
        public static readonly OPCode GetUnitList = Create(5, OPCodeTags.None);
        public static readonly OPCode TransferAllUnits = Create(6, OPCodeTags.None);
        public static readonly OPCode TransferUnit = Create(7, OPCodeTags.None);
        public static readonly OPCode SaveUnitToDms = Create(8, OPCodeTags.None);
        public static readonly OPCode SetRelevantData = Create(9, OPCodeTags.None);
        /// <summary>
        /// Number 10 marks the duplicate-removal step, so it can be found in logs separately from
        /// the save step, number 8.
        /// </summary>
        public static readonly OPCode DeleteDuplicateUnitsByNumber = Create(10, OPCodeTags.None);
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Every unit code carries the fourth value 15, the highest among the modules.
            // GetUnitList, for example, is (AppComponents, 9, 12, 15, 5, None).
            return new OPCode(OPDomain.AppComponents, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }
    }
}
