/*
 * Stand-in for the archive client: the archive's documents, kept in the folder that the settings
 * name (Folders/@Documents). A table is a subfolder (its name in upper case); a document is the
 * file <HEXUID>.xml there, holding its row number (SYSROWID), index state, index values, revisions
 * and files, and its stored files lie in the subfolder <HEXUID>. A lock is the file <HEXUID>.lock
 * with the name of the user who holds it. Rows of the tables and of the revision table XREVISE
 * (DOCROWID, XDEST: the revision's hex UID) are what queries run on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    internal static class DocumentStore
    {
        public const string RevisionTable = "XREVISE";

        public static string TableFolder(string table)
        {
            var folder = Path.Combine(Settings.Folder("Documents"), table.ToUpperInvariant());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string File(string table, string hexUid)
        {
            return Path.Combine(TableFolder(table), hexUid + ".xml");
        }

        /// <summary>The table and the stored element of a document; null when no table holds it.</summary>
        public static Tuple<string, XElement> Find(string hexUid)
        {
            foreach (var folder in Directory.GetDirectories(Settings.Folder("Documents")))
            {
                var file = Path.Combine(folder, hexUid + ".xml");
                if (System.IO.File.Exists(file))
                    return Tuple.Create(Path.GetFileName(folder), XElement.Load(file));
            }
            return null;
        }

        public static IEnumerable<XElement> Documents(string table)
        {
            return Directory.GetFiles(TableFolder(table), "*.xml").OrderBy(f => f, StringComparer.Ordinal).Select(XElement.Load);
        }

        /// <summary>The rows of a table: its index values and SYSROWID, SYSINDEXSTATE and XHDOC.</summary>
        public static IEnumerable<Row> Rows(string table)
        {
            if (string.Equals(table, RevisionTable, StringComparison.OrdinalIgnoreCase))
                return Directory.GetDirectories(Settings.Folder("Documents")).SelectMany(f => Documents(Path.GetFileName(f)))
                    .SelectMany(d => d.Elements("Revision").Select(r => new Row(null, null,
                        new Dictionary<string, string> { { "DOCROWID", (string)d.Attribute("RowID") }, { "XDEST", (string)r.Attribute("UID") } })));
            return Documents(table).Select(d =>
            {
                var values = d.Elements("Value").ToDictionary(v => (string)v.Attribute("Name"), v => v.Value, StringComparer.OrdinalIgnoreCase);
                values["SYSROWID"] = (string)d.Attribute("RowID");
                values["SYSINDEXSTATE"] = (string)d.Attribute("IndexState");
                values["XHDOC"] = (string)d.Attribute("HexUID");
                return new Row(table, (string)d.Attribute("HexUID"), values);
            }).OrderBy(r => int.Parse(r.Values["SYSROWID"], CultureInfo.InvariantCulture)).ToList();
        }

        public static int NextRowId(string table)
        {
            return Documents(table).Select(d => (int?)d.Attribute("RowID") ?? 0).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>The user who holds the lock of the document, null when it is not locked.</summary>
        public static string LockHolder(string table, string hexUid)
        {
            var file = Path.ChangeExtension(File(table, hexUid), ".lock");
            return System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : null;
        }

        public static void SetLock(string table, string hexUid, string user)
        {
            var file = Path.ChangeExtension(File(table, hexUid), ".lock");
            if (user == null)
                System.IO.File.Delete(file);
            else
                System.IO.File.WriteAllText(file, user);
        }

        /// <summary>Deletes the document's file, its folder of stored files and its lock.</summary>
        public static void Remove(string table, string hexUid)
        {
            var file = File(table, hexUid);
            System.IO.File.Delete(Path.ChangeExtension(file, ".lock"));
            var folder = Path.Combine(TableFolder(table), hexUid);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            System.IO.File.Delete(file);
        }
    }
}
