/*
 * The viewer's business jobs on a copy of the example export: loading the index with its choice
 * lists, the AND and OR filters, the full-text filter's alternatives, the document tree of a
 * document with revisions and the details of a revision, and an image page fitted into a box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PeldeRel.MobileClient.Business;
using PeldeRel.MobileClient.Business.BusinesObjects.Allgemein;
using PeldeRel.MobileClient.Presentation;
using Xunit;

namespace PeldeRel.MobileClient.Tests
{
  /// <summary>
  /// xUnit creates a new instance for each test, so every test gets its own copy of the example
  /// export and a new BusinessLogic.
  /// </summary>
  public class BusinessLogicTests
  {
    private readonly string _export = ExportFolder.Copy();
    private readonly BusinessLogic _logic = new BusinessLogic();

    [Fact]
    public void LoadingAnExportGivesOneRowADocumentAndTheChoiceLists()
    {
      // A fourth document folder is added whose index file holds a line with no index field, to
      // check that it still becomes a row, marked in BEMERKUNG, instead of being dropped.
      string broken = Path.Combine(_export, "Nordhandel KG", "00004");
      Directory.CreateDirectory(broken);
      File.WriteAllText(Path.Combine(broken, "index.txt"), "kein Indexfeld\n");

      DataTable table = _logic.GetIndexData(_export).ResultSetUnfiltered;

      // Four rows: the example's three documents and the broken one, with a document of several
      // revisions counted once.
      Assert.Equal(4, table.Rows.Count);
      Assert.Equal("ALTDOKUMENT_CHECK", table.Columns[0].ColumnName);
      DataRow withRevisions = table.Select("DOCUMENTPATH LIKE '*00002'").Single();
      Assert.Equal("Werkvertrag Umbau", withRevisions["BETREFF"]);
      // The document date is read into a DateTime, not kept as text.
      Assert.Equal(new DateTime(2024, 4, 2), withRevisions["DOKU_DATUM"]);
      Assert.Equal("Error Indexdata", table.Select("DOCUMENTPATH LIKE '*00004'").Single()["BEMERKUNG"]);
      // The client and area lists start with the placeholder, whose text begins with a space;
      // clients show their number before the name.
      Assert.Equal(new[] { " keine Auswahl getroffen", "1 Musterbau GmbH", "2 Nordhandel KG" }, _logic.GetMandantData().Select(m => m.DisplayValue));
      // The case-file list has "0" first instead of a placeholder text.
      Assert.Equal(new[] { "0", "0815", "4711" }, _logic.GetAkteData().Select(a => a.AkteNummer));
      Assert.Equal(4, _logic.GetAuftragData().Count);
      Assert.Equal(new[] { " keine Auswahl getroffen", "Buchhaltung", "Korrespondenz", "Verträge" }, _logic.GetBereichData().Select(b => b.DisplayValue));
      Assert.IsType<BemerkungObject>(_logic.GetText());
    }

    [Fact]
    public void TheAndFilterJoinsEveryChoiceAndTheOrFilterAnyOfThem()
    {
      // The culture is fixed to German so the filters run under the same culture on every machine.
      Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
      _logic.GetIndexData(_export);
      var musterbau = _logic.GetMandantData()[1];
      var volltext = _logic.GetVolltext();
      volltext.Volltext = "Fenster OR Dachdecker";
      var datum = _logic.GetDate();
      datum.IsActive = true;
      datum.DokumentDatum = new DateTime(2024, 3, 15);

      // The AND filter takes a mixed list: a client, an empty case-file object, the full-text
      // filter, an active date and a null; the empty object and the null must not narrow the
      // result, so only the document matching the client, one of the two words and the date
      // remains.
      var and = _logic.GetFilteredDataAnd(new List<object> { musterbau, new EmptyAkteObject(), volltext, datum, null }).ResultSetFiltered;
      Assert.Equal(new[] { "Rechnung Dachdeckerarbeiten" }, and.Rows.Cast<DataRow>().Select(r => r["BETREFF"]));
      // A case file alone filters by its number.
      var akte = _logic.GetFilteredDataAnd(new List<object> { new AkteObject { AkteNummer = "0815" } }).ResultSetFiltered;
      Assert.Equal(new[] { "Schreiben Lagerumzug" }, akte.Rows.Cast<DataRow>().Select(r => r["BETREFF"]));
      var auftrag = _logic.GetFilteredDataAnd(new List<object> { new AuftragObject { AuftragBezeichnung = "Neubau Halle" } }).ResultSetFiltered;
      Assert.Equal(new[] { "Rechnung Dachdeckerarbeiten" }, auftrag.Rows.Cast<DataRow>().Select(r => r["BETREFF"]));

      var schreiben = _logic.GetText();
      schreiben.Text = "Lagerumzug";
      var register = _logic.GetRegisterData().Single(r => r.DisplayValue == "Eingang");
      // The OR filter returns the rows matching the register or the text, so both documents come
      // back; they are sorted before comparing since the row order is not asserted.
      var or = _logic.GetFilteredDataOr(new List<object> { register, schreiben }).ResultSetFiltered;
      Assert.Equal(new[] { "Rechnung Dachdeckerarbeiten", "Schreiben Lagerumzug" }, or.Rows.Cast<DataRow>().Select(r => r["BETREFF"]).OrderBy(b => b));
    }

    [Fact]
    public void TheFullTextFilterSplitsOnlyAtTheWordOr()
    {
      _logic.GetIndexData(_export);
      var volltext = _logic.GetVolltext();

      // HORST contains OR inside the word; the split must happen only at the separate word, so
      // HORST is searched whole and not as H and ST.
      volltext.Volltext = "HORST OR Termin";
      var found = _logic.GetFilteredDataAnd(new List<object> { volltext }).ResultSetFiltered;
      Assert.Equal(new[] { "Schreiben Lagerumzug" }, found.Rows.Cast<DataRow>().Select(r => r["BETREFF"]));

      // A trailing OR with nothing after it must not add an empty alternative; the result stays
      // the one document.
      volltext.Volltext = "Termin OR ";
      found = _logic.GetFilteredDataAnd(new List<object> { volltext }).ResultSetFiltered;
      Assert.Equal(new[] { "Schreiben Lagerumzug" }, found.Rows.Cast<DataRow>().Select(r => r["BETREFF"]));
    }

    [Fact]
    public void TheDocumentTreeListsRevisionsNewestFirstAndARevisionShowsItsDetails()
    {
      _logic.GetIndexData(_export);
      // The sorter is set before the nodes are added, and the explicit Sort below orders the
      // revisions newest first.
      using var tree = new TreeView { TreeViewNodeSorter = new DocumentTreeViewNodeSorter() };
      tree.Nodes.Add(_logic.SelectedDocumentStructure(Path.Combine(_export, "Musterbau GmbH", "00002")));
      tree.Nodes.Add(_logic.SelectedDocumentStructure(Path.Combine(_export, "Nordhandel KG", "00003")));
      tree.Sort();

      TreeNode revisions = tree.Nodes[0];
      Assert.Equal(new[] { "Revision 2", "Revision 1" }, revisions.Nodes.Cast<TreeNode>().Select(n => n.Text));
      Assert.Equal(new[] { "Werkvertrag.png" }, revisions.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
      // The files of a document without revisions hang directly under its node, in this order.
      Assert.Equal(new[] { "Schreiben.png", "Anlage.jpg", "Notiz.txt" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));

      // The revision node's Tag carries its folder, whose full path GetRevisionDetails reads;
      // index fields are then looked up by lower-case name.
      var details = _logic.GetRevisionDetails(((RevisionDocumentTreeEntry)revisions.Nodes[0].Tag).DirectoryInfo.FullName);
      Assert.Equal(2, details.RevisionNr);
      Assert.Equal("Unterschriebene Fassung", details.RevisionComment);
      Assert.Equal("Werkvertrag Umbau", details.IndexData["betreff"]);
    }

    [Fact]
    public void AnImagePageIsFittedIntoTheSameBoxOnEveryRead()
    {
      // A portrait page of 1700 by 2200 pixels is written so that the fit into the box is limited
      // by its height.
      string file = Path.Combine(_export, "Hochformat.png");
      using (var page = new Bitmap(1700, 2200))
        page.Save(file, ImageFormat.Png);
      using var image = DisplayImageObject.FromFile(file, false);
      image.TargetWidth = 800;
      image.TargetHeigth = 600;

      // The height ratio 600/2200 is smaller than 800/1700, so the height becomes 600 and the
      // width 1700 × 600 / 2200 ≈ 463.6, cut to 463.
      Assert.Equal(new Size(463, 600), image.ResizedImage.Size);
      // A second read must give the same size, and the target width must stay as set.
      Assert.Equal(new Size(463, 600), image.ResizedImage.Size);
      Assert.Equal(800, image.TargetWidth);
    }
  }
}
