/*
 * Supplies the tracing codes for transferring companies and their structures. Each value is built
 * once through Create with the on-premise domain, the same two fixed numbers as the other transfer
 * modules and this class's module number, so within this class only the code from 1 to 8 sets the
 * values apart.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using OPCodeHierarchy = Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes.MasterDataTransferComponent;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class CompanyAndStructureMasterDataTransferManagerModule: OPCodeHierarchy
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.CompanyAndStructureMasterDataTransferManager;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.OnPremise, OPSubsystem, OPLayer, (int) MODULE, code, tags);

        /// <summary>
        /// Code 1 also names ExecuteMasterDataTransfer in the client module, so the two values are
        /// built from the same arguments except the module number.
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);
        public static readonly OPCode TransferMultipleCompanies = Create(2);
        public static readonly OPCode TransferSingleCompany = Create(3);
        public static readonly OPCode GetCompany = Create(4);
        public static readonly OPCode GetCompanyList = Create(5);
        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create(6);
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create(7);
        public static readonly OPCode SetRelevantData = Create(8);
    }
}
