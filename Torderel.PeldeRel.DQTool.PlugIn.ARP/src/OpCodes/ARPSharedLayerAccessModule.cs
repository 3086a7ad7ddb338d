/*
 * Defines trace operation codes 1 to 39 for the steps that read the Bereich, Ordner and Register
 * data of the shared layer. Each static read-only field is built once by the private Create helper
 * during static initialization. All fields pass the same domain, the same two fixed numbers, the
 * module value and default tags, so within this module the number alone separates them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class ARPSharedLayerAccessModule : PlugInARPComponent
    {
        /// <summary>
        /// As a constant, MODULE can be read by Create while the static fields are still being
        /// initialized, whatever their order.
        /// </summary>
        private const Module MODULE = Module.ARPSharedLayerAccess;

        public static readonly OPCode GetArpBereicheFromSharedLayer
            = Create(1);
        public static readonly OPCode GetArpOrdnerFromSharedLayer
            = Create(2);
        public static readonly OPCode GetArpRegisterFromSharedLayer
            = Create(3);
        /// <summary>
        /// Codes 4 to 9 come in pairs, an Exist field followed by the matching GetBezById field,
        /// for Bereich, Ordner and Register in turn.
        /// </summary>
        public static readonly OPCode ExistBereichId
            = Create(4);
        public static readonly OPCode GetBereichBezById
            = Create(5);
        public static readonly OPCode ExistOrdnerId
            = Create(6);
        public static readonly OPCode GetOrdnerBezById
            = Create(7);
        public static readonly OPCode ExistRegisterId
            = Create(8);
        public static readonly OPCode GetRegisterBezById
            = Create(9);
        /// <summary>
        /// From here on, the numbers do not group fields by level, so a field's number says nothing
        /// about which other fields it belongs with.
        /// </summary>
        public static readonly OPCode ExistsOrdnerByRegisterId
            = Create(10);
        public static readonly OPCode ExistsBereichByOrdnerId
            = Create(11);
        public static readonly OPCode ExistsOrdnerByRegisterBez
            = Create(12);
        public static readonly OPCode ExistsBereichByOrdnerBez
            = Create(13);
        public static readonly OPCode GetBereichIdByBez
            = Create(14);
        public static readonly OPCode GetOrdnerIdByBez
            = Create(15);
        public static readonly OPCode GetRegisterIdByBez
            = Create(16);
        public static readonly OPCode GetOrdnerLinkByRegisterIdAndDescription
            = Create(17);
        public static readonly OPCode GetBereichLinkByOrdnerIdAndDescription
            = Create(18);
        public static readonly OPCode ExistsBereichBez
            = Create(19);
        /// <summary>
        /// Codes 20 to 22 form one set per level (Bereich, Ordner, Register) in the same order as
        /// codes 1 to 3.
        /// </summary>
        public static readonly OPCode GetBereichDescriptions
            = Create(20);
        public static readonly OPCode GetOrdnerDescriptions
            = Create(21);
        public static readonly OPCode GetRegisterDescriptions
            = Create(22);
        public static readonly OPCode GetOrdnerDescriptionsRelatedByBereichId
            = Create(23);
        public static readonly OPCode GetRegisterDescriptionsRelatedByOrdnerId
            = Create(24);
        public static readonly OPCode GetOrdnerIdByRegisterId
            = Create(25);
        public static readonly OPCode GetRegisterDescriptionsRelatedByBereichId
            = Create(26);
        public static readonly OPCode GetOrdnerIdByBereichBezAndRegisterBez
            = Create(27);
        public static readonly OPCode GetOrdnerBezByBereichBezAndRegisterBez
            = Create(28);
        public static readonly OPCode ExistBereichByOrdnerBezAndRegisterBez
            = Create(29);
        public static readonly OPCode GetBereichIdByOrdnerBezAndRegisterBez
            = Create(30);
        public static readonly OPCode GetBereichIdByOrdnerId
            = Create(31);
        public static readonly OPCode IsOrdnerRegisterValid
            = Create(32);
        public static readonly OPCode IsBereichOrdnerValid
            = Create(33);
        public static readonly OPCode GetBereichBezByOrdnerId
            = Create(34);
        public static readonly OPCode GetOrdnerBezByRegisterBez
            = Create(35);
        public static readonly OPCode IsOrdnerValid
            = Create(36);
        public static readonly OPCode GetRegisterDescriptionsRelatedByBereich
            = Create(37);
        public static readonly OPCode GetOrdnerDescriptionsRelatedByBereich
            = Create(38);
        /// <summary>
        /// The last number in use is 39, so the next field added here would take Create(40);
        /// reusing a lower number would give two fields identical arguments.
        /// </summary>
        public static readonly OPCode GetRegisterDescriptionsRelatedByBereichAndOrdner
            = Create(39);

        /// <summary>
        /// Create is private, so codes of this module can only come from the fields above.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
