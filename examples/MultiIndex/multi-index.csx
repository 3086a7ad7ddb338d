// The result list of the archive client's chamber table (I_KAMMER) as it starts the multi-index
// dialog for one selected document: a new chamber document is archived and selected, the archive's
// lookup table of the priorities (N_PRIORITAET) gets the rows of the sample data (hoch, normal)
// when it has none, and IDmsMultiIndexDialogService shows the dialog. Run by multi-index.sh.
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

var archive = DmsServiceProvider.GetService<ISaperionApplication>();
archive.Login("OCR", "geheim");
using (var rows = archive.SelectQuery("N_PRIORITAET"))
    if (rows.Count == 0)
        foreach (var priority in new[] { "hoch", "normal" })
        {
            var row = archive.CreateDoc();
            row.Dbname = "N_PRIORITAET";
            row.SetProperty("PRIORITAET_BEZ", priority);
            row.Store();
        }
var document = archive.CreateDoc();
document.Dbname = "I_KAMMER";
document.SetProperty("BETREFF", "Protokoll");
document.SetProperty("UNIQUE_DOK_ID", System.Guid.NewGuid().ToString());
if (!document.Store())
    print(document.LastErrorMsg);
print("dialog: " + DmsServiceProvider.GetService<IDmsMultiIndexDialogService>().ShowMultiIndexMask(new MultiIndexRequestData
{
    ArchiveName = "I_KAMMER", AllDocumentsCount = 1, SelectedDocumentsCount = 1, SelectedDocuments = document.Uid
}));
