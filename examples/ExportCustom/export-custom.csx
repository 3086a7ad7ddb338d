// The archive client of a SAPERION system as it starts the export of the documents with their
// custom fields (ExportClient -custom): logged in as OCR, it names its index table and that table's
// custom export fields in its INI settings, holds the example store's documents in I_ARCHIV (by
// their UNIQUE_DOK_ID) with a state and a note, and runs the export client in its process, which
// reaches the client by its ProgID. Run by export-custom.sh.
using System.IO;
using System.Reflection;

var archive = new Saperion.Application();
archive.Login("OCR", "geheim");
archive.WriteString("DVOCXQuickInfo", "IndexTables", "I_ARCHIV", 1);
archive.WriteString("I_ARCHIV", "CustomExportFields", "DOKU_STATUS, BEMERKUNG", 1);
foreach (var guid in File.ReadAllLines("../examples/ExportGuids.txt"))
    if (archive.SelectQuery("I_ARCHIV", "UNIQUE_DOK_ID = '" + guid + "'").Count == 0)
    {
        var document = archive.CreateDoc();
        document.Dbname = "I_ARCHIV";
        document.SetProperty("UNIQUE_DOK_ID", guid);
        document.SetProperty("DOKU_STATUS", "erledigt");
        document.SetProperty("BEMERKUNG", "Prüfung 2024");
        document.Store();
    }
var result = typeof(ExportClient.FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[]
{
    "-guidlist", "../examples/ExportGuids.txt", "-path", System.Environment.GetEnvironmentVariable("EXPORT_TARGET"), "-archiveName", "Pruefung2024", "-custom"
} });
