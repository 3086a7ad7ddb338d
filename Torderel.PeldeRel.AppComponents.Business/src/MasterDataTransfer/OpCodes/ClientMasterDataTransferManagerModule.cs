/*
 * Gives each step of the client transfer its own tracing code by building read-only OPCode values
 * once, when the class is first used. Every value goes through Create, so all share the on-premise
 * domain, the same two fixed numbers and this class's module number, and differ only in their code
 * from 1 to 20.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using OPCodeHierarchy = Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes.MasterDataTransferComponent;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class ClientMasterDataTransferManagerModule: OPCodeHierarchy
    {
        /// <summary>
        /// Because this is a const, it is fixed at compile time and ready before any static field
        /// initializer calls Create, which casts it to int to pass it on as the module number.
        /// </summary>
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.ClientMasterDataTransferManager;
        /// <summary>
        /// Tags default to OPCodeTags.None, and no field in this class passes any other value.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.OnPremise, OPSubsystem, OPLayer, (int) MODULE, code, tags);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);
        public static readonly OPCode GetClientList = Create(2);
        public static readonly OPCode GetClientGroupForClientList = Create(3);
        public static readonly OPCode GetClientGroupForClient = Create(4);
        public static readonly OPCode SaveClientGrouptoDms = Create(5);
        public static readonly OPCode ExecuteMasterDataTransferSingleClient = Create(6);
        public static readonly OPCode GetClientByGuid = Create(7);
        public static readonly OPCode SaveClientToDms = Create(8);
        public static readonly OPCode SetRelevantData = Create(9);
        public static readonly OPCode SetClientGroupToClient = Create(10);
        public static readonly OPCode SetPropertyTransAllClientsOk = Create(11);
        public static readonly OPCode RefreshRedundantRelationClients = Create(12);
        public static readonly OPCode GetClient = Create(13);
        public static readonly OPCode RefreshRedundantRelationClient = Create(14);
        public static readonly OPCode TransferMultipleClients = Create(15);
        public static readonly OPCode TransferSingleClient = Create(16);
        public static readonly OPCode TransferClientAsXml = Create(17);
        public static readonly OPCode PackageSizeXml = Create(18);
        public static readonly OPCode ClientListToXml = Create(19);
        /// <summary>
        /// The numbers run from 1 to 20 without gaps, so a new step takes 21; two fields given the
        /// same number would be built from identical arguments.
        /// </summary>
        public static readonly OPCode SaveClientPackageAsXml = Create(20);

    }
}
