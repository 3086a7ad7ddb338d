/*
 * Op codes of the cursors (result sets) of archive queries.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for a cursor returned by a query, numbered 1 to 13 under the SaperionCursor
    /// module: bulk import, import and export, the count, moves to the first, next, previous and
    /// last entry, Show, Document, GetIndexLine, DbName and Close.
    /// </summary>
    public sealed class SaperionCursorModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionCursor, code); }

        public static readonly OPCode BulkImport = Create(1);
        public static readonly OPCode ImportEx = Create(2);
        public static readonly OPCode Export = Create(3);
        public static readonly OPCode Count = Create(4);
        public static readonly OPCode First = Create(5);
        public static readonly OPCode Next = Create(6);
        public static readonly OPCode Prev = Create(7);
        public static readonly OPCode Last = Create(8);
        public static readonly OPCode Show = Create(9);
        public static readonly OPCode Document = Create(10);
        public static readonly OPCode GetIndexLine = Create(11);
        public static readonly OPCode DbName = Create(12);
        public static readonly OPCode Close = Create(13);
    }
}
