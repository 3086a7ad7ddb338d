// The result list of the archive client's table I_ARCHIV as it moves the selected document to the
// recycle bin and restores it: a new document is archived (its row in the DMS database with it),
// IDmsDeleteServiceWorkItem moves it to the recycle bin and IDmsRestoreServiceWorkItem restores it,
// for the DMS user 5 of the sample data; its index state in the archive is printed after each step.
// Run by recycle-bin.sh.
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

var archive = DmsServiceProvider.GetService<ISaperionApplication>();
archive.Login("OCR", "geheim");
var document = archive.CreateDoc();
document.Dbname = "I_ARCHIV";
document.SetProperty("BETREFF", "Angebot");
document.SetProperty("UNIQUE_DOK_ID", System.Guid.NewGuid().ToString());
if (!document.Store())
    print(document.LastErrorMsg);
var selected = new MultiIndexRequestData { ArchiveName = "I_ARCHIV", UseOnlySelected = true, SelectedDocumentsCount = 1, SelectedDocuments = document.Uid };
DmsServiceProvider.GetService<IDmsDeleteServiceWorkItem>().MoveDocumentsToRecyclebin(selected, 5, "I_ARCHIV");
document.Load();
print("recycle bin: " + document.GetProperty("SYSINDEXSTATE"));
var report = new ReportContextContainer();
DmsServiceProvider.GetService<IDmsRestoreServiceWorkItem>().RemoveDocumentsFromRecyclebin(selected, 5, "I_ARCHIV", ref report);
document.Load();
print("restored: " + document.GetProperty("SYSINDEXSTATE") + " " + document.HexUid);
