/*
 * Supplies one fixed trace code for each check made by the master-data transfer environment
 * service, from construction through the selectable, possible, date-available and
 * individual-recipient checks. Every field is built once, when the type is initialized, by calling
 * Create. Create fixes all the leading arguments, so the fields differ only by their sequential
 * code number.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class MasterDataTransferEnvironmentServiceModule : MasterDataTransferComponent
    {
        const Module MODULE = Module.MasterDataTransferEnvironment;

        /// <summary>
        /// Every code here shares the same domain and leading numbers, and tags default to the
        /// enum's zero value, so a new field needs only an unused code number.
        /// </summary>
        static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.COMPONENT, OPSubsystem, OPLayer, (int) MODULE, code, tags);
        }

        /// <summary>
        /// Numbers run from 1 to 17 without gaps or repeats; reusing one would give two checks
        /// identical OPCode values, so their trace entries could not be told apart.
        /// </summary>
        public static readonly OPCode Constructor = Create(1);
        public static readonly OPCode IsCompaniesAndStructuresTransferSelectable = Create(2);
        public static readonly OPCode IsClientTransferSelectable = Create(3);
        public static readonly OPCode IsClientGroupTransferSelectable = Create(4);
        public static readonly OPCode IsPfbTransferSelectable = Create(5);
        public static readonly OPCode IsOrderTransferSelectable = Create(6);
        public static readonly OPCode IsCaseFileTransferSelectable = Create(7);
        public static readonly OPCode IsCompaniesAndStructuresTransferPossible = Create(8);
        public static readonly OPCode IsClientTransferPossible = Create(9);
        public static readonly OPCode IsClientGroupTransferPossible = Create(10);
        public static readonly OPCode IsPfbTransferPossible = Create(11);
        public static readonly OPCode IsOrderTransferPossible = Create(12);
        public static readonly OPCode IsCaseFileTransferPossible = Create(13);
        public static readonly OPCode IsOrderTransferDateAvailable = Create(14);
        public static readonly OPCode IsCaseFileTransferDateAvailable = Create(15);
        public static readonly OPCode IsAddressorRecipientsIndividualSelectable = Create(16);
        public static readonly OPCode IsAddressorRecipientsIndividualTransferPossible = Create(17);
    }
}
