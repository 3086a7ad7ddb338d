/*
 * Provides the tracing codes for assigning unique identifiers to companies, branches, cost
 * centres, subject groups and clients, and for the checks made around that assignment. Each value
 * is made once through Create with the on-premise domain, the shared fixed numbers and this
 * class's module number, so within this class the values differ only in their code from 1 to 12.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
using OPCodeHierarchy = Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes.MasterDataTransferComponent;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    public sealed class GuidAssignManagerModule: OPCodeHierarchy
    {
        private const MasterDataTransferComponent.Module MODULE = MasterDataTransferComponent.Module.GuidAssignManager;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.OnPremise, OPSubsystem, OPLayer, (int) MODULE, code, tags);

        public static readonly OPCode ExecuteAssignGuid = Create(1);
        /// <summary>
        /// CheckValidMasterDataSystem also has code 2 in MasterDataTransferManagerModule, so the
        /// two values are built from the same arguments except the module number.
        /// </summary>
        public static readonly OPCode CheckValidMasterDataSystem = Create(2);
        public static readonly OPCode CheckNeedsGuidAssignment = Create(3);
        public static readonly OPCode UpdateGuidAssignmentSuccess = Create(4);
        public static readonly OPCode CheckGuidAssignmentAllowed = Create(5);
        public static readonly OPCode AssignCompaniesAndStructures = Create(6);
        public static readonly OPCode SaveCompany = Create(7);
        public static readonly OPCode SaveBranches = Create(8);
        public static readonly OPCode SaveCostCentres = Create(9);
        public static readonly OPCode SaveSubjectGroupes = Create(10);
        public static readonly OPCode AssignGuidForClients = Create(11);
        public static readonly OPCode BranchDataConsistency = Create(12);
    }
}
