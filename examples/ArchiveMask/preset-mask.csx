// The index form of the archive client as it runs the mask semantics of 013: a new document is
// indexed with the mask "Archiv" of the archive client stand-in (stubs/Saperion), the mask is
// preset with a client, an order and a case file of the DMS database (Database/SampleData.sql and ArchiveMaskSampleData.sql)
// through IMaskDataPresetService, the fields the semantics fill are printed after each step, and
// the form's OK archives the document. Run by preset-mask.sh.
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;

var archive = DmsServiceProvider.GetService<ISaperionApplication>();
archive.Login("OCR", "geheim");
var document = archive.CreateDoc();
var indexing = document.Index("Archiv");
var mask = archive.FindMaskByName("Archiv");
var preset = DmsServiceProvider.GetService<IMaskDataPresetService>();
preset.SetCurrentMask(((INativeObjectSupplier)mask).NativeObject);

System.Action<string> Show = step => { print("-- " + step); foreach (IControl control in mask.Controls) if (control.Type == ControlFieldTypes.ControlfieldEntry && control.Value != "") print("   " + control.Name + " = " + control.Value); };

preset.SetClientData(DmsServiceProvider.GetService<IClientPersistenceService>().GetClientById("MD00000002"));
Show("client MD00000002");
preset.SetOrderData(DmsServiceProvider.GetService<IOrderPersistenceService>().GetOrderByYearNumber("2024100002"));
Show("order 2024100002");
preset.SetCaseFileData(DmsServiceProvider.GetService<ICaseFilePersistenceService>().GetCaseFileByNumber("000002-2024/001:00"));
Show("case file 000002-2024/001:00");
mask.Ok();
print("archived as " + document.HexUid + " in " + document.Dbname);
