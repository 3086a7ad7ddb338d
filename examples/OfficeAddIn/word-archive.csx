// Word with the office integration's add-in, as Word runs it: the archive client is logged in
// (user OCR), Word (the stand-in Microsoft.Office.Interop.Word.ApplicationClass) loads the add-in
// (Connect.OnConnection), opens Angebot.docx (a copy in a new folder) and the user gives it the
// title "Angebot Nordhandel" and clicks the ribbon's buttons: "Ablegen" archives the document
// into the archive (table I_ARCHIV, mask Archiv) with the index values of the profile's field
// mappings (OiProfiles.xml), after which Word has the DMS document open from its checkout folder
// with the index values in its document properties; closing it gives up its lock; "Öffnen"
// checks the DMS document the archive's query mask selects out into Word again. Run by
// word-archive.sh.
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.OI.AddIn.OfficeApp;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

var example = Path.GetFullPath("../examples/OfficeAddIn");
var configuration = DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString());
var configurationFolder = Directory.CreateDirectory(configuration);
File.Copy(Path.Combine(example, "OiProfiles.xml"), Path.Combine(configuration, "OiProfiles.xml"), true);
var archive = DmsServiceProvider.GetService<ISaperionApplication>();
archive.Login("OCR", "geheim");

var word = new ApplicationClass();
var addIn = new Connect();
System.Array custom = null;
addIn.OnConnection(word, ext_ConnectMode.ext_cm_Startup, null, ref custom);

var folder = Path.Combine(Path.GetTempPath(), "word-" + System.Guid.NewGuid().ToString("N"));
var documentFolder = Directory.CreateDirectory(folder);
File.Copy(Path.Combine(example, "Angebot.docx"), Path.Combine(folder, "Angebot.docx"));
var document = word.Documents.Open(Path.Combine(folder, "Angebot.docx"));
document.BuiltInDocumentProperties["Title"].Value = "Angebot Nordhandel";
document.CustomDocumentProperties.Add("KAW010995", false, MsoDocProperties.msoPropertyTypeString, System.Guid.NewGuid().ToString());

addIn.Archive(new RibbonControl("cmdArchive"));
var xhDoc = Path.GetFileName(Path.GetDirectoryName(document.FullName));
var archived = archive.CreateDoc();
archived.Load(xhDoc);
print("-- archived as " + xhDoc + " in " + archived.Dbname + ", locked by " + archived.CheckedBy());
foreach (var field in new[] { "BETREFF", "WI_BEZ", "UNIQUE_DOK_ID" })
    print("   " + field + " = " + archived.GetProperty(field));
print("   file " + archived.FileFullName);
print("-- Word has " + document.FullName + " open");
foreach (Window window in document.Windows)
    print("   caption '" + window.Caption + "', PELDEREL_BETREFF = " + document.CustomDocumentProperties["PELDEREL_BETREFF"].Value);

document.Close(WdSaveOptions.wdDoNotSaveChanges);
archived.Load();
print("-- closed: locked by '" + archived.CheckedBy() + "'");

addIn.Query(new RibbonControl("cmdQuery"));
print("-- opened from the archive: " + word.ActiveDocument.FullName);
word.Quit(WdSaveOptions.wdDoNotSaveChanges);
addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
