/*
 * The viewer window on a copy of the example export, driven as the program drives it: the read of
 * the export folder and its completion, then the document of the first row handed to the viewer,
 * which shows no page since its imaging library has no licence key accepted, and saving,
 * clearing and opening a named set of search conditions through the dialog (with the choice lists
 * left at their placeholders: Mono's data binding reads a list's items through the properties of
 * its first item, so it cannot show a chosen client or case file). The folder of the user
 * settings, which holds the conditions file, is made first, as an earlier session leaves it; the
 * test run's HOME is a temporary folder (see build-and-test.sh).
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GdPicture14;
using PeldeRel.MobileClient.Presentation;
using Xunit;

namespace PeldeRel.MobileClient.Tests
{
  public class ViewTests : IDisposable
  {
    private readonly TorderelMobileView _view;

    public ViewTests()
    {
      _view = new TorderelMobileView();
      _view.Show();
      object settings = typeof(TorderelMobileView).Assembly.GetType("PeldeRel.MobileClient.Presentation.Properties.Settings")
        .GetProperty("Default").GetValue(null);
      settings.GetType().GetProperty("LastExportPath").SetValue(settings, ExportFolder.Copy());
      var reader = Field<BackgroundWorker>(_view, "backgroundWorkerReadData");
      Invoke(_view, "BackgroundWorkerReadDataDoWork", reader, new DoWorkEventArgs(null));
      Invoke(_view, "BackgroundWorkerReadDataRunWorkerCompleted", reader, new RunWorkerCompletedEventArgs(null, null, false));
      Application.DoEvents();
      Directory.CreateDirectory(Path.GetDirectoryName(_view.GetConditionsFile()));
    }

    public void Dispose()
    {
      File.Delete(_view.GetConditionsFile());
      _view.Dispose();
    }

    [Fact]
    public void TheDocumentOfTheFirstRowStopsAtTheViewersLicence()
    {
      var viewer = Field<GdViewer>(Field<Control>(_view, "GDViewControl"), "GdViewer");

      Assert.Equal(0, viewer.PageCount);
      Assert.EndsWith("01_Rechnung.png", Field<Control>(_view, "GDViewControl").GetType().GetProperty("DocumentPath").GetValue(Field<Control>(_view, "GDViewControl")) as string);
    }

    [Fact]
    public void SavedSearchConditionsComeBackWhenOpened()
    {
      Field<RichTextBox>(_view, "volltextTextBox").Text = "Lagerumzug";
      Field<TextBox>(_view, "bemerkungTextBox").Text = "Schreiben";

      using var save = new dlgSearchConditions("DMSExport.SearchConditionsSave") { Owner = _view };
      Invoke(save, "dlgSearchConditions_Load", save, EventArgs.Empty);
      Field<TextBox>(save, "txtSearchConditionsName").Text = "Nordhandel";
      Invoke(save, "buttonAction_Click", save, EventArgs.Empty);
      _view.ResetConditions();
      Assert.Equal(string.Empty, _view.GetConditions().Volltext);

      using var open = new dlgSearchConditions("DMSExport.SearchConditionsOpen") { Owner = _view };
      Invoke(open, "dlgSearchConditions_Load", open, EventArgs.Empty);
      Assert.Equal("Nordhandel", Field<ComboBox>(open, "cmdSearchConditions").SelectedValue);
      Invoke(open, "buttonAction_Click", open, EventArgs.Empty);

      var conditions = _view.GetConditions();
      Assert.Equal("Lagerumzug", conditions.Volltext);
      Assert.Equal("Schreiben", conditions.Betreff);
      Assert.Equal("0", conditions.Mandant.MandantNr);
      Assert.True(File.Exists(_view.GetConditionsFile()));
    }

    private static T Field<T>(object owner, string name)
    {
      return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    private static void Invoke(object owner, string method, params object[] arguments)
    {
      owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
    }
  }
}
