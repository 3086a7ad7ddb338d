/*
 * Op codes of the archive masks and the mask services working on them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for an archive mask and the mask services that work on it, numbered 1 to 37
    /// under the Masks module. Codes 1 to 28 name the mask's own properties and commands, such as
    /// its document, controls, cursor, search and template calls, while 29 to 37 cover the state
    /// object, the client, order and case file data, the top-level window handle and the Erlediger
    /// preset.
    /// </summary>
    public sealed class MasksModule : SaperionComponent
    {
        /// <summary>
        /// The private one-argument Create fixes Module.Masks and forwards to the base, as in every
        /// module here.
        /// </summary>
        private static OPCode Create(int code) { return Create(Module.Masks, code); }

        public static readonly OPCode Acl = Create(1);
        public static readonly OPCode Type = Create(2);
        public static readonly OPCode DbName = Create(3);
        public static readonly OPCode Document = Create(4);
        public static readonly OPCode Name = Create(5);
        public static readonly OPCode Controls = Create(6);
        public static readonly OPCode Selected = Create(7);
        /// <summary>
        /// Cursor, SearchCursor and SearchSqlCursor are three separate codes, so traces keep these
        /// calls apart although their names share Cursor.
        /// </summary>
        public static readonly OPCode Cursor = Create(8);
        public static readonly OPCode Cancel = Create(9);
        public static readonly OPCode Enable = Create(10);
        public static readonly OPCode FieldId = Create(11);
        public static readonly OPCode Forward = Create(12);
        public static readonly OPCode Ignore = Create(13);
        public static readonly OPCode SelectTemplate = Create(14);
        public static readonly OPCode LoadTemplate = Create(15);
        public static readonly OPCode SaveTemplate = Create(16);
        public static readonly OPCode Ocr = Create(17);
        public static readonly OPCode Ok = Create(18);
        public static readonly OPCode PushButton = Create(19);
        public static readonly OPCode Recalc = Create(20);
        public static readonly OPCode RefreshList = Create(21);
        public static readonly OPCode Search = Create(22);
        public static readonly OPCode SearchCursor = Create(23);
        public static readonly OPCode SearchSqlCursor = Create(24);
        public static readonly OPCode SetFocus = Create(25);
        public static readonly OPCode SetString = Create(26);
        /// <summary>
        /// SearchSql sits at 27, after SetString, not beside Search at 22; each code follows its
        /// written number, not the order of names.
        /// </summary>
        public static readonly OPCode SearchSql = Create(27);
        public static readonly OPCode SaveAsXml = Create(28);
        public static readonly OPCode GetStateObjectViaControl = Create(29);
        public static readonly OPCode GetClientData = Create(30);
        public static readonly OPCode SetClientData = Create(31);
        public static readonly OPCode SetOrderData = Create(32);
        public static readonly OPCode SetCaseFileData = Create(33);
        public static readonly OPCode InitializeMaskStateObject = Create(34);
        public static readonly OPCode GetMaskStateObject = Create(35);
        public static readonly OPCode GetTopLevelHwndFromMask = Create(36);
        public static readonly OPCode InitializeErledigerVorbelegungForMask = Create(37);
    }
}
