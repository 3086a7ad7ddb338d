// The index form of the archive client as its buttons take a client, an order and a case file of
// the master-data system: a new document is indexed with the mask "Archiv" of the archive client
// stand-in, IRichClientMasterDataTransferService browses the master-data system (bin/MasterData.xml)
// for each in turn, transfers the chosen one into the DMS database and presets the mask with it;
// the fields the semantics fill are printed after each step and the form's OK archives the
// document. Run by master-data.sh.
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;

// The workplace's installed environment (see master-data.sh), which the archive client runs beside.
DmsServiceProvider.GetService<Torderel.Framework.PlugInModel.IPlugInManager>().LoadPlugIn(null, "Torderel.Arbeitsplatz", true);
var archive = DmsServiceProvider.GetService<ISaperionApplication>();
archive.Login("OCR", "geheim");
var document = archive.CreateDoc();
var indexing = document.Index("Archiv");
var mask = archive.FindMaskByName("Archiv");
DmsServiceProvider.GetService<IMaskDataPresetService>().SetCurrentMask(((INativeObjectSupplier)mask).NativeObject);
var transfer = DmsServiceProvider.GetService<IRichClientMasterDataTransferService>();

System.Action<string, bool> Show = (step, done) => { print("-- " + step + ": " + done); foreach (IControl control in mask.Controls) if (control.Type == ControlFieldTypes.ControlfieldEntry && control.Value != "") print("   " + control.Name + " = " + control.Value); };

Show("client", transfer.GetClient(new RichClientBrowsingOptions()));
Show("order", transfer.GetOrder(new RichClientBrowsingOptions()));
Show("case file", transfer.GetCaseFile(new RichClientBrowsingOptions()));
mask.Ok();
print("archived as " + document.HexUid + " in " + document.Dbname);
