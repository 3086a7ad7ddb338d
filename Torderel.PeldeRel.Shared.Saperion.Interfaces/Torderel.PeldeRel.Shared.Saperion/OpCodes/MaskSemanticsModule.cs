/*
 * Op codes of the mask semantics that fill dependent fields of an archive mask.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for the mask semantics, numbered 1 to 16 under the MaskSemantics module. The
    /// client, the lawfile and the order each have an ExecuteSemanticForMaskBy call, a lookup by id
    /// and a delete of their info, while codes 5 to 8 cover the Erlediger steps and 1, 9 and 13
    /// stand alone.
    /// </summary>
    public sealed class MaskSemanticsModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.MaskSemantics, code); }

        public static readonly OPCode GetNecessaryActions = Create(1);
        public static readonly OPCode ExecuteSemanticForMaskByClient = Create(2);
        public static readonly OPCode DeleteClientInfo = Create(3);
        public static readonly OPCode GetClientById = Create(4);
        public static readonly OPCode PerformErledigerSemantic = Create(5);
        public static readonly OPCode CheckErledigerFormatRule = Create(6);
        public static readonly OPCode SetErledigerByFieldType = Create(7);
        public static readonly OPCode MaskHasErledigerVorbelegung = Create(8);
        /// <summary>
        /// Execute sits between the client and lawfile sets; its number is written out, so moving
        /// the line keeps code 9.
        /// </summary>
        public static readonly OPCode Execute = Create(9);
        public static readonly OPCode ExecuteSemanticForMaskByLawfile = Create(10);
        public static readonly OPCode DeleteLawfileInfo = Create(11);
        public static readonly OPCode GetLawfileById = Create(12);
        public static readonly OPCode GetUserByClerkNumber = Create(13);
        public static readonly OPCode ExecuteSemanticForMaskByOrder = Create(14);
        public static readonly OPCode GetOrderById = Create(15);
        public static readonly OPCode DeleteOrderInfo = Create(16);
    }
}
