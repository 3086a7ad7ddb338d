/*
 * Stand-in for the archive client: the result of a query, its rows in order with a current row.
 * First, Next, Prev and Last move to a row and tell whether there is one; Document loads the
 * document of the current row; the index line joins the current row's values of the selected
 * fields (all fields of the table for "[*]"). Export writes a header line of the field names and a
 * line per row, the values separated by ";"; ImportEx and BulkImport archive one new document of
 * the cursor's table per line of such a file. Show is the client's result list: not rebuilt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Saperion
{
    public sealed class Cursor
    {
        private readonly List<Row> rows;
        private readonly List<string> fields;
        private int position = -1;

        internal Cursor(string table, List<Row> rows, List<string> fields)
        {
            Dbname = table;
            this.rows = rows;
            this.fields = fields ?? Settings.Database(table)?.Elements("Field").Select(f => (string)f.Attribute("Name")).ToList()
                ?? rows.SelectMany(r => r.Values.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        public string Dbname { get; }

        public int Count => rows.Count;

        public Document Document
        {
            get
            {
                var row = Current;
                if (row?.HexUid == null)
                    return null;
                var document = new Document();
                document.Load(row.HexUid);
                return document;
            }
        }

        [IndexerName("IndexLine")]
        public string this[string separator] => Current == null ? null : string.Join(separator, fields.Select(f => Current[f] ?? string.Empty));

        private Row Current => position >= 0 && position < rows.Count ? rows[position] : null;

        public bool First() => Move(0);

        public bool Next() => Move(position + 1);

        public bool Prev() => Move(position - 1);

        public bool Last() => Move(rows.Count - 1);

        public void Close()
        {
            rows.Clear();
            position = -1;
        }

        public void Show(string title)
        {
        }

        public bool Export(string csfFilename)
        {
            File.WriteAllLines(csfFilename, new[] { string.Join(";", fields) }
                .Concat(rows.Select(r => string.Join(";", fields.Select(f => r[f] ?? string.Empty)))));
            return true;
        }

        public bool Export(string csfFilename, int mode) => Export(csfFilename);

        public int ImportEx(string loaderFilename)
        {
            var lines = File.ReadAllLines(loaderFilename).Where(l => l.Length > 0).ToList();
            var names = lines.First().Split(';');
            foreach (var line in lines.Skip(1))
            {
                var document = new Document { Dbname = Dbname };
                var values = line.Split(';');
                for (var i = 0; i < names.Length && i < values.Length; i++)
                    document.SetProperty(names[i], values[i]);
                if (!document.Store())
                    throw new InvalidOperationException(document.LastErrorMsg);
            }
            return lines.Count - 1;
        }

        public void BulkImport(string csfFilename, string loaderFilename, int threads, int memory)
        {
            ImportEx(csfFilename);
        }

        /// <summary>The rows of this cursor that the other one holds too.</summary>
        internal Cursor Within(Cursor other)
        {
            return new Cursor(Dbname, rows.Where(r => other.rows.Any(o => o.HexUid == r.HexUid)).ToList(), fields);
        }

        private bool Move(int index)
        {
            position = Math.Max(-1, Math.Min(index, rows.Count));
            return Current != null;
        }
    }
}
