/*
 * Reads a structured export folder into one index table and answers the business layer's queries
 * on it. Each document of the export is a folder holding its files and an index.txt; a document
 * with revisions holds them in subfolders named Revision_<number>, each with its files, its
 * index.txt and a customProperties.txt. Document folders may lie at any depth below the export
 * folder; a folder that is no document is searched further. A document gives one row: the fields
 * of its own index.txt, or else of its newest revision's, with DOCUMENTPATH (the document folder)
 * added. A document without index fields is kept with BEMERKUNG "Error Indexdata". The columns
 * follow the order in which the fields first appear, so the first field of the export
 * (ALTDOKUMENT_CHECK or BELEG_ART) comes first; DOKU_DATUM is read as a date (German or ISO
 * format), every other column as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PeldeRel.MobileClient.Data
{
  public class DataAccess : IDisposable
  {
    private const string IndexFileName = "index.txt";
    private const string DocumentPathColumn = "DOCUMENTPATH";
    private const string RemarkColumn = "BEMERKUNG";
    private const string DateColumn = "DOKU_DATUM";
    private static readonly Regex RevisionDirectoryName = new Regex("^Revision_(?<nr>\\d+)$", RegexOptions.IgnoreCase);

    private DataTable _indexData;

    public event UpdateDataProgress RaiseUpdateDataProgress;

    public DataTable ReadIndexData(string exportPath)
    {
      if (!Directory.Exists(exportPath))
      {
        throw new DirectoryNotFoundException("Das Exportverzeichnis " + exportPath + " wurde nicht gefunden.");
      }

      var documentFolders = new List<string>();
      FindDocumentFolders(exportPath, documentFolders);

      var table = new DataTable("Indexdaten") { Locale = CultureInfo.CurrentCulture };
      for (int i = 0; i < documentFolders.Count; i++)
      {
        AddDocumentRow(table, documentFolders[i]);
        RaiseUpdateDataProgress?.Invoke("Indexdaten gelesen: " + (i + 1) + " von " + documentFolders.Count, (i + 1) * 100 / documentFolders.Count);
      }
      EnsureColumn(table, DocumentPathColumn);
      EnsureColumn(table, RemarkColumn);

      _indexData?.Dispose();
      _indexData = table;
      return table;
    }

    /// <summary>
    /// The revision folders of a document, by revision number; empty when it has none.
    /// </summary>
    public Dictionary<int, string> GetRevisionDirectories(string documentPath)
    {
      var revisions = new Dictionary<int, string>();
      foreach (var directory in new DirectoryInfo(documentPath).GetDirectories())
      {
        Match match = RevisionDirectoryName.Match(directory.Name);
        if (match.Success)
        {
          revisions[int.Parse(match.Groups["nr"].Value)] = directory.FullName;
        }
      }
      return revisions;
    }

    public DataTable GetMandantData() => GetDistinct("MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ");
    public DataTable GetAkteData() => GetDistinct("RA_RUBRUM", "RA_AKTEN_NR", "RA_REFERAT");
    public DataTable GetAuftragData() => GetDistinct("AUFTRAG_AJ_NR", "AUFTRAG_BEZ");
    public DataTable GetBereichData() => GetDistinct("ARP_BEREICH_ID", "ARP_BEREICH_BEZ");
    public DataTable GetOrdnerData() => GetDistinct("ARP_ORDNER_ID", "ARP_ORDNER_BEZ");
    public DataTable GetRegisterData() => GetDistinct("ARP_REGISTER_ID", "ARP_REGISTER_BEZ");

    public bool ContainsColumn(string columnName)
    {
      return _indexData != null && _indexData.Columns.Contains(columnName);
    }

    /// <summary>
    /// The rows of the loaded index that match a DataColumn expression (all rows for an empty
    /// one), as a new table with the same columns; null before an export was read.
    /// </summary>
    public DataTable GetFilteredTable(string filter)
    {
      if (_indexData == null)
      {
        return null;
      }
      return new DataView(_indexData) { RowFilter = filter }.ToTable();
    }

    public void Dispose()
    {
      _indexData?.Dispose();
      _indexData = null;
    }

    private void FindDocumentFolders(string folder, List<string> documentFolders)
    {
      foreach (string subFolder in Directory.GetDirectories(folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
      {
        if (File.Exists(Path.Combine(subFolder, IndexFileName)) || GetRevisionDirectories(subFolder).Count > 0)
        {
          documentFolders.Add(subFolder);
        }
        else
        {
          FindDocumentFolders(subFolder, documentFolders);
        }
      }
    }

    private void AddDocumentRow(DataTable table, string documentFolder)
    {
      string indexFile = Path.Combine(documentFolder, IndexFileName);
      if (!File.Exists(indexFile))
      {
        var revisions = GetRevisionDirectories(documentFolder);
        indexFile = Path.Combine(revisions[revisions.Keys.Max()], IndexFileName);
      }
      var fields = File.Exists(indexFile) ? IndexFile.ReadFromFile(indexFile) : new Dictionary<string, string>();

      DataRow row = table.NewRow();
      foreach (var field in fields)
      {
        EnsureColumn(table, field.Key);
        if (field.Key.Equals(DateColumn, StringComparison.OrdinalIgnoreCase))
        {
          row[field.Key] = ParseDate(field.Value);
        }
        else
        {
          row[field.Key] = field.Value;
        }
      }
      EnsureColumn(table, DocumentPathColumn);
      row[DocumentPathColumn] = documentFolder;
      if (fields.Count == 0)
      {
        EnsureColumn(table, RemarkColumn);
        row[RemarkColumn] = "Error Indexdata";
      }
      table.Rows.Add(row);
    }

    private static void EnsureColumn(DataTable table, string columnName)
    {
      if (!table.Columns.Contains(columnName))
      {
        table.Columns.Add(columnName, columnName.Equals(DateColumn, StringComparison.OrdinalIgnoreCase) ? typeof(DateTime) : typeof(string));
      }
    }

    private static object ParseDate(string value)
    {
      DateTime date;
      if (DateTime.TryParseExact(value, new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yyyy HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss" },
            CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
      {
        return date.Date;
      }
      return DBNull.Value;
    }

    private DataTable GetDistinct(params string[] columns)
    {
      if (_indexData == null || !columns.All(_indexData.Columns.Contains))
      {
        return null;
      }
      return new DataView(_indexData).ToTable(true, columns);
    }
  }
}
