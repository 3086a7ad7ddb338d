/*
 * The op-code base of the master-data transfer (business layer 002, workflow layer 014): its
 * domain, subsystem and layer, and the numbers of its modules. A module class derives from it, fixes
 * its MODULE and builds its codes as new OPCode(OPDomain, OPSubsystem, OPLayer, (int)MODULE, code),
 * or by name from Component, COMPONENTMODULE, a Functional area and the module.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.MasterDataTransfer.OpCodes
{
    public abstract class MasterDataTransferComponent : IOPCodeDefinition
    {
        public const OPDomain OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain.AppComponents;

        public const int OPSubsystem = 9;

        public const int OPLayer = 12;

        protected const OPDomain Component = OPDomain;

        protected const int COMPONENTMODULE = OPSubsystem;

        /// <summary>The functional areas; an area is the layer part of a code built by name.</summary>
        protected enum Functional
        {
            Communication = OPLayer
        }

        public enum Module
        {
            MasterDataTransferManager = 1,
            ClientMasterDataTransferManager = 2,
            CompanyAndStructureMasterDataTransferManager = 3,
            MODULE_4 = 4,
            GuidAssignManager = 5,
            Assignment = 6,
            IAAMapping = 7,
            Eingangshinweis = 8,
            Ausgangshinweis = 9,
            Eingangsdokumente = 10,
            Ausgangsdokumente = 11,
            AddressorRecipient = 12,
            Person = 13,
            CaseFile = 14,
            Unit = 15,
            MasterDataTransferWizardWorkItemModule = 16,
            MasterDataTransferEnvironment = 17,
            ProtocolMasterDataTransferManager = 18,
            MasterDataTransferHelper = 46
        }
    }
}
