/*
 * Defines named trace operation codes for the automatic clean-up steps, with one static read-only
 * OPCode for each step. Each field is built once, during static initialization, by the private
 * Create helper, which gives it its own number from 1 to 19. Every code shares the same domain,
 * the same two fixed numbers and the same module value, so within this module only the number
 * tells two codes apart.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class AutomaticCleanUpModule : PlugInARPComponent
    {
        /// <summary>
        /// MODULE is a compile-time constant, so Create can read it before any static field below
        /// is initialized, and the textual order of the fields does not matter.
        /// </summary>
        private const Module MODULE = Module.ARPAutomaticCleanUp;

        public static readonly OPCode FindValues
            = Create(1);
        public static readonly OPCode FindValuesForIncorrectRegisterIdDescriptionConnection
            = Create(2);
        public static readonly OPCode FindValuesForIncorrectOrdnerIdDescriptionConnection
            = Create(3);
        public static readonly OPCode FindValuesForIncorrectBereichIdDescriptionConnection
            = Create(4);
        public static readonly OPCode SynchronizeGroupDocuments
            = Create(5);
        public static readonly OPCode FindValuesForDeadRegister
            = Create(6);
        public static readonly OPCode FindValuesForDeadOrdner
            = Create(7);
        public static readonly OPCode GetTemporryField
            = Create(8);
        public static readonly OPCode SetRegisterProposedDataByFolderDescription
            = Create(9);
        public static readonly OPCode SetRegisterProposedDataByFolderId
            = Create(10);
        public static readonly OPCode SetFolderProposedDataByAreaDescription
            = Create(11);
        public static readonly OPCode SetFolderProposedDataByAreaId
            = Create(12);
        public static readonly OPCode SetFolderProposedDataByAreaDescriptionAndRegisterDescription
            = Create(13);
        public static readonly OPCode SetAreaProposedDataByAreaDescription
            = Create(14);
        public static readonly OPCode SetAreaProposedDataByAreaId
            = Create(15);
        public static readonly OPCode SetAreaProposedDataByFolderDescriptionAndRegisterDescription
            = Create(16);
        public static readonly OPCode GetGroupsByIssueKey
            = Create(17);
        public static readonly OPCode FindLastIncorrectEntry
            = Create(18);
        /// <summary>
        /// Numbers run without gaps from 1, so a new step added here would take Create(20); reusing
        /// a number would build two fields from identical arguments.
        /// </summary>
        public static readonly OPCode GetGroupsByUserInteraction
            = Create(19);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
