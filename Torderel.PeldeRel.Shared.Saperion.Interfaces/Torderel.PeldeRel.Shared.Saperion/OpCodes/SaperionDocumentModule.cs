/*
 * Op codes of the archive documents.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for an archive document, numbered 1 to 55 under the SaperionDocument module,
    /// the largest set here. They run from properties (sizes, uids, file and format data, pages,
    /// root and sub documents) through property editing, storing and loading, locking and
    /// check-out, page and image edits, indexing, access and copying to Delete at 55.
    /// </summary>
    public sealed class SaperionDocumentModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionDocument, code); }

        public static readonly OPCode ArchivedSize = Create(1);
        /// <summary>
        /// Uid, DirectUid, HexUid, RevisionUid and CheckRootUid are five separate codes, so a trace
        /// shows which form of the id was asked for.
        /// </summary>
        public static readonly OPCode DirectUid = Create(2);
        public static readonly OPCode GetProperty = Create(3);
        public static readonly OPCode SetProperty = Create(4);
        public static readonly OPCode AddProperty = Create(5);
        public static readonly OPCode RemoveProperty = Create(6);
        public static readonly OPCode GetFieldLen = Create(7);
        public static readonly OPCode SaveChanges = Create(8);
        /// <summary>
        /// Store, Load, LoadLink, SaveAs and ResolveLink follow SaveChanges; only the written
        /// number decides each code, so reordering these lines changes nothing.
        /// </summary>
        public static readonly OPCode Store = Create(9);
        public static readonly OPCode Load = Create(10);
        public static readonly OPCode LoadLink = Create(11);
        public static readonly OPCode SaveAs = Create(12);
        public static readonly OPCode ResolveLink = Create(13);
        /// <summary>
        /// Lock and TryLock, like Index and TryIndex further down, have separate codes, so the
        /// trying form can be told apart in traces.
        /// </summary>
        public static readonly OPCode Lock = Create(14);
        public static readonly OPCode TryLock = Create(15);
        public static readonly OPCode CheckOut = Create(16);
        public static readonly OPCode CheckIn = Create(17);
        public static readonly OPCode Unlock = Create(18);
        public static readonly OPCode HexUid = Create(19);
        public static readonly OPCode FileName = Create(20);
        public static readonly OPCode Uid = Create(21);
        public static readonly OPCode RevisionUid = Create(22);
        public static readonly OPCode IndexForm = Create(23);
        public static readonly OPCode CheckedBy = Create(24);
        public static readonly OPCode CheckRootUid = Create(25);
        public static readonly OPCode FileDate = Create(26);
        public static readonly OPCode FileTime = Create(27);
        public static readonly OPCode FormatName = Create(28);
        public static readonly OPCode Name = Create(29);
        public static readonly OPCode Root = Create(30);
        public static readonly OPCode NumPages = Create(31);
        public static readonly OPCode NumElems = Create(32);
        public static readonly OPCode PageId = Create(33);
        public static readonly OPCode DbName = Create(34);
        public static readonly OPCode DocType = Create(35);
        public static readonly OPCode SubDocument = Create(36);
        public static readonly OPCode Bitmap = Create(37);
        public static readonly OPCode Frames = Create(38);
        public static readonly OPCode DeletePages = Create(39);
        public static readonly OPCode View = Create(40);
        public static readonly OPCode InsertFile = Create(41);
        public static readonly OPCode InsertImage = Create(42);
        public static readonly OPCode InsertImageRef = Create(43);
        public static readonly OPCode Index = Create(44);
        public static readonly OPCode TryIndex = Create(45);
        public static readonly OPCode EditRevisions = Create(46);
        public static readonly OPCode EditIndex = Create(47);
        public static readonly OPCode Discard = Create(48);
        public static readonly OPCode PrintImage = Create(49);
        public static readonly OPCode EditImage = Create(50);
        public static readonly OPCode Copy = Create(51);
        public static readonly OPCode CheckAccess = Create(52);
        public static readonly OPCode Acl = Create(53);
        public static readonly OPCode Clone = Create(54);
        /// <summary>
        /// Delete ends the list at 55; a new document code takes 56, since reusing a number gives
        /// the same five OPCode arguments as the field that already has it.
        /// </summary>
        public static readonly OPCode Delete = Create(55);
    }
}
