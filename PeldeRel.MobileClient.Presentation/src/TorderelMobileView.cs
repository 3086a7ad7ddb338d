/*
 * Loads an exported archive folder into a grid, lets the user filter it, and shows the files and
 * revisions of the selected documents. A background worker reads the index data through
 * BusinessLogic; when it completes, the grid, the filter combos and the bound text and date fields
 * are filled. Each filter control's change handler stores its value in a _selected* field, and
 * BuildSearhList later collects the non-null ones for an AND search. Selecting grid rows rebuilds
 * the document tree. Selecting a file in the tree sends it, by extension, to the embedded viewer,
 * the browser view or the asynchronous DocumentRenderer, whose result comes back to the UI thread
 * through BeginInvoke. Grid layouts are saved as XML next to the per-user config file, and the
 * first column's key chooses which layout file is used.
 */
namespace PeldeRel.MobileClient.Presentation
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Configuration;
  using System.Data;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Resources;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Windows.Forms;

  using PeldeRel.MobileClient.Business;
  using PeldeRel.MobileClient.Business.BusinesObjects;
  using PeldeRel.MobileClient.Business.BusinesObjects.Allgemein;
  using PeldeRel.MobileClient.Interface;
  using PeldeRel.MobileClient.Interface.Objects;
  using PeldeRel.MobileClient.Presentation.Controls;
  using PeldeRel.MobileClient.Presentation.Properties;

  using GdPicture14;

  using Infragistics.Win;
  using Infragistics.Win.UltraWinGrid;

  using Settings = PeldeRel.MobileClient.Presentation.Properties.Settings;

  /// <summary>
  /// Die Hauptbenutzeroberfläche der Anwendung
  /// </summary>
  public class TorderelMobileView : Form
  {
    /// <summary>
    /// Die Instanz auf die Businesslogik
    /// </summary>
    private readonly BusinessLogic _businessLayer;

    /// <summary>
    /// Das Ergebnis-Dataset mit allen eingelesenen Daten
    /// </summary>
    private ResultsetObject _dataGridViewData;

    /// <summary>
    /// Die Liste der verfügbaren Mandanten
    /// </summary>
    private List<IMandantObject> _mandantListe;

    /// <summary>
    /// Die Liste der verfügbaren Akten
    /// </summary>
    private List<IAkteObject> _akteListe;

    /// <summary>
    /// Die Liste der verfügbaren Aufträge
    /// </summary>
    private List<IAuftragObject> _auftragListe;

    /// <summary>
    /// Die Liste der verfügbaren Bereiche
    /// </summary>
    private List<IBereichObject> _bereichListe;

    /// <summary>
    /// Die Liste der verfügbaren Ordner
    /// </summary>
    private List<IOrdnerObject> _ordnerListe;

    /// <summary>
    /// Die Liste der verfügbaren Register
    /// </summary>
    private List<IRegisterObject> _registerListe;

    /// <summary>
    /// Der über die Combobox selektierte Mandant
    /// </summary>
    private IMandantObject _selectedMandant;

    /// <summary>
    /// Die über die Combobox selektierte Akte
    /// </summary>
    private IAkteObject _selectedAkte;

    /// <summary>
    /// Der über die Combobox selektierte Auftrag
    /// </summary>
    private IAuftragObject _selectedAuftrag;

    /// <summary>
    /// Der über die Combobox selektierte Bereich
    /// </summary>
    private IBereichObject _selectedBereich;

    /// <summary>
    /// Der über die Combobox selektierte Ordner
    /// </summary>
    private IOrdnerObject _selectedOrdner;

    /// <summary>
    /// Das über die Combobox selektierte Register
    /// </summary>
    private IRegisterObject _selectedRegister;

    /// <summary>
    /// Der über das Textfeld "Bemerkung" eingegebene Wert
    /// </summary>
    private ITextBoxObject _selectedTextBox;

    /// <summary>
    /// Der über das Textfeld "Volltext" eingegebene Wert
    /// </summary>
    private IVolltextObject _selectedVolltext;

    /// <summary>
    /// Das über die DateTimePicker-Control selektierte Datum
    /// </summary>
    private IDateObject _selectedDate;

    /// <summary>
    /// Der Pfad der Konfigurationsdatei
    /// </summary>
    private string _path;

    /// <summary>
    /// Renders files that neither extension list in the settings covers. Its RaiseRenderingFinished
    /// event is handled by RenderingFinishedInvoke, AbortCurrentWork is called before every new
    /// load, and the renderer is disposed in FormClosing.
    /// </summary>
    private readonly DocumentRenderer _documentRenderer;
    /// <summary>
    /// Wraps DocumentLoadStatusPanel. ShowFile calls Show before a load starts. Every path that
    /// finishes a display then calls Close, which hides the panel and gives focus back: the
    /// synchronous branches of LoadInternal, DoFinished and ChangeDetailTab.
    /// </summary>
    private readonly LoadDialog _loadDialog;

    /// <summary>
    /// The zoom that carries over from one document to the next. GDViewControl's
    /// CurrentZoomInfoChanged updates it, and so does the full-screen view. Every ShowFile call
    /// passes it in, so a newly opened document keeps the zoom the user last chose.
    /// </summary>
    private NormalDocumentViewControl.ZoomInfo _lastZoomInfo =
      new NormalDocumentViewControl.ZoomInfo((ViewerZoomMode)5);

    /// <summary>
    /// The tree entry shown last. It serves two purposes: reselecting the same path does not reload
    /// the file, and after the tree is rebuilt for a new grid selection the same file can be
    /// selected again.
    /// </summary>
    private Interface.Objects.IDocumentTreeEntry _lastSelectedDocumentTreeEntry;

    private IContainer components;
    private MenuStrip mainFormMenuStrip;
    private ToolStripMenuItem mainFormMenuStripOpenExportDirectory;
    private ToolStripMenuItem mainFormMenuStripStartSearchOR;
    private ToolStripMenuItem mainFormMenuStripStartSearchAND;
    private GroupBox arpSearchFieldsGroupBox;
    private GroupBox aktenSearchFieldsGroupBox;
    private GroupBox mandantSearchFieldsGroup;
    private GroupBox volltextSearchFieldsGroupBox;
    private RichTextBox volltextTextBox;
    private Label registerLabel;
    private Label ordnerLabel;
    private Label bereichLabel;
    private ComboBox registerComboBox;
    private ComboBox ordnerComboBox;
    private ComboBox bereichComboBox;
    private ComboBox aktenBezeichnungComboBox;
    private ComboBox mandantBezeichnungComboBox;
    private ToolStripTextBox mainFormMenuStripStatusBar;
    private ToolStripMenuItem mainFormMenuStripCloseButton;
    private ProgressBar mainFormProgressBar;
    private BackgroundWorker backgroundWorkerReadData;
    private GroupBox bemerkungSearchFieldGroupBox;
    private TextBox bemerkungTextBox;
    private GroupBox auftragGroupBox;
    private ComboBox auftragBezeichnungComboBox;
    private CustoMTreeView documentStructureTreeView;
    private Button buttonClearSearchFields;
    private GroupBox groupBox1;
    private Button buttonStartSearch;
    private DateTimePicker documentDateTimePicker;
    private ToolStripMenuItem mainFormMenuStripHelp;
    private ToolStripMenuItem mainFormSubMenuStripHelpFile;
    private ToolStripMenuItem mainFormSubMenuStripInfo;
    private TableLayoutPanel tableLayoutPanel4;
    private TableLayoutPanel tableLayoutPanel5;
    private Label label1;
    private UltraGrid ultraGrid;
    private Button buttonSearchConditionsSave;
    private Button buttonSearchConditionsOpen;
    private Button buttonSearchConditionsDelete;
    private TabControl DetailTabControl;
    private TabPage GDViewerPanel;
    private TabPage BrowserPanel;
    private TabPage RevisionPanel;
    private Panel panel1;
    private TableLayoutPanel tableLayoutPanel6;
    private TextBox RevisionVersionLabel;
    private Label label2;
    private Label label3;
    private TextBox RevisionCommentLabel;
    private GroupBox groupBox2;
    private UltraGrid RevisionDataGrid;
    private NormalDocumentViewControl GDViewControl;
    private WebDocumentViewControl WebDocumentViewControl;
    private Panel FilterPanel;
    private SplitContainer MainPanel;
    private SplitContainer ResultPanel;
    private Panel DocumentLoadStatusPanel;
    private Panel InnerStatusPanel;
    private Label label4;
    private PictureBox pictureBox1;

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(IntPtr hwnd, int msg, int wparam, int lparam);

    /// <summary>
    /// Konstruktor der Klasse TorderelMobileView
    /// </summary>
    public TorderelMobileView()
    {
      //// Initialisierung der Benutzeroberfläche
      this.InitializeComponent();

      //// Initialisierung nicht standardmäßiger Aktuionen
      this.InitializeMyGui();

      this._businessLayer = new BusinessLogic();

      this._documentRenderer = new DocumentRenderer();
      // RenderingFinishedInvoke only posts to the UI thread, so the rendering result may be raised
      // from any thread.
      this._documentRenderer.RaiseRenderingFinished += this.RenderingFinishedInvoke;

      // Sort() in LoadDocumentTreeForGridRows uses this comparer, so it has to be set before the
      // first tree is built.
      this.documentStructureTreeView.TreeViewNodeSorter = new DocumentTreeViewNodeSorter();

      this.GDViewControl.FullScreenDemanded += this.GDViewControl_FullScreenDemanded;
      // Keeps _lastZoomInfo in step with every zoom change the user makes in the embedded viewer.
      this.GDViewControl.CurrentZoomInfoChanged += (origin, args) => this._lastZoomInfo = this.GDViewControl.CurrentZoomInfo;
      this.WebDocumentViewControl.FullScreenDemanded += this.WebDocumentViewControl_FullScreenDemanded;
      this.SizeChanged += this.TorderelMobileFormResizing;

      // Created after InitializeComponent has run, because it needs DocumentLoadStatusPanel and
      // later looks through the form's controls for focus.
      this._loadDialog = new LoadDialog(this, this.DocumentLoadStatusPanel);
    }

    private void GDViewControl_FullScreenDemanded(object sender, EventArgs e)
    {
      var fullScreenView = new FullScreenView();

      // While the modal full-screen view is open, each of its zoom changes is copied into
      // _lastZoomInfo and applied to the embedded viewer, so both views agree when it closes.
      void Subscription(object origin, EventArgs args)
      {
        this._lastZoomInfo = fullScreenView.CurrentZoomInfo;
        this.GDViewControl.ChangeZoom(this._lastZoomInfo);
      }

      fullScreenView.CurrentZoomInfoChanged += Subscription;
      fullScreenView.ShowNormalDocumentModal(this, this.GDViewControl.DocumentPath, this._lastZoomInfo);
      // ShowNormalDocumentModal blocks until the full-screen view is closed. The handler is
      // detached and the view disposed only after that, so no zoom event can reach the form from a
      // disposed view.
      fullScreenView.CurrentZoomInfoChanged -= Subscription;
      fullScreenView.Dispose();
    }

    private void WebDocumentViewControl_FullScreenDemanded(object sender, EventArgs e)
    {
      // Opens the browser document in a modal full-screen view. Unlike the normal viewer, no zoom
      // state is exchanged.
      new FullScreenView().ShowWebDocumentModal(this, this.WebDocumentViewControl.DocumentPath);
    }

    /// <summary>
    ///     Update the UI
    /// </summary>
    /// <param name="message">the status message</param>
    /// <param name="progress">the progress state</param>
    private void UpdateInvoke(string message, int progress)
    {
      // Handler for BusinessLogic.RaiseUpdateBusinessProgress. BeginInvoke queues DoUpdate on the
      // UI thread and returns at once, so the reporting thread never waits for the UI to repaint.
      this.BeginInvoke(new UpdateProgressEventHandler(this.DoUpdate), new object[] { message, progress });
    }

    /// <summary>
    ///     Update the UI from the background worker
    /// </summary>
    /// <param name="message">the message</param>
    /// <param name="progress">the progress value</param>
    private void DoUpdate(string message, int progress)
    {
      // A ProgressBar throws when Value is set above its Maximum, which is 100 here because the
      // bar uses its defaults. Values above 100 are therefore capped. For example, a progress of
      // 130 shows its message with the bar at 100.
      if (progress <= 100)
      {
        this.mainFormProgressBar.Value = progress;
        this.label1.Text = message;
      }
      else
      {
        this.label1.Text = message;
        this.mainFormProgressBar.Value = 100;
      }
    }

    /// <summary>
    ///     Update of the DocumentViewer
    /// </summary>
    /// <param name="message">the status message</param>
    /// <param name="file">the Fileinformation</param>
    private void RenderingFinishedInvoke(string message, FileInfo file)
    {
      // Marshals the renderer's completion onto the UI thread, because DoFinished works with
      // controls.
      this.BeginInvoke(new RenderingFinishedEventHandler(this.DoFinished), new object[] { message, file });
    }

    /// <summary>
    ///     Method to update the unsafe-form
    /// </summary>
    /// <param name="message">the message</param>
    /// <param name="file">the asynchron renderer file</param>
    private void DoFinished(string message, FileInfo file)
    {
        // The previous document is released and the viewer tab selected before anything new is
        // shown. If the file is null or missing, the viewer stays empty, but the load dialog is
        // still closed below so the status panel never stays visible.
        this.GDViewControl.CloseDocument();
        this.ChangeDetailTab(this.GDViewerPanel);
      if (file != null && file.Exists)
      {
        this.GDViewControl.ShowFile(file.FullName, this._lastZoomInfo);
      }

      this.GDViewControl.UpdateUi();
      this._loadDialog.Close();
    }

    /// <summary>
    ///     Initialization of the standard form of the GUI
    /// </summary>
    private void InitializeMyGui()
    {
      // Ab hier Benutzereinstellungen anwenden
      this._path = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
      // Restores the window state that FormClosing saved.
      this.WindowState = Settings.Default.WindowState;
      // An unchecked picker means no date filter. This matches IsActive being false on the date
      // object.
      this.documentDateTimePicker.Checked = false;

      // /Benutzereinstellungen anwenden

      // Force Repaint of UI
      this.Update();

      // Register the GdPicture license
      GdPicture14.LicenseManager managerLicenceKey = new GdPicture14.LicenseManager();
      // The GdPicture license is registered during construction, before GDViewControl opens any
      // document.
      managerLicenceKey.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY");
    }

    /// <summary>
    /// Handler des Menüpunktes "Export Verzeichnis öffnen"
    /// </summary>
    /// <param name="sender">
    /// Die Quelle des Events
    /// </param>
    /// <param name="e">
    /// Die Argumente des Events
    /// </param>
    private void MainFormMenuStripOpenExportDirectoryClick(object sender, EventArgs e)
    {
      // The folder dialog opens at the last export path when one is stored, and otherwise at My
      // Computer.
      var fbd = new FolderBrowserDialog { Description = Resources.TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_SelectMessage };
      try
      {
        if (!string.IsNullOrEmpty(Settings.Default.LastExportPath))
        {
          fbd.SelectedPath = Settings.Default.LastExportPath;
        }
        else
        {
          fbd.RootFolder = Environment.SpecialFolder.MyComputer;
        }

        fbd.ShowNewFolderButton = false;

        if (fbd.ShowDialog(this) == DialogResult.OK)
        {
          // RunWorkerAsync throws when the worker is busy, so a folder picked while a load is
          // running is ignored. LastExportPath is set only inside this check, so an ignored folder
          // is never stored.
          if (!this.backgroundWorkerReadData.IsBusy)
          {
            // Starte Verarbeitung
            Settings.Default.LastExportPath = fbd.SelectedPath;
            // CancelAsync, which DoWork calls on failure, throws InvalidOperationException unless
            // cancellation support is enabled. It is therefore switched on before the worker
            // starts.
            this.backgroundWorkerReadData.WorkerSupportsCancellation = true;
            this.backgroundWorkerReadData.RunWorkerAsync();
          }
        }
      }
      catch (Exception exp)
      {
        MessageBox.Show(exp.Message, Resources.TorderelMobileView_MainFormMenuStripOpenExportDirectoryClick_ImportError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Handler des Menüpunktes "Beenden"
    /// </summary>
    /// <param name="sender">
    /// Unused
    /// </param>
    /// <param name="e">
    /// Argumente
    /// </param>
    private void MainFormMenuStripCloseButtonClick(object sender, EventArgs e)
    {
      // Dokument freigeben
      this.GDViewControl.CloseDocument();

      // Gridsettings Speichern:
      this.SaveGridSettings();

      // User Settings speichern
      Settings.Default.Save();
      // Close raises FormClosing, which releases the document and saves the settings again. Those
      // repeated steps are harmless.
      this.Close();
    }

    /// <summary>
    /// EventHandler zum Anzeigen der Datei (ggfs internals) nach Auswahl im Treeview
    /// </summary>
    /// <param name="sender">
    /// Treeview
    /// </param>
    /// <param name="e">
    /// enthält die selektierte Node im Treeview
    /// </param>
    private void DocumentStructureTreeViewAfterSelect(object sender, TreeViewEventArgs e)
    {
      // Every tree node is expected to carry an IDocumentTreeEntry in Tag. The cast throws for any
      // other tag.
      var entryToDisplay = (IDocumentTreeEntry)e.Node.Tag;

      // Compares by full path rather than by reference. A rebuilt tree creates new entry objects,
      // and reselecting the same file would otherwise load it a second time.
      if (this._lastSelectedDocumentTreeEntry != null &&
        this._lastSelectedDocumentTreeEntry.FileSystemInfo.FullName.Equals(entryToDisplay.FileSystemInfo.FullName))
      {
        return;
      }
      this._lastSelectedDocumentTreeEntry = entryToDisplay;

      // Pattern matching on the tag type. File entries are displayed, revision entries show their
      // index data, and any other entry type only updates _lastSelectedDocumentTreeEntry.
      switch (e.Node.Tag)
      {
        case FileDocumentTreeEntry tag:
          this.ShowFile(tag.FileInfo);
          break;
        case RevisionDocumentTreeEntry tag:
          // This branch does not go through LoadDialog.Show, so the focused control is recorded
          // here. ChangeDetailTab can then give focus back when it closes the dialog.
          this._loadDialog.LastFocusedControl = LoadDialog.FindFocusedControl(this);
          this.ChangeDetailTab(this.RevisionPanel);
          this.FillRevisionDetails(this._businessLayer.GetRevisionDetails(tag.DirectoryInfo.FullName));
          break;
      }
    }

    /// <summary>
    /// Depth-first, pre-order search that returns the first node tagged as a file, or null when the
    /// collection holds none. For example, in folder A containing file a1, followed by file b, it
    /// returns a1.
    /// </summary>
    private TreeNode GetFirstFileTreeNode(TreeNodeCollection treeNodes)
    {
      foreach (TreeNode treeNode in treeNodes)
      {
        if (treeNode.Tag is FileDocumentTreeEntry)
        {
          return treeNode;
        }

        TreeNode fileTreeNode = this.GetFirstFileTreeNode(treeNode.Nodes);
        if (fileTreeNode != null)
        {
          return fileTreeNode;
        }
      }

      return null;
    }

    private void ShowFile(FileInfo fileInfo)
    {
      // Show must come before the load so the focused control is captured and the panel is
      // visible. Either LoadInternal or DoFinished closes it again.
      this._loadDialog.Show();
      this.LoadInternal(fileInfo.FullName);
    }

    /// <summary>
    ///     The right Click Logic for Open with an extern application
    /// </summary>
    /// <param name="sender">the DocumentStructureTreeView</param>
    /// <param name="e">the args of the DocumentStructureTreeView</param>
    private void DocumentStructureTreeViewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      try
      {
        // GetNodeCount(true) counts all descendants, so only right-clicks on leaf nodes open a
        // file externally.
        if (e.Button == MouseButtons.Right && e.Node.GetNodeCount(true) == 0)
        {
          if (e.Node.Tag is FileDocumentTreeEntry tag)
          {
            // Path.Combine returns its second argument unchanged when that argument is rooted, so
            // an absolute FileInfo.FullName is used as it is.
            string filePath = Path.Combine(Settings.Default.LastExportPath, tag.FileInfo.FullName);
            this.LoadExternal(filePath);
          }
        }
      }
      catch (Exception exp)
      {
        MessageBox.Show(exp.Message, Resources.TorderelMobileView_DocumentStructureTreeViewNodeMouseClick_SelectionError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Handler für das DoWork des Backgroundworkers der den Einlesekram übernimmt.
    /// </summary>
    /// <param name="sender">
    /// Quelle (der Backgroundworker)
    /// </param>
    /// <param name="e">
    /// Argumente (unused)
    /// </param>
    private void BackgroundWorkerReadDataDoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        // Progress reported during GetIndexData goes to UpdateInvoke, which forwards it to the UI
        // thread.
        this._businessLayer.RaiseUpdateBusinessProgress -= this.UpdateInvoke;
        this._businessLayer.RaiseUpdateBusinessProgress += this.UpdateInvoke;

        // Alte Einstellung speichern
        this.Invoke((MethodInvoker)(() => this.SaveGridSettings()));

        // Datagridview updaten ...
        this.Invoke((MethodInvoker)(() => this.ultraGrid.BeginUpdate()));
        try
        {
          // The result is only stored here. RunWorkerCompleted binds it to the grid once the worker
          // is done.
          this._dataGridViewData = this._businessLayer.GetIndexData(Settings.Default.LastExportPath);
        }
        finally
        {
          this.Invoke((MethodInvoker)(() => this.ultraGrid.EndUpdate()));
        }
      }
      catch (FileNotFoundException ex)
      {
        MessageBox.Show(ex.Message);
        this.backgroundWorkerReadData.CancelAsync();
        // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true, so a failed load leaves
        // the grid and the filters untouched.
        e.Cancel = true;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Convert.ToString(ex.InnerException));
        this.backgroundWorkerReadData.CancelAsync();
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Handler für das RunWorkerCompleted des Backgroundworkers der den Einlesekram übernimmt.
    /// </summary>
    /// <param name="sender">
    /// Quelle (der Backgroundworker)
    /// </param>
    /// <param name="e">
    /// Argumente (unused)
    /// </param>
    private void BackgroundWorkerReadDataRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      var senderWorker = sender as BackgroundWorker;

      // Filling runs only for a load that completed without cancellation.
      if (senderWorker != null && !senderWorker.IsBusy && !e.Cancelled)
      {
        // The grid is bound and its layout loaded first. The filter combos and bindings follow,
        // and they all read lists from the business layer that GetIndexData has just filled.
        this.FillDataGridView();
        this.FillMandantCombos();
        this.FillAkteCombos();
        this.FillAuftragCombos();
        this.FillBereichCombos();
        this.FillOrdnerCombos();
        this.FillRegisterCombos();
        this.BindBemerkungField();
        this.BindVollTextField();
        this.BindDocumentDate();

        // Rows whose BEMERKUNG holds the exact marker text get a row error. FormatGrid's
        // SupportDataErrorInfo.RowsOnly makes the grid show that error.
        foreach (UltraGridRow row in this.ultraGrid.Rows)
        {
          if (row.Cells != null)
          {
            if (row.Cells["BEMERKUNG"].Value.ToString() == "Error Indexdata")
            {
              row.DataErrorInfo.RowError = "Indexdaten fehlerhaft oder nicht vorhanden!";
            }
          }
        }

        // Erste Zeile auswählen
        if (this.ultraGrid.Rows.Count > 0)
        {
          // Makes the first visible row both active and the only selected row, so the form starts
          // with a defined selection.
          this.ultraGrid.ActiveRow = this.ultraGrid.ActiveRowScrollRegion.FirstRow;
          this.ultraGrid.Selected.Rows.Clear();
          this.ultraGrid.Selected.Rows.Add(this.ultraGrid.ActiveRow);
        }

        // liegt schon ein Suchbedingungsfile vor
        if (File.Exists(this.GetConditionsFile()))
        {
          this.buttonSearchConditionsDelete.Enabled = true;
          this.buttonSearchConditionsOpen.Enabled = true;
        }

        this.buttonSearchConditionsSave.Enabled = true;
      }
    }

    /// <summary>
    /// Handler im FormClosing Event
    /// </summary>
    /// <param name="sender">
    /// Das Formular das das Event auslöst
    /// </param>
    /// <param name="e">
    /// Die Argumente des Events
    /// </param>
    private void TorderelMobileViewFormClosing(object sender, FormClosingEventArgs e)
    {
      // Dokument freigeben
      this.GDViewControl.CloseDocument();

      // Benutzerklasse speichern
      Settings.Default.WindowState = this.WindowState;
      // Stores the window state that InitializeMyGui restores on the next start.
      Settings.Default.Save();

      // so Rettung eventuell abbrechen falls es indirekt notwendig wurde
      this._documentRenderer?.Dispose();
    }

    private void TorderelMobileFormResizing(object sender, EventArgs e)
    {
      //Sofern die Framegröße geändert (maximiert) wurde muss das Dokument neugeladen werden.
      if (this.WindowState == FormWindowState.Maximized)
      {
        // SizeChanged fires while the resize is still in progress. Posting through the UI
        // SynchronizationContext runs RefreshView after the current message, when the viewer has
        // its maximized size.
        SynchronizationContext.Current.Post(state => this.GDViewControl.RefreshView(), null);
      }
    }

    /// <summary>
    /// Der Menüpunkt für Hilfe auf der obersten MenuStrip. Diese öffnet die Hilfedatei welche im Arbeitsverzeichnis unter 
    /// "Hilfe\Arbeiten mit DMS_DMSExport.pdf" liegt
    /// </summary>
    /// <param name="sender">
    /// Der Auslöser des Events
    /// </param>
    /// <param name="e">
    /// Die Argumente des Events
    /// </param>
    private void mainFormSubMenuStripHelpFile_Click(object sender, EventArgs e)
    {
      // hie wird die Hilfe aus dem Pfad der .exe geholt und ausgeführt
      if (File.Exists(Environment.CurrentDirectory + "\\Hilfe\\Arbeiten mit DMS_DMSExport.pdf"))
      {
        // Environment.CurrentDirectory is the process's working directory, so the help file is
        // looked for under that directory's Hilfe folder.
        var helpFile = new System.Diagnostics.Process {StartInfo = {FileName = Environment.CurrentDirectory + "\\Hilfe\\Arbeiten mit DMS_DMSExport.pdf", UseShellExecute = true}};
        helpFile.Start();
      }
      else
      {
        MessageBox.Show("Die Hilfe ist leider nicht verfügbar");
      }
    }

    /// <summary>
    /// Der Menüpunkt mit der Info zu der Software TORDEREL DMS Export. Diese öffnet ein Kleines Fenster.
    /// </summary>
    /// <param name="sender">
    /// Der Auslöser des Events
    /// </param>
    /// <param name="e">
    /// Die Argumente des Events
    /// </param>
    private void mainFormSubMenuStripInfo_Click(object sender, EventArgs e)
    {
      var infoBox = new InfoDialog();
      infoBox.ShowDialog(this);
    }

    private void SaveGridSettings()
    {
      // Nothing is saved until the grid has columns. Only the two known layouts are written, and
      // the first column's key chooses the file. A grid whose first column is neither key saves
      // nothing.
      if (this.ultraGrid.DisplayLayout.Bands[0].Columns.Count > 0)
      {
        Settings.Default.Save();
        if (!string.IsNullOrEmpty(this._path))
        {
          if (this.ultraGrid.DisplayLayout != null && this.ultraGrid.DisplayLayout.Bands.Count > 0)
          {
            if (this.ultraGrid.DisplayLayout.Bands[0].Columns[0].Key == "ALTDOKUMENT_CHECK")
            {
              // The file sits in the folder of the per-user config file, the same place
              // LoadSettings and ResetSettingsItem_Click look.
              this.ultraGrid.DisplayLayout.SaveAsXml(Directory.GetParent(this._path).FullName + "\\gridsettings_Archiv.config");
            }
            else if (this.ultraGrid.DisplayLayout.Bands[0].Columns[0].Key == "BELEG_ART")
            {
              this.ultraGrid.DisplayLayout.SaveAsXml(Directory.GetParent(this._path).FullName + "\\gridsettings_Beleg.config");
            }
          }
        }
      }
    }

    private void ultraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      // Every change in the row selection rebuilds the whole document tree from the currently
      // selected rows.
      this.LoadDocumentTreeForGridRows(this.ultraGrid.Selected.Rows);
    }

    private void LoadDocumentTreeForGridRows(SelectedRowsCollection selectedRows)
    {
      this.documentStructureTreeView.Nodes.Clear();

      foreach (UltraGridRow selectedRow in selectedRows)
      {
        // Only a null row or a null Cells collection is guarded here. Rows without a path add
        // nothing to the tree.
        string documentPath = selectedRow?.Cells?["DOCUMENTPATH"].Value.ToString();
        if (!string.IsNullOrWhiteSpace(documentPath))
        {
          this.documentStructureTreeView.Nodes.Add(this._businessLayer.SelectedDocumentStructure(documentPath));
        }
      }

      // Sort uses DocumentTreeViewNodeSorter, and ExpandAll makes every file visible at once.
      this.documentStructureTreeView.Sort();
      this.documentStructureTreeView.ExpandAll();

      // The node for the previously shown entry is preferred, so moving between rows keeps the
      // same file when it is still present. Otherwise the first file node is used. Setting
      // SelectedNode raises AfterSelect, which loads the file unless its path is unchanged.
      TreeNode selectedNode = this.GetTreeNodeByDocumentTreeEntry(this._lastSelectedDocumentTreeEntry, this.documentStructureTreeView.Nodes) ??
                              this.GetFirstFileTreeNode(this.documentStructureTreeView.Nodes);

      this.documentStructureTreeView.SelectedNode = selectedNode;

      UltraGridRow bindingSelectedRow = selectedRows.OfType<UltraGridRow>().FirstOrDefault();
      if (bindingSelectedRow != null)
      {
        // Focus goes back to the grid after the tree has been rebuilt and selected, so keyboard
        // navigation through the rows keeps working.
        bindingSelectedRow.Band.Layout.Grid.Focus();
      }
    }

    /// <summary>
    /// Checks all nodes at one level by full path before descending into each node's children in
    /// turn. Returns null when entryToFind is null or no node matches.
    /// </summary>
    private TreeNode GetTreeNodeByDocumentTreeEntry(IDocumentTreeEntry entryToFind, TreeNodeCollection treeNodes)
    {
      if (entryToFind == null) { return null; }

      TreeNode foundNode = treeNodes
        .OfType<TreeNode>()
        .FirstOrDefault(n => (n.Tag as IDocumentTreeEntry)?.FileSystemInfo.FullName == entryToFind.FileSystemInfo.FullName);

      return foundNode ?? treeNodes
        .OfType<TreeNode>()
        .Select(n => this.GetTreeNodeByDocumentTreeEntry(entryToFind, n.Nodes))
        .FirstOrDefault(foundChildNode => foundChildNode != null);
    }

    private void ultraGrid_BeforeColumnChooserDisplayed(object sender, BeforeColumnChooserDisplayedEventArgs e)
    {
      // Adjust the dialog's size.
      e.Dialog.Size = new Size(200, 500);

      // Dispose the dialog when it is closed.
      e.Dialog.DisposeOnClose = DefaultableBoolean.True;

      // Customize the embedded column chooser control.
      e.Dialog.ColumnChooserControl.MultipleBandSupport = (MultipleBandSupport)2;
      // Size, disposal on close and centring are set on each column chooser dialog before it
      // appears. The chooser's look is decoupled from the source grid, and it gets a plain window
      // background.
      e.Dialog.ColumnChooserControl.Style = (ColumnChooserStyle)1;
      e.Dialog.ColumnChooserControl.SyncLookWithSourceGrid = false;
      e.Dialog.ColumnChooserControl.DisplayLayout.Appearance.BackColor = SystemColors.Window;

      // Center the dialog on the source control.
      e.Dialog.StartPosition = FormStartPosition.CenterParent;
    }

    private void ultraGrid_MouseDown(object sender, MouseEventArgs e)
    {
      // Right-click event 
      if (e.Button == MouseButtons.Right)
      {
        // LastElementEntered is the UI element under the mouse. GetContext walks up to the
        // enclosing header, row or cell, and yields null when there is none.
        UIElement element = this.ultraGrid.DisplayLayout.UIElement.LastElementEntered;
        var cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
        var row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;

        // Right-click on columnheader, Row or Cell event
        if (element.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) is Infragistics.Win.UltraWinGrid.ColumnHeader || (row != null || cell != null))
        {
          // Context Menu, 1. Einstellungen, 2. Einstellungen zurücksetzen, 3. nach 2 noch eine Linie wenn weitere kommen, dann Gruppenexpanden und zuklappen (wie vorher)
          var contextMenu = new ContextMenuStrip();

          UltraGridRow activeRow = this.ultraGrid.ActiveRow;
          // The group items depend on the active row, not on the row that was right-clicked.
          // Expand and collapse, followed by a separator, appear only when the active row is a
          // group-by row.
          if (activeRow != null && activeRow.IsGroupByRow)
          {
            // 1. und 2. Gruppenexpanden und zuklappen
            var groupExpand = new ToolStripMenuItem("Alle Gruppen aufklappen", null, this.ExpandGroupsItem_Click );
            contextMenu.Items.Add(groupExpand);
            var groupCollapse = new ToolStripMenuItem("Alle Gruppen zuklappen", null, this.CollapseGroupsItem_Click);
            contextMenu.Items.Add(groupCollapse);

            // und 3. Trenner
            contextMenu.Items.Add("-");
          }

          // Einstellungen
          var settings = new ToolStripMenuItem("Einstellungen", null, this.SettingsItem_Click);
          contextMenu.Items.Add(settings);

          // Einstellungen zurücksetzen
          var resetSettings = new ToolStripMenuItem("Einstellungen zurücksetzen", null, this.ResetSettingsItem_Click);
          contextMenu.Items.Add(resetSettings);

          // e.Location is relative to the grid, so the menu opens where the click happened.
          contextMenu.Show(this.ultraGrid, e.Location);
        }
      }
    }

    private void SettingsItem_Click(object sender, EventArgs e)
    {
      // Columns that FormatGrid excluded from the chooser cannot be shown again from here.
      this.ultraGrid.ShowColumnChooser("Spalten ein/ausblenden", true);
    }

    private void ResetSettingsItem_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(this, "Möchten Sie die Einstellungen zurücksetzen?", "Einstellungen zurücksetzen", 
        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        MessageBox.Show(this, "Die Einstellungen werden nun zurückgesetzt und das Programm wird neu gestartet!", "Einstellungen zurücksetzen",
          MessageBoxButtons.OK, MessageBoxIcon.Information);

        // The same per-user config folder that SaveGridSettings and LoadSettings use.
        string configPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

        if (this.ultraGrid.DisplayLayout != null && this.ultraGrid.DisplayLayout.Bands.Count > 0)
        {
          // Only the layout file for the kind of data currently shown is deleted. The other kind's
          // saved layout stays.
          if (this.ultraGrid.DisplayLayout.Bands[0].Columns[0].Key == "ALTDOKUMENT_CHECK")
          {
            if (File.Exists(Directory.GetParent(configPath).FullName + "\\gridsettings_Archiv.config"))
            {
              File.Delete(Directory.GetParent(configPath).FullName + "\\gridsettings_Archiv.config");
            }
          }
          else
          {
            if (this.ultraGrid.DisplayLayout.Bands[0].Columns[0].Key == "BELEG_ART")
            {
              if (File.Exists(Directory.GetParent(configPath).FullName + "\\gridsettings_Beleg.config"))
              {
                File.Delete(Directory.GetParent(configPath).FullName + "\\gridsettings_Beleg.config");
              }
            }
          }
        }

        Settings.Default.Save();
        this.GDViewControl.CloseDocument();

        // Restart closes the form, so FormClosing runs first, and then starts the program again.
        // The next load falls back to the default layout files.
        Application.Restart();
      }
    }

    private void ExpandGroupsItem_Click(object sender, EventArgs e)
    {
      this.ultraGrid.Rows.ExpandAll(true);
    }

    private void CollapseGroupsItem_Click(object sender, EventArgs e)
    {
      this.ultraGrid.Rows.CollapseAll(true);
    }

    private void buttonSearchConditionsDelete_Click(object sender, EventArgs e)
    {
      // The three condition buttons all open dlgSearchConditions modally and differ only in the
      // string they pass.
      var conditionSearch = new dlgSearchConditions("DMSExport.SearchConditionsDelete");
      conditionSearch.ShowDialog(this);
    }

    private void buttonSearchConditionsOpen_Click(object sender, EventArgs e)
    {
      var conditionSearch = new dlgSearchConditions("DMSExport.SearchConditionsOpen");
      conditionSearch.ShowDialog(this);
    }

    private void buttonSearchConditionsSave_Click(object sender, EventArgs e)
    {
      var conditionSearch = new dlgSearchConditions("DMSExport.SearchConditionsSave");
      conditionSearch.ShowDialog(this);
    }

    /// <summary>
    /// Liest die Suchbedingungen
    /// </summary>
    public SearchConditions GetConditions()
    {
      // Every sub-object is always created, so an empty combo produces an empty Mandant, Auftrag
      // or other object rather than null. SetConditions can then read their fields without null
      // checks.
      var conditions = new SearchConditions();
      conditions.Mandant = new Mandant();

      if (this.mandantBezeichnungComboBox.SelectedItem is IMandantObject mandant)
      {
        // MandantNummer is stored as a string, and SetConditions compares it against ToString() in
        // the same way.
        conditions.Mandant.MandantNr = mandant.MandantNummer.ToString();
        conditions.Mandant.MandantName = mandant.MandantBezeichnung;
      }

      conditions.Auftrag = new Auftrag();

      if (this.auftragBezeichnungComboBox.SelectedItem is IAuftragObject auftrag)
      {
        conditions.Auftrag.AuftragsNr = auftrag.AuftragNummer;
        conditions.Auftrag.AuftragsName = auftrag.AuftragBezeichnung;
      }

      conditions.Akte = new Akte();

      if (this.aktenBezeichnungComboBox.SelectedItem is IAkteObject akte)
      {
        conditions.Akte.AkteNr = akte.AkteNummer;
        conditions.Akte.AkteName = akte.AkteKurzRubrum;
      }

      conditions.Betreff = this.bemerkungTextBox.Text;

      if (this.documentDateTimePicker.Checked)
      {
        // The date is included only when the picker's checkbox is ticked. It is written with
        // ToShortDateString in the current culture.
        conditions.DokumentDatum = this.documentDateTimePicker.Value.ToShortDateString();
      }

      conditions.Volltext = this.volltextTextBox.Text;

      conditions.Arp = new Arp();
      conditions.Arp.ArpBereich = new ArpBereich();

      if (this.bereichComboBox.SelectedItem is IBereichObject bereich)
      {
        conditions.Arp.ArpBereich.BereichId = bereich.BereichId;
        conditions.Arp.ArpBereich.BereichName = bereich.BereichBezeichnung;
      }

      conditions.Arp.ArpOrdner = new ArpOrdner();

      if (this.ordnerComboBox.SelectedItem is IOrdnerObject ordner)
      {
        conditions.Arp.ArpOrdner.OrdnerId = ordner.OrdnerId;
        conditions.Arp.ArpOrdner.OrdnerName = ordner.OrdnerBezeichnung;
      }

      conditions.Arp.ArpRegister = new ArpRegister();

      if (this.registerComboBox.SelectedItem is IRegisterObject register)
      {
        conditions.Arp.ArpRegister.RegisterId = register.RegisterId;
        conditions.Arp.ArpRegister.RegisterName = register.RegisterBezeichnung;
      }

      return conditions;
    }

    /// <summary>
    /// Setzt die Suchbedingungen
    /// </summary>
    public void SetConditions(SearchConditions conditions)
    {
      // Each combo is matched by number or ID against its bound list. The loop does not stop at
      // the first match, so the last matching item wins, and when nothing matches the current
      // selection stays as it is.
      var mandants = this.mandantBezeichnungComboBox.DataSource as List<IMandantObject>;
      if (mandants != null)
      {
        foreach (var mandant in mandants)
        {
          if (conditions.Mandant.MandantNr == mandant.MandantNummer.ToString())
          {
            this.mandantBezeichnungComboBox.SelectedItem = mandant;
          }
        }
      }

      var auftraege = this.auftragBezeichnungComboBox.DataSource as List<IAuftragObject>;
      if (auftraege != null)
      {
        foreach (var auftrag in auftraege)
        {
          if (conditions.Auftrag.AuftragsNr == auftrag.AuftragNummer)
          {
            this.auftragBezeichnungComboBox.SelectedItem = auftrag;
          }
        }
      }

      var akten = this.aktenBezeichnungComboBox.DataSource as List<IAkteObject>;
      if (akten != null)
      {
        foreach (var akte in akten)
        {
          if (conditions.Akte.AkteNr == akte.AkteNummer)
          {
            this.aktenBezeichnungComboBox.SelectedItem = akte;
          }
        }
      }

      // The condition's sub-objects must be non-null. GetConditions always creates them, so
      // conditions it produced can be read back without checks.
      this.bemerkungTextBox.Text = conditions.Betreff;
      
      if (!string.IsNullOrEmpty(conditions.DokumentDatum))
      {
        // DateTime.Parse uses the current culture, the same one ToShortDateString used when the
        // conditions were saved. A saved "03.04.2024" reads back correctly only while the culture
        // is unchanged.
        this.documentDateTimePicker.Value = DateTime.Parse(conditions.DokumentDatum);
      }

      this.volltextTextBox.Text = conditions.Volltext;

      var bereichs = this.bereichComboBox.DataSource as List<IBereichObject>;
      if (bereichs != null)
      {
        foreach (var bereich in bereichs)
        {
          if (conditions.Arp.ArpBereich.BereichId == bereich.BereichId)
          {
            this.bereichComboBox.SelectedItem = bereich;
          }
        }
      }

      var ordners = this.ordnerComboBox.DataSource as List<IOrdnerObject>;
      if (ordners != null)
      {
        foreach (var ordner in ordners)
        {
          if (conditions.Arp.ArpOrdner.OrdnerId == ordner.OrdnerId)
          {
            this.ordnerComboBox.SelectedItem = ordner;
          }
        }
      }

      var registers = this.registerComboBox.DataSource as List<IRegisterObject>;
      if (registers != null)
      {
        foreach (var register in registers)
        {
          if (conditions.Arp.ArpRegister.RegisterId == register.RegisterId)
          {
            this.registerComboBox.SelectedItem = register;
          }
        }
      }

    }

    /// <summary>
    /// Suchfelder zurücksetzen
    /// </summary>
    public void ResetConditions()
    {
      // ValueMember is UniqueId, so each combo selects the item whose UniqueId is 0, if its list
      // has one.
      this.mandantBezeichnungComboBox.SelectedValue = 0;
      this.auftragBezeichnungComboBox.SelectedValue = 0;
      this.aktenBezeichnungComboBox.SelectedValue = 0;

      this.bemerkungTextBox.Text = string.Empty;
      this.documentDateTimePicker.Value = DateTime.Now;
      this.documentDateTimePicker.Checked = false;
      this.volltextTextBox.Text = string.Empty;

      this.bereichComboBox.SelectedValue = 0;
      this.ordnerComboBox.SelectedValue = 0;
      this.registerComboBox.SelectedValue = 0;
    }

    /// <summary>
    /// Refreshen von Open und Delete
    /// </summary>
    public void RefreshConditionsButtons()
    {
      // Open and Delete are enabled exactly when the conditions file exists, which keeps them in
      // step after the dialog saves or deletes it.
      if (File.Exists(this.GetConditionsFile()))
      {
        this.buttonSearchConditionsDelete.Enabled = true;
        this.buttonSearchConditionsOpen.Enabled = true;
      }
      else
      {
        this.buttonSearchConditionsDelete.Enabled = false;
        this.buttonSearchConditionsOpen.Enabled = false;
      }
    }

    public string GetConditionsFile()
    {
      try
      {
        // GetAccessControl throws UnauthorizedAccessException when the working directory's ACL
        // cannot be read. The fallback opens the per-user config again to build the path. Both
        // branches place searchconditions.xml in the config file's folder.
        Directory.GetAccessControl(Directory.GetCurrentDirectory());
        return Directory.GetParent(this._path).FullName + "\\searchconditions.xml";
      }
      // Mono has no ACLs (PlatformNotSupportedException): saving and loading the search conditions take the fallback.
      catch (Exception exception) when (exception is UnauthorizedAccessException || exception is PlatformNotSupportedException)
      {
        return Directory.GetParent(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath).FullName + "\\searchconditions.xml";
      }
    }

    private void ChangeDetailTab(TabPage newTabPage)
    {
      // When the tab is already selected the method returns without closing the load dialog.
      // LoadInternal and DoFinished therefore call Close themselves afterwards.
      if (newTabPage == this.DetailTabControl.SelectedTab) return;
      this.DetailTabControl.SelectedTab = newTabPage;
      this._loadDialog.Close();
    }

    /// <summary>
    /// Befüllt die Combobox der Mandanten
    /// </summary>
    private void FillMandantCombos()
    {
      if (this._mandantListe == null)
      {
        this._mandantListe = new List<IMandantObject>();
      }
      else
      {
        this._mandantListe.Clear();
      }

      // The list is replaced with a fresh one from the business layer. DisplayMember and
      // ValueMember are set after DataSource, and the same pattern is repeated for Akte, Auftrag,
      // Bereich, Ordner and Register.
      this._mandantListe = this._businessLayer.GetMandantData();
      this.mandantBezeichnungComboBox.DataSource = this._mandantListe;
      this.mandantBezeichnungComboBox.DisplayMember = "DisplayValue";
      this.mandantBezeichnungComboBox.ValueMember = "UniqueId";
      this.mandantBezeichnungComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Befüllt die Combobox der Akten
    /// </summary>
    private void FillAkteCombos()
    {
      if (this._akteListe == null)
      {
        this._akteListe = new List<IAkteObject>();
      }
      else
      {
        this._akteListe.Clear();
      }

      this._akteListe = this._businessLayer.GetAkteData();
      this.aktenBezeichnungComboBox.DataSource = this._akteListe;
      this.aktenBezeichnungComboBox.DisplayMember = "DisplayValue";
      this.aktenBezeichnungComboBox.ValueMember = "UniqueId";
      this.aktenBezeichnungComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Befüllt die Combobox der Aufträge
    /// </summary>
    private void FillAuftragCombos()
    {
      if (this._auftragListe == null)
      {
        this._auftragListe = new List<IAuftragObject>();
      }
      else
      {
        this._auftragListe.Clear();
      }

      this._auftragListe = this._businessLayer.GetAuftragData();
      this.auftragBezeichnungComboBox.DataSource = this._auftragListe;
      this.auftragBezeichnungComboBox.DisplayMember = "DisplayValue";
      this.auftragBezeichnungComboBox.ValueMember = "UniqueId";
      this.auftragBezeichnungComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Befüllt die Combobox der Bereiche
    /// </summary>
    private void FillBereichCombos()
    {
      if (this._bereichListe == null)
      {
        this._bereichListe = new List<IBereichObject>();
      }
      else
      {
        this._bereichListe.Clear();
      }

      this._bereichListe = this._businessLayer.GetBereichData();
      this.bereichComboBox.DataSource = this._bereichListe;
      this.bereichComboBox.DisplayMember = "DisplayValue";
      this.bereichComboBox.ValueMember = "UniqueId";
      this.bereichComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Befüllt die Combobox der Ordner
    /// </summary>
    private void FillOrdnerCombos()
    {
      if (this._ordnerListe == null)
      {
        this._ordnerListe = new List<IOrdnerObject>();
      }
      else
      {
        this._ordnerListe.Clear();
      }

      this._ordnerListe = this._businessLayer.GetOrdnerData();
      this.ordnerComboBox.DataSource = this._ordnerListe;
      this.ordnerComboBox.DisplayMember = "DisplayValue";
      this.ordnerComboBox.ValueMember = "UniqueId";
      this.ordnerComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Befüllt die Combobox der Register
    /// </summary>
    private void FillRegisterCombos()
    {
      if (this._registerListe == null)
      {
        this._registerListe = new List<IRegisterObject>();
      }
      else
      {
        this._registerListe.Clear();
      }

      this._registerListe = this._businessLayer.GetRegisterData();
      this.registerComboBox.DataSource = this._registerListe;
      this.registerComboBox.DisplayMember = "DisplayValue";
      this.registerComboBox.ValueMember = "UniqueId";
      this.registerComboBox.SelectedItem = 0;
    }

    /// <summary>
    /// Bindet das Textfeld "Bemerkung"
    /// </summary>
    private void BindBemerkungField()
    {
      // Adding a second binding for the same property throws ArgumentException. Clearing first
      // lets this run on every reload.
      this.bemerkungTextBox.DataBindings.Clear();
      // Binding Text to the business object's Text carries edits into that object.
      // BemerkungTextBoxTextChanged writes the same value as a fallback.
      this._selectedTextBox = this._businessLayer.GetText();
      this.bemerkungTextBox.DataBindings.Add("Text", this._selectedTextBox, "Text");
    }

    /// <summary>
    /// Bindet das Textfeld "Volltext"
    /// </summary>
    private void BindVollTextField()
    {
      this.volltextTextBox.DataBindings.Clear();
      this._selectedVolltext = this._businessLayer.GetVolltext();
      this.volltextTextBox.DataBindings.Add("Text", this._selectedVolltext, "Volltext");
    }

    /// <summary>
    /// Bindet das Dokumentdatum
    /// </summary>
    private void BindDocumentDate()
    {
      this.documentDateTimePicker.DataBindings.Clear();
      this._selectedDate = this._businessLayer.GetDate();
      // Adding the Value binding pushes DokumentDatum into the picker and raises ValueChanged.
      // With the handler still attached, it would copy the picker's current checkbox into IsActive
      // before the Checked binding exists. It is therefore detached until both bindings are in
      // place.
      this.documentDateTimePicker.ValueChanged -= this.DocumentDateTimePickerValueChanged;
      this.documentDateTimePicker.DataBindings.Add("Value", this._selectedDate, "DokumentDatum");
      this.documentDateTimePicker.DataBindings.Add("Checked", this._selectedDate, "IsActive");
      this.documentDateTimePicker.ValueChanged += this.DocumentDateTimePickerValueChanged;
    }

    /// <summary>
    /// Befüllt das Grid mit den eingelesenen Daten
    /// </summary>
    private void FillDataGridView()
    {
      // After a load the grid shows the unfiltered set. A search switches it to ResultSetFiltered.
      this.ultraGrid.DataSource = this._dataGridViewData.ResultSetUnfiltered;
      // The saved layout is loaded first, and the overrides below are applied after it. Those
      // properties always take the values set here, whatever the XML held.
      this.LoadSettings(this._dataGridViewData.ResultSetUnfiltered);
      // Extended selection allows several rows to be selected at once. LoadDocumentTreeForGridRows
      // then adds one tree per selected row.
      this.ultraGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
      this.ultraGrid.DisplayLayout.Override.GroupByRowDescriptionMask = "[caption]: [value] ([count] [count, Einträge, Eintrag, Einträge])";
      this.ultraGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
      this.ultraGrid.DisplayLayout.Override.SelectedRowAppearance.BackColor = Color.FromArgb(180, 220, 105);
      this.ultraGrid.DisplayLayout.Override.SelectedRowAppearance.BackColor2 = Color.FromArgb(180, 220, 105);
      this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance.BackColor = Color.White;
      this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance.BackColor2 = Color.White;
      // The tree belonged to the previous data, so it is cleared until a row is selected again.
      this.documentStructureTreeView.Nodes.Clear();
    }

    /// <summary>
    /// Zeigt die Details einer Revision an
    /// </summary>
    /// <param name="revisionDetails">die Details der Revision</param>
    private void FillRevisionDetails(IRevisionObject revisionDetails)
    {
      // A null or whitespace-only comment shows "-". Any other comment is shown trimmed. For
      // example, "  draft " shows as "draft".
      this.RevisionCommentLabel.Text = (revisionDetails.RevisionComment ?? string.Empty).Trim().Length == 0 ? "-" : revisionDetails.RevisionComment?.Trim();
      this.RevisionVersionLabel.Text = revisionDetails.RevisionNr?.ToString() ?? "-";

      var indexTable = new DataTable();
      indexTable.Columns.Add("Feld-Name", typeof(string));
      indexTable.Columns.Add("Feld-Wert", typeof(string));

      // Each index entry becomes one row with two string columns.
      foreach (KeyValuePair<string, string> indexEntry in revisionDetails.IndexData)
      {
        DataRow indexRow = indexTable.NewRow();
        indexRow["Feld-Name"] = indexEntry.Key;
        indexRow["Feld-Wert"] = indexEntry.Value;
        indexTable.Rows.Add(indexRow);
      }

      // A bound DataTable is displayed through its DefaultView, so this sort orders the grid by
      // field name.
      indexTable.DefaultView.Sort = "Feld-Name ASC";

      this.ultraGrid.BeginUpdate();
      this.RevisionDataGrid.DataSource = indexTable;
      this.ultraGrid.EndUpdate();
    }

    /// <summary>
    /// Lädt die gespeicherten Grideinstellungen
    /// </summary>
    /// <param name="dataTable">die angezeigten Daten</param>
    private void LoadSettings(DataTable dataTable)
    {
      string configPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

      if (dataTable.Columns.Count > 0)
      {
        try
        {
          // The first column identifies the kind of data. FormatGrid sets the captions first, then
          // the layout XML is applied on top. The user's saved file is preferred, and otherwise a
          // file of the same name relative to the working directory is loaded.
          if (dataTable.Columns[0].ColumnName == "ALTDOKUMENT_CHECK")
          {
            this.FormatGrid(typeof(IIndexDatas_Archiv));
            if (!string.IsNullOrEmpty(configPath))
            {
              string settingsFile = Directory.GetParent(configPath).FullName + "\\gridsettings_Archiv.config";
              if (File.Exists(settingsFile))
              {
                this.ultraGrid.DisplayLayout.LoadFromXml(settingsFile);
              }
              else
              {
                this.ultraGrid.DisplayLayout.LoadFromXml("gridsettings_Archiv.config");
              }
            }
          }
          else if (dataTable.Columns[0].ColumnName == "BELEG_ART")
          {
            this.FormatGrid(typeof(IIndexDatas_Beleg));
            if (!string.IsNullOrEmpty(configPath))
            {
              string settingsFile = Directory.GetParent(configPath).FullName + "\\gridsettings_Beleg.config";
              if (File.Exists(settingsFile))
              {
                this.ultraGrid.DisplayLayout.LoadFromXml(settingsFile);
              }
              else
              {
                this.ultraGrid.DisplayLayout.LoadFromXml("gridsettings_Beleg.config");
              }
            }
          }
        }
        catch (Exception)
        {
          // Einstellungen sind optional
        }
      }
    }

    /// <summary>
    /// Setzt die Spaltenüberschriften und das Verhalten des Grids
    /// </summary>
    /// <param name="dataSourceType">der Typ der Indexdaten</param>
    private void FormatGrid(Type dataSourceType)
    {
      Assembly assembly = Assembly.GetExecutingAssembly();
      this.ultraGrid.DisplayLayout.Override.SupportDataErrorInfo = SupportDataErrorInfo.RowsOnly;

      string resourceName;
      if (dataSourceType == typeof(IIndexDatas_Archiv))
      {
        // The resource base name is the assembly name followed by ".Resources.Resource_Archiv" or
        // ".Resources.Resource_Beleg". Any type other than IIndexDatas_Archiv gets the Beleg
        // resources.
        resourceName = assembly.GetName().Name + ".Resources.Resource_Archiv";
      }
      else
      {
        resourceName = assembly.GetName().Name + ".Resources.Resource_Beleg";
      }

      var resourceManager = new ResourceManager(resourceName, assembly);

      foreach (UltraGridBand band in this.ultraGrid.DisplayLayout.Bands)
      {
        foreach (UltraGridColumn column in band.Columns)
        {
          // The current caption, initially the column key, is looked up in the resources. A column
          // whose caption has no entry gets an empty caption and is then hidden and removed from
          // the column chooser.
          column.Header.Caption = resourceManager.GetString(column.Header.Caption) ?? string.Empty;
          if (string.IsNullOrEmpty(column.Header.Caption))
          {
            column.Hidden = true;
            column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
          }

          // ActivateOnly lets a cell be activated but not edited. Together with RowSelect and
          // AllowUpdate set to false, a click selects the whole row.
          column.CellActivation = Activation.ActivateOnly;
        }

        band.Override.AllowUpdate = DefaultableBoolean.False;
        band.Override.CellClickAction = CellClickAction.RowSelect;
      }
    }

    /// <summary>
    /// Wired to SelectedIndexChanged, TextChanged and Leave. It stores the selected item, or null
    /// when the text is empty. Null keeps the criterion out of BuildSearhList. The Akte, Auftrag,
    /// Bereich, Ordner and Register handlers work the same way.
    /// </summary>
    private void SetSelectedMandant(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.mandantBezeichnungComboBox.Text) && this.mandantBezeichnungComboBox.SelectedItem != null)
      {
        this._selectedMandant = this.mandantBezeichnungComboBox.SelectedItem as IMandantObject;
      }
      else
      {
        this._selectedMandant = null;
      }
    }

    private void SetSelectedAkte(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.aktenBezeichnungComboBox.Text) && this.aktenBezeichnungComboBox.SelectedItem != null)
      {
        this._selectedAkte = this.aktenBezeichnungComboBox.SelectedItem as IAkteObject;
      }
      else
      {
        this._selectedAkte = null;
      }
    }

    private void SetSelectedAuftrag(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.auftragBezeichnungComboBox.Text) && this.auftragBezeichnungComboBox.SelectedItem != null)
      {
        this._selectedAuftrag = this.auftragBezeichnungComboBox.SelectedItem as IAuftragObject;
      }
      else
      {
        this._selectedAuftrag = null;
      }
    }

    private void SetSelectedBereich(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.bereichComboBox.Text) && this.bereichComboBox.SelectedItem != null)
      {
        this._selectedBereich = this.bereichComboBox.SelectedItem as IBereichObject;
      }
      else
      {
        this._selectedBereich = null;
      }
    }

    private void SetSelectedOrdner(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.ordnerComboBox.Text) && this.ordnerComboBox.SelectedItem != null)
      {
        this._selectedOrdner = this.ordnerComboBox.SelectedItem as IOrdnerObject;
      }
      else
      {
        this._selectedOrdner = null;
      }
    }

    private void SetSelectedRegister(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.registerComboBox.Text) && this.registerComboBox.SelectedItem != null)
      {
        this._selectedRegister = this.registerComboBox.SelectedItem as IRegisterObject;
      }
      else
      {
        this._selectedRegister = null;
      }
    }

    private void BemerkungTextBoxTextChanged(object sender, EventArgs e)
    {
      // Before the first load there is no bound object, so one is created here. The typed text is
      // then still available to BuildSearhList.
      if (this._selectedTextBox == null)
      {
        this._selectedTextBox = new BemerkungObject();
      }

      this._selectedTextBox.Text = this.bemerkungTextBox.Text;
    }

    private void VolltextTextBoxTextChanged(object sender, EventArgs e)
    {
      // Same fallback as the Bemerkung field: creates a VolltextObject when none is bound yet.
      if (this._selectedVolltext == null)
      {
        this._selectedVolltext = new VolltextObject();
      }

      this._selectedVolltext.Volltext = this.volltextTextBox.Text;
    }

    private void DocumentDateTimePickerValueChanged(object sender, EventArgs e)
    {
      if (this._selectedDate == null)
      {
        this._selectedDate = new DateObject();
      }

      // Both the date and the checkbox state are copied, and IsActive mirrors the checkbox.
      this._selectedDate.DokumentDatum = this.documentDateTimePicker.Value;
      this._selectedDate.IsActive = this.documentDateTimePicker.Checked;
    }

    /// <summary>
    /// Startet die Suche über alle Eingaben
    /// </summary>
    /// <param name="sender">Der Auslöser des Events</param>
    /// <param name="e">Die Argumente des Events</param>
    private void MainFormMenuStripStartSearchAndClick(object sender, EventArgs e)
    {
      try
      {
        // The current layout is saved before the grid's DataSource changes, because a new
        // DataSource rebuilds the grid's columns.
        this.SaveGridSettings();

        List<object> searchList = this.BuildSearhList();
        // With no criteria at all, the grid and the tree stay as they are. After a load the bound
        // text and date objects exist, so the list is normally not empty.
        if (searchList.Count > 0)
        {
          this._dataGridViewData = this._businessLayer.GetFilteredDataAnd(searchList);
          // _dataGridViewData is replaced by the search result, and the grid shows its filtered
          // set. The tree is cleared until a row is selected.
          this.ultraGrid.DataSource = this._dataGridViewData.ResultSetFiltered;
          this.documentStructureTreeView.Nodes.Clear();
        }
      }
      catch (Exception exp)
      {
        // Matched on the exact message text of the missing-column error. Any other wording falls
        // through to the generic message below.
        if (exp.Message == "Die Spalte [VOLLTEXT] wurde nicht gefunden.")
        {
          MessageBox.Show("Die Volltextinformation wurde nicht exportiert. In der TORDEREL DMS Export Programmhilfe finden Sie unter dem Punkt „Volltextinformation“ eine Anleitung wie Sie dies einrichten können.", Resources.TorderelMobileView_MainFormMenuStripStartSearchAndClick_SearchError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
        }
        else
        {
          MessageBox.Show(exp.Message, Resources.TorderelMobileView_MainFormMenuStripStartSearchAndClick_SearchError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
        }
      }
    }

    private void MainFormMenuStripStartSearchOrClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sammelt alle gesetzten Suchkriterien
    /// </summary>
    /// <returns>die Liste der Suchkriterien</returns>
    private List<object> BuildSearhList()
    {
      // Adds the criteria in a fixed order: the combos first, then the text, full-text and date
      // objects. Those three are added whenever they exist, even when empty or inactive, and the
      // business layer interprets them.
      var searchList = new List<object>();

      if (this._selectedMandant != null)
      {
        searchList.Add(this._selectedMandant);
      }

      if (this._selectedAuftrag != null)
      {
        searchList.Add(this._selectedAuftrag);
      }

      if (this._selectedAkte != null)
      {
        searchList.Add(this._selectedAkte);
      }

      if (this._selectedBereich != null)
      {
        searchList.Add(this._selectedBereich);
      }

      if (this._selectedOrdner != null)
      {
        searchList.Add(this._selectedOrdner);
      }

      if (this._selectedRegister != null)
      {
        searchList.Add(this._selectedRegister);
      }

      if (this._selectedTextBox != null)
      {
        searchList.Add(this._selectedTextBox);
      }

      if (this._selectedVolltext != null)
      {
        searchList.Add(this._selectedVolltext);
      }

      if (this._selectedDate != null)
      {
        searchList.Add(this._selectedDate);
      }

      return searchList;
    }

    private void ButtonClearSearchFieldsClick(object sender, EventArgs e)
    {
      // Clears every input inside the filter layout, including the controls nested in the group
      // boxes.
      this.ClearControlsRecursive(this.tableLayoutPanel4);
    }

    /// <summary>
    /// Leert alle Eingabefelder unterhalb des übergebenen Controls
    /// </summary>
    /// <param name="recursiveControl">das Eltern-Control</param>
    private void ClearControlsRecursive(Control recursiveControl)
    {
      // Handles each control by type and then recurses into its children. Combos are reset only
      // when they have a DataSource, which means only after a load.
      foreach (Control control in recursiveControl.Controls)
      {
        if (control is ComboBox comboBox)
        {
          if (comboBox.DataSource != null)
          {
            comboBox.SelectedIndex = 0;
          }
        }
        else if (control is TextBox textBox)
        {
          textBox.Text = string.Empty;
        }
        else if (control is RichTextBox richTextBox)
        {
          richTextBox.Text = string.Empty;
        }
        else if (control is DateTimePicker dateTimePicker)
        {
          dateTimePicker.Checked = false;
          // The date picker is cleared by replacing _selectedDate with an inactive DateObject, so
          // the next BuildSearhList passes a date that IsActive marks as off.
          this._selectedDate = new DateObject { UniqueId = 0, DokumentDatum = DateTime.Now, IsActive = false };
        }

        this.ClearControlsRecursive(control);
      }
    }

    private void LoadExternal(string filePath)
    {
      // On .NET Framework, Process.Start with a path uses shell execution, so the file opens in
      // the application Windows associates with its extension.
      System.Diagnostics.Process.Start(filePath);
    }

    /// <summary>
    /// Zeigt die Datei im internen Viewer an
    /// </summary>
    /// <param name="filePath">der Pfad der Datei</param>
    private void LoadInternal(string filePath)
    {
      try
      {
        if (string.IsNullOrEmpty(filePath))
        {
          return;
        }

        // Stops any work the renderer is still doing for a previous file before the new file is
        // routed.
        this._documentRenderer.AbortCurrentWork();
        this.GDViewControl.UpdateUi();

        string extension = Path.GetExtension(filePath);
        // The extension is upper-cased, so ".pdf" becomes ".PDF", and looked up first in
        // InternalRendererFormat, then in BrowserrendererFormat. A file with no extension, or one
        // in neither setting, goes to the renderer.
        if (!string.IsNullOrEmpty(extension) && Settings.Default.InternalRendererFormat.Contains(extension.ToUpperInvariant()))
        {
          this.GDViewControl.CloseDocument();
          this.GDViewControl.ShowFile(filePath, this._lastZoomInfo);
          this.ChangeDetailTab(this.GDViewerPanel);
          this._loadDialog.Close();
        }
        else if (!string.IsNullOrEmpty(extension) && Settings.Default.BrowserrendererFormat.Contains(extension.ToUpperInvariant()))
        {
          this.WebDocumentViewControl.ShowFile(filePath);
          this.ChangeDetailTab(this.BrowserPanel);
          this._loadDialog.Close();
        }
        else
        {
          // Asynchronous path: the load dialog stays visible until DoFinished receives the
          // rendered file and closes it.
          this._documentRenderer.StartImageRenderer(new FileInfo(filePath));
        }
      }
      catch (Exception exp)
      {
        this._loadDialog.Close();
        MessageBox.Show(exp.Message, Resources.TorderelMobileView_LoadInternalError, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer's component container. The child controls are disposed through
      // base.Dispose.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-built layout. It creates and arranges the controls and wires their events: the
    /// combos to SetSelected*, the text fields and the date picker to their change handlers, the
    /// grid to selection, column chooser and mouse handlers, and buttonStartSearch to the AND
    /// search.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
      this.mainFormMenuStrip = new System.Windows.Forms.MenuStrip();
      this.mainFormMenuStripOpenExportDirectory = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormMenuStripStartSearchOR = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormMenuStripStartSearchAND = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormMenuStripStatusBar = new System.Windows.Forms.ToolStripTextBox();
      this.mainFormMenuStripCloseButton = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormMenuStripHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormSubMenuStripHelpFile = new System.Windows.Forms.ToolStripMenuItem();
      this.mainFormSubMenuStripInfo = new System.Windows.Forms.ToolStripMenuItem();
      this.DetailTabControl = new System.Windows.Forms.TabControl();
      this.GDViewerPanel = new System.Windows.Forms.TabPage();
      this.BrowserPanel = new System.Windows.Forms.TabPage();
      this.RevisionPanel = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.RevisionDataGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
      this.RevisionVersionLabel = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.RevisionCommentLabel = new System.Windows.Forms.TextBox();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.mandantSearchFieldsGroup = new System.Windows.Forms.GroupBox();
      this.mandantBezeichnungComboBox = new System.Windows.Forms.ComboBox();
      this.auftragGroupBox = new System.Windows.Forms.GroupBox();
      this.auftragBezeichnungComboBox = new System.Windows.Forms.ComboBox();
      this.aktenSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
      this.aktenBezeichnungComboBox = new System.Windows.Forms.ComboBox();
      this.bemerkungSearchFieldGroupBox = new System.Windows.Forms.GroupBox();
      this.bemerkungTextBox = new System.Windows.Forms.TextBox();
      this.volltextSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
      this.volltextTextBox = new System.Windows.Forms.RichTextBox();
      this.arpSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
      this.bereichLabel = new System.Windows.Forms.Label();
      this.registerComboBox = new System.Windows.Forms.ComboBox();
      this.registerLabel = new System.Windows.Forms.Label();
      this.ordnerComboBox = new System.Windows.Forms.ComboBox();
      this.ordnerLabel = new System.Windows.Forms.Label();
      this.bereichComboBox = new System.Windows.Forms.ComboBox();
      this.buttonClearSearchFields = new System.Windows.Forms.Button();
      this.buttonSearchConditionsOpen = new System.Windows.Forms.Button();
      this.buttonStartSearch = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.documentDateTimePicker = new System.Windows.Forms.DateTimePicker();
      this.buttonSearchConditionsDelete = new System.Windows.Forms.Button();
      this.buttonSearchConditionsSave = new System.Windows.Forms.Button();
      this.mainFormProgressBar = new System.Windows.Forms.ProgressBar();
      this.backgroundWorkerReadData = new System.ComponentModel.BackgroundWorker();
      this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.FilterPanel = new System.Windows.Forms.Panel();
      this.MainPanel = new System.Windows.Forms.SplitContainer();
      this.ResultPanel = new System.Windows.Forms.SplitContainer();
      this.DocumentLoadStatusPanel = new System.Windows.Forms.Panel();
      this.InnerStatusPanel = new System.Windows.Forms.Panel();
      this.label4 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.documentStructureTreeView = new CustoMTreeView();
      this.GDViewControl = new PeldeRel.MobileClient.Presentation.Controls.NormalDocumentViewControl();
      this.WebDocumentViewControl = new PeldeRel.MobileClient.Presentation.Controls.WebDocumentViewControl();
      this.mainFormMenuStrip.SuspendLayout();
      this.DetailTabControl.SuspendLayout();
      this.GDViewerPanel.SuspendLayout();
      this.BrowserPanel.SuspendLayout();
      this.RevisionPanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RevisionDataGrid)).BeginInit();
      this.tableLayoutPanel6.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      this.mandantSearchFieldsGroup.SuspendLayout();
      this.auftragGroupBox.SuspendLayout();
      this.aktenSearchFieldsGroupBox.SuspendLayout();
      this.bemerkungSearchFieldGroupBox.SuspendLayout();
      this.volltextSearchFieldsGroupBox.SuspendLayout();
      this.arpSearchFieldsGroupBox.SuspendLayout();
      this.tableLayoutPanel5.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
      this.FilterPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).BeginInit();
      this.MainPanel.Panel1.SuspendLayout();
      this.MainPanel.Panel2.SuspendLayout();
      this.MainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ResultPanel)).BeginInit();
      this.ResultPanel.Panel1.SuspendLayout();
      this.ResultPanel.Panel2.SuspendLayout();
      this.ResultPanel.SuspendLayout();
      this.DocumentLoadStatusPanel.SuspendLayout();
      this.InnerStatusPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // mainFormMenuStrip
      // 
      this.mainFormMenuStrip.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.mainFormMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainFormMenuStripOpenExportDirectory,
            this.mainFormMenuStripStartSearchOR,
            this.mainFormMenuStripStartSearchAND,
            this.mainFormMenuStripStatusBar,
            this.mainFormMenuStripCloseButton,
            this.mainFormMenuStripHelp});
      this.mainFormMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.mainFormMenuStrip.Location = new System.Drawing.Point(0, 0);
      this.mainFormMenuStrip.Name = "mainFormMenuStrip";
      this.mainFormMenuStrip.Padding = new System.Windows.Forms.Padding(0);
      this.mainFormMenuStrip.Size = new System.Drawing.Size(1327, 24);
      this.mainFormMenuStrip.TabIndex = 0;
      this.mainFormMenuStrip.Text = "mainFormMenuStrip";
      // 
      // mainFormMenuStripOpenExportDirectory
      // 
      this.mainFormMenuStripOpenExportDirectory.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.mainFormMenuStripOpenExportDirectory.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormMenuStripOpenExportDirectory.Name = "mainFormMenuStripOpenExportDirectory";
      this.mainFormMenuStripOpenExportDirectory.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt;
      this.mainFormMenuStripOpenExportDirectory.Size = new System.Drawing.Size(152, 24);
      this.mainFormMenuStripOpenExportDirectory.Text = "Export Verzeichnis öffnen";
      this.mainFormMenuStripOpenExportDirectory.Click += new System.EventHandler(this.MainFormMenuStripOpenExportDirectoryClick);
      // 
      // mainFormMenuStripStartSearchOR
      // 
      this.mainFormMenuStripStartSearchOR.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.mainFormMenuStripStartSearchOR.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormMenuStripStartSearchOR.Name = "mainFormMenuStripStartSearchOR";
      this.mainFormMenuStripStartSearchOR.Size = new System.Drawing.Size(162, 24);
      this.mainFormMenuStripStartSearchOR.Text = "Nach einer Eingabe suchen";
      this.mainFormMenuStripStartSearchOR.Visible = false;
      this.mainFormMenuStripStartSearchOR.Click += new System.EventHandler(this.MainFormMenuStripStartSearchOrClick);
      // 
      // mainFormMenuStripStartSearchAND
      // 
      this.mainFormMenuStripStartSearchAND.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.mainFormMenuStripStartSearchAND.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormMenuStripStartSearchAND.Name = "mainFormMenuStripStartSearchAND";
      this.mainFormMenuStripStartSearchAND.Size = new System.Drawing.Size(168, 24);
      this.mainFormMenuStripStartSearchAND.Text = "Nach allen Eingaben suchen";
      this.mainFormMenuStripStartSearchAND.Visible = false;
      // 
      // mainFormMenuStripStatusBar
      // 
      this.mainFormMenuStripStatusBar.Name = "mainFormMenuStripStatusBar";
      this.mainFormMenuStripStatusBar.Size = new System.Drawing.Size(999, 24);
      this.mainFormMenuStripStatusBar.Visible = false;
      // 
      // mainFormMenuStripCloseButton
      // 
      this.mainFormMenuStripCloseButton.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.mainFormMenuStripCloseButton.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormMenuStripCloseButton.ImageTransparentColor = System.Drawing.Color.White;
      this.mainFormMenuStripCloseButton.Name = "mainFormMenuStripCloseButton";
      this.mainFormMenuStripCloseButton.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt;
      this.mainFormMenuStripCloseButton.Size = new System.Drawing.Size(65, 24);
      this.mainFormMenuStripCloseButton.Text = "Beenden";
      this.mainFormMenuStripCloseButton.Click += new System.EventHandler(this.MainFormMenuStripCloseButtonClick);
      // 
      // mainFormMenuStripHelp
      // 
      this.mainFormMenuStripHelp.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.mainFormMenuStripHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainFormSubMenuStripHelpFile,
            this.mainFormSubMenuStripInfo});
      this.mainFormMenuStripHelp.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormMenuStripHelp.Name = "mainFormMenuStripHelp";
      this.mainFormMenuStripHelp.Size = new System.Drawing.Size(24, 24);
      this.mainFormMenuStripHelp.Text = "?";
      // 
      // mainFormSubMenuStripHelpFile
      // 
      this.mainFormSubMenuStripHelpFile.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormSubMenuStripHelpFile.Name = "mainFormSubMenuStripHelpFile";
      this.mainFormSubMenuStripHelpFile.Size = new System.Drawing.Size(99, 22);
      this.mainFormSubMenuStripHelpFile.Text = "Hilfe";
      this.mainFormSubMenuStripHelpFile.Click += new System.EventHandler(this.mainFormSubMenuStripHelpFile_Click);
      // 
      // mainFormSubMenuStripInfo
      // 
      this.mainFormSubMenuStripInfo.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mainFormSubMenuStripInfo.Name = "mainFormSubMenuStripInfo";
      this.mainFormSubMenuStripInfo.Size = new System.Drawing.Size(99, 22);
      this.mainFormSubMenuStripInfo.Text = "Info";
      this.mainFormSubMenuStripInfo.Click += new System.EventHandler(this.mainFormSubMenuStripInfo_Click);
      // 
      // DetailTabControl
      // 
      this.DetailTabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
      this.DetailTabControl.Controls.Add(this.GDViewerPanel);
      this.DetailTabControl.Controls.Add(this.BrowserPanel);
      this.DetailTabControl.Controls.Add(this.RevisionPanel);
      this.DetailTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DetailTabControl.ItemSize = new System.Drawing.Size(0, 1);
      this.DetailTabControl.Location = new System.Drawing.Point(0, 0);
      this.DetailTabControl.Name = "DetailTabControl";
      this.DetailTabControl.SelectedIndex = 0;
      this.DetailTabControl.Size = new System.Drawing.Size(708, 685);
      this.DetailTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.DetailTabControl.TabIndex = 1;
      // 
      // GDViewerPanel
      // 
      this.GDViewerPanel.Controls.Add(this.GDViewControl);
      this.GDViewerPanel.Location = new System.Drawing.Point(4, 5);
      this.GDViewerPanel.Name = "GDViewerPanel";
      this.GDViewerPanel.Size = new System.Drawing.Size(700, 676);
      this.GDViewerPanel.TabIndex = 0;
      this.GDViewerPanel.Text = "Document Viewer";
      this.GDViewerPanel.UseVisualStyleBackColor = true;
      // 
      // BrowserPanel
      // 
      this.BrowserPanel.Controls.Add(this.WebDocumentViewControl);
      this.BrowserPanel.Location = new System.Drawing.Point(4, 5);
      this.BrowserPanel.Name = "BrowserPanel";
      this.BrowserPanel.Size = new System.Drawing.Size(700, 676);
      this.BrowserPanel.TabIndex = 1;
      this.BrowserPanel.Text = "tabPage1";
      this.BrowserPanel.UseVisualStyleBackColor = true;
      // 
      // RevisionPanel
      // 
      this.RevisionPanel.Controls.Add(this.panel1);
      this.RevisionPanel.Controls.Add(this.tableLayoutPanel6);
      this.RevisionPanel.Location = new System.Drawing.Point(4, 5);
      this.RevisionPanel.Name = "RevisionPanel";
      this.RevisionPanel.Size = new System.Drawing.Size(700, 676);
      this.RevisionPanel.TabIndex = 2;
      this.RevisionPanel.Text = "RevisionPanel";
      this.RevisionPanel.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.groupBox2);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 54);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(700, 622);
      this.panel1.TabIndex = 0;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.RevisionDataGrid);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Location = new System.Drawing.Point(0, 0);
      this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Padding = new System.Windows.Forms.Padding(5);
      this.groupBox2.Size = new System.Drawing.Size(700, 622);
      this.groupBox2.TabIndex = 0;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Index Daten";
      // 
      // RevisionDataGrid
      // 
      appearance1.BackColor = System.Drawing.SystemColors.Window;
      appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.RevisionDataGrid.DisplayLayout.Appearance = appearance1;
      this.RevisionDataGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.RevisionDataGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      this.RevisionDataGrid.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance2.BackColor = System.Drawing.SystemColors.Control;
      appearance2.BackColor2 = System.Drawing.SystemColors.Control;
      appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance2.BorderColor = System.Drawing.SystemColors.Window;
      this.RevisionDataGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
      appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
      this.RevisionDataGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
      this.RevisionDataGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.RevisionDataGrid.DisplayLayout.GroupByBox.Prompt = "Gruppierfeld: Spaltenüberschrift(en) hier hineinziehen.";
      appearance4.BackColor = System.Drawing.SystemColors.Control;
      appearance4.BackColor2 = System.Drawing.SystemColors.Control;
      appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance4.ForeColor = System.Drawing.Color.DimGray;
      this.RevisionDataGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
      this.RevisionDataGrid.DisplayLayout.MaxColScrollRegions = 1;
      this.RevisionDataGrid.DisplayLayout.MaxRowScrollRegions = 1;
      appearance5.BackColor = System.Drawing.SystemColors.Window;
      appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
      this.RevisionDataGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
      appearance6.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance6.ForeColor = System.Drawing.Color.Black;
      this.RevisionDataGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
      this.RevisionDataGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
      this.RevisionDataGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      this.RevisionDataGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      this.RevisionDataGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.RevisionDataGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance7.BackColor = System.Drawing.SystemColors.Window;
      this.RevisionDataGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
      appearance8.BorderColor = System.Drawing.Color.Silver;
      appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.RevisionDataGrid.DisplayLayout.Override.CellAppearance = appearance8;
      this.RevisionDataGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.RevisionDataGrid.DisplayLayout.Override.CellPadding = 0;
      appearance9.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.None;
      appearance9.BorderColor = System.Drawing.SystemColors.Window;
      this.RevisionDataGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
      appearance10.TextHAlignAsString = "Left";
      this.RevisionDataGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
      this.RevisionDataGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.RevisionDataGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance11.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
      this.RevisionDataGrid.DisplayLayout.Override.RowAlternateAppearance = appearance11;
      appearance12.BackColor = System.Drawing.SystemColors.Window;
      appearance12.BorderColor = System.Drawing.Color.Silver;
      this.RevisionDataGrid.DisplayLayout.Override.RowAppearance = appearance12;
      this.RevisionDataGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
      this.RevisionDataGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
      this.RevisionDataGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
      this.RevisionDataGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
      appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
      this.RevisionDataGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
      this.RevisionDataGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.RevisionDataGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.RevisionDataGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.RevisionDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.RevisionDataGrid.Location = new System.Drawing.Point(5, 18);
      this.RevisionDataGrid.Name = "RevisionDataGrid";
      this.RevisionDataGrid.Size = new System.Drawing.Size(690, 599);
      this.RevisionDataGrid.TabIndex = 1;
      this.RevisionDataGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
      // 
      // tableLayoutPanel6
      // 
      this.tableLayoutPanel6.ColumnCount = 2;
      this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
      this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel6.Controls.Add(this.RevisionVersionLabel, 1, 1);
      this.tableLayoutPanel6.Controls.Add(this.label2, 0, 0);
      this.tableLayoutPanel6.Controls.Add(this.label3, 0, 1);
      this.tableLayoutPanel6.Controls.Add(this.RevisionCommentLabel, 1, 0);
      this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel6.Name = "tableLayoutPanel6";
      this.tableLayoutPanel6.RowCount = 2;
      this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel6.Size = new System.Drawing.Size(700, 54);
      this.tableLayoutPanel6.TabIndex = 0;
      // 
      // RevisionVersionLabel
      // 
      this.RevisionVersionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.RevisionVersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.RevisionVersionLabel.Location = new System.Drawing.Point(118, 30);
      this.RevisionVersionLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.RevisionVersionLabel.Name = "RevisionVersionLabel";
      this.RevisionVersionLabel.ReadOnly = true;
      this.RevisionVersionLabel.Size = new System.Drawing.Size(581, 13);
      this.RevisionVersionLabel.TabIndex = 5;
      this.RevisionVersionLabel.Text = "Das ist ein Test";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 5);
      this.label2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(108, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "Revisionskommentar:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(3, 30);
      this.label3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(90, 13);
      this.label3.TabIndex = 3;
      this.label3.Text = "Revisionsversion:";
      // 
      // RevisionCommentLabel
      // 
      this.RevisionCommentLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.RevisionCommentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.RevisionCommentLabel.Location = new System.Drawing.Point(118, 5);
      this.RevisionCommentLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
      this.RevisionCommentLabel.Name = "RevisionCommentLabel";
      this.RevisionCommentLabel.ReadOnly = true;
      this.RevisionCommentLabel.Size = new System.Drawing.Size(581, 13);
      this.RevisionCommentLabel.TabIndex = 4;
      this.RevisionCommentLabel.Text = "Das ist ein Test";
      // 
      // tableLayoutPanel4
      // 
      this.tableLayoutPanel4.AutoScroll = true;
      this.tableLayoutPanel4.AutoSize = true;
      this.tableLayoutPanel4.ColumnCount = 6;
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 270F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
      this.tableLayoutPanel4.Controls.Add(this.mandantSearchFieldsGroup, 0, 1);
      this.tableLayoutPanel4.Controls.Add(this.auftragGroupBox, 0, 3);
      this.tableLayoutPanel4.Controls.Add(this.aktenSearchFieldsGroupBox, 0, 5);
      this.tableLayoutPanel4.Controls.Add(this.bemerkungSearchFieldGroupBox, 0, 7);
      this.tableLayoutPanel4.Controls.Add(this.volltextSearchFieldsGroupBox, 2, 1);
      this.tableLayoutPanel4.Controls.Add(this.arpSearchFieldsGroupBox, 2, 5);
      this.tableLayoutPanel4.Controls.Add(this.buttonClearSearchFields, 4, 9);
      this.tableLayoutPanel4.Controls.Add(this.buttonSearchConditionsOpen, 4, 10);
      this.tableLayoutPanel4.Controls.Add(this.buttonStartSearch, 3, 9);
      this.tableLayoutPanel4.Controls.Add(this.label1, 0, 11);
      this.tableLayoutPanel4.Controls.Add(this.groupBox1, 0, 9);
      this.tableLayoutPanel4.Controls.Add(this.buttonSearchConditionsDelete, 5, 10);
      this.tableLayoutPanel4.Controls.Add(this.buttonSearchConditionsSave, 3, 10);
      this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel4.MaximumSize = new System.Drawing.Size(613, 300);
      this.tableLayoutPanel4.MinimumSize = new System.Drawing.Size(613, 300);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 12;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel4.Size = new System.Drawing.Size(613, 300);
      this.tableLayoutPanel4.TabIndex = 13;
      // 
      // mandantSearchFieldsGroup
      // 
      this.mandantSearchFieldsGroup.Controls.Add(this.mandantBezeichnungComboBox);
      this.mandantSearchFieldsGroup.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.mandantSearchFieldsGroup.Location = new System.Drawing.Point(3, 5);
      this.mandantSearchFieldsGroup.MaximumSize = new System.Drawing.Size(265, 44);
      this.mandantSearchFieldsGroup.MinimumSize = new System.Drawing.Size(265, 44);
      this.mandantSearchFieldsGroup.Name = "mandantSearchFieldsGroup";
      this.mandantSearchFieldsGroup.Size = new System.Drawing.Size(265, 44);
      this.mandantSearchFieldsGroup.TabIndex = 2;
      this.mandantSearchFieldsGroup.TabStop = false;
      this.mandantSearchFieldsGroup.Text = "Mandant";
      // 
      // mandantBezeichnungComboBox
      // 
      this.mandantBezeichnungComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.mandantBezeichnungComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this.mandantBezeichnungComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mandantBezeichnungComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mandantBezeichnungComboBox.FormattingEnabled = true;
      this.mandantBezeichnungComboBox.Location = new System.Drawing.Point(3, 16);
      this.mandantBezeichnungComboBox.MaximumSize = new System.Drawing.Size(256, 0);
      this.mandantBezeichnungComboBox.MinimumSize = new System.Drawing.Size(256, 0);
      this.mandantBezeichnungComboBox.Name = "mandantBezeichnungComboBox";
      this.mandantBezeichnungComboBox.Size = new System.Drawing.Size(256, 21);
      this.mandantBezeichnungComboBox.TabIndex = 2;
      this.mandantBezeichnungComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedMandant);
      this.mandantBezeichnungComboBox.TextChanged += new System.EventHandler(this.SetSelectedMandant);
      this.mandantBezeichnungComboBox.Leave += new System.EventHandler(this.SetSelectedMandant);
      // 
      // auftragGroupBox
      // 
      this.auftragGroupBox.Controls.Add(this.auftragBezeichnungComboBox);
      this.auftragGroupBox.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.auftragGroupBox.Location = new System.Drawing.Point(3, 57);
      this.auftragGroupBox.MaximumSize = new System.Drawing.Size(265, 44);
      this.auftragGroupBox.MinimumSize = new System.Drawing.Size(265, 44);
      this.auftragGroupBox.Name = "auftragGroupBox";
      this.auftragGroupBox.Size = new System.Drawing.Size(265, 44);
      this.auftragGroupBox.TabIndex = 3;
      this.auftragGroupBox.TabStop = false;
      this.auftragGroupBox.Text = "Auftrag";
      // 
      // auftragBezeichnungComboBox
      // 
      this.auftragBezeichnungComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.auftragBezeichnungComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.auftragBezeichnungComboBox.FormattingEnabled = true;
      this.auftragBezeichnungComboBox.Location = new System.Drawing.Point(3, 16);
      this.auftragBezeichnungComboBox.MaximumSize = new System.Drawing.Size(256, 0);
      this.auftragBezeichnungComboBox.MinimumSize = new System.Drawing.Size(256, 0);
      this.auftragBezeichnungComboBox.Name = "auftragBezeichnungComboBox";
      this.auftragBezeichnungComboBox.Size = new System.Drawing.Size(256, 21);
      this.auftragBezeichnungComboBox.TabIndex = 3;
      this.auftragBezeichnungComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedAuftrag);
      this.auftragBezeichnungComboBox.TextChanged += new System.EventHandler(this.SetSelectedAuftrag);
      this.auftragBezeichnungComboBox.Leave += new System.EventHandler(this.SetSelectedAuftrag);
      // 
      // aktenSearchFieldsGroupBox
      // 
      this.aktenSearchFieldsGroupBox.Controls.Add(this.aktenBezeichnungComboBox);
      this.aktenSearchFieldsGroupBox.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.aktenSearchFieldsGroupBox.Location = new System.Drawing.Point(3, 109);
      this.aktenSearchFieldsGroupBox.MaximumSize = new System.Drawing.Size(265, 44);
      this.aktenSearchFieldsGroupBox.MinimumSize = new System.Drawing.Size(265, 44);
      this.aktenSearchFieldsGroupBox.Name = "aktenSearchFieldsGroupBox";
      this.aktenSearchFieldsGroupBox.Size = new System.Drawing.Size(265, 44);
      this.aktenSearchFieldsGroupBox.TabIndex = 4;
      this.aktenSearchFieldsGroupBox.TabStop = false;
      this.aktenSearchFieldsGroupBox.Text = "Akte";
      // 
      // aktenBezeichnungComboBox
      // 
      this.aktenBezeichnungComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.aktenBezeichnungComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.aktenBezeichnungComboBox.FormattingEnabled = true;
      this.aktenBezeichnungComboBox.Location = new System.Drawing.Point(3, 16);
      this.aktenBezeichnungComboBox.MaximumSize = new System.Drawing.Size(256, 0);
      this.aktenBezeichnungComboBox.MinimumSize = new System.Drawing.Size(256, 0);
      this.aktenBezeichnungComboBox.Name = "aktenBezeichnungComboBox";
      this.aktenBezeichnungComboBox.Size = new System.Drawing.Size(256, 21);
      this.aktenBezeichnungComboBox.TabIndex = 4;
      this.aktenBezeichnungComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedAkte);
      this.aktenBezeichnungComboBox.TextChanged += new System.EventHandler(this.SetSelectedAkte);
      this.aktenBezeichnungComboBox.Leave += new System.EventHandler(this.SetSelectedAkte);
      // 
      // bemerkungSearchFieldGroupBox
      // 
      this.bemerkungSearchFieldGroupBox.Controls.Add(this.bemerkungTextBox);
      this.bemerkungSearchFieldGroupBox.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.bemerkungSearchFieldGroupBox.Location = new System.Drawing.Point(3, 161);
      this.bemerkungSearchFieldGroupBox.MaximumSize = new System.Drawing.Size(265, 44);
      this.bemerkungSearchFieldGroupBox.MinimumSize = new System.Drawing.Size(265, 44);
      this.bemerkungSearchFieldGroupBox.Name = "bemerkungSearchFieldGroupBox";
      this.bemerkungSearchFieldGroupBox.Size = new System.Drawing.Size(265, 44);
      this.bemerkungSearchFieldGroupBox.TabIndex = 5;
      this.bemerkungSearchFieldGroupBox.TabStop = false;
      this.bemerkungSearchFieldGroupBox.Text = "Betreff / Buchungstext";
      // 
      // bemerkungTextBox
      // 
      this.bemerkungTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bemerkungTextBox.Location = new System.Drawing.Point(3, 16);
      this.bemerkungTextBox.MaximumSize = new System.Drawing.Size(256, 21);
      this.bemerkungTextBox.MinimumSize = new System.Drawing.Size(256, 21);
      this.bemerkungTextBox.Name = "bemerkungTextBox";
      this.bemerkungTextBox.Size = new System.Drawing.Size(256, 20);
      this.bemerkungTextBox.TabIndex = 5;
      this.bemerkungTextBox.TextChanged += new System.EventHandler(this.BemerkungTextBoxTextChanged);
      // 
      // volltextSearchFieldsGroupBox
      // 
      this.tableLayoutPanel4.SetColumnSpan(this.volltextSearchFieldsGroupBox, 4);
      this.volltextSearchFieldsGroupBox.Controls.Add(this.volltextTextBox);
      this.volltextSearchFieldsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.volltextSearchFieldsGroupBox.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.volltextSearchFieldsGroupBox.Location = new System.Drawing.Point(278, 5);
      this.volltextSearchFieldsGroupBox.Name = "volltextSearchFieldsGroupBox";
      this.tableLayoutPanel4.SetRowSpan(this.volltextSearchFieldsGroupBox, 3);
      this.volltextSearchFieldsGroupBox.Size = new System.Drawing.Size(332, 96);
      this.volltextSearchFieldsGroupBox.TabIndex = 7;
      this.volltextSearchFieldsGroupBox.TabStop = false;
      this.volltextSearchFieldsGroupBox.Text = "Volltext";
      // 
      // volltextTextBox
      // 
      this.volltextTextBox.BackColor = System.Drawing.Color.White;
      this.volltextTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.volltextTextBox.Location = new System.Drawing.Point(3, 16);
      this.volltextTextBox.Name = "volltextTextBox";
      this.volltextTextBox.Size = new System.Drawing.Size(326, 77);
      this.volltextTextBox.TabIndex = 7;
      this.volltextTextBox.Text = "";
      this.volltextTextBox.TextChanged += new System.EventHandler(this.VolltextTextBoxTextChanged);
      // 
      // arpSearchFieldsGroupBox
      // 
      this.tableLayoutPanel4.SetColumnSpan(this.arpSearchFieldsGroupBox, 4);
      this.arpSearchFieldsGroupBox.Controls.Add(this.tableLayoutPanel5);
      this.arpSearchFieldsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.arpSearchFieldsGroupBox.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.arpSearchFieldsGroupBox.Location = new System.Drawing.Point(278, 109);
      this.arpSearchFieldsGroupBox.MaximumSize = new System.Drawing.Size(332, 99);
      this.arpSearchFieldsGroupBox.MinimumSize = new System.Drawing.Size(332, 99);
      this.arpSearchFieldsGroupBox.Name = "arpSearchFieldsGroupBox";
      this.tableLayoutPanel4.SetRowSpan(this.arpSearchFieldsGroupBox, 3);
      this.arpSearchFieldsGroupBox.Size = new System.Drawing.Size(332, 99);
      this.arpSearchFieldsGroupBox.TabIndex = 8;
      this.arpSearchFieldsGroupBox.TabStop = false;
      this.arpSearchFieldsGroupBox.Text = "Ablagerahmenplan";
      // 
      // tableLayoutPanel5
      // 
      this.tableLayoutPanel5.ColumnCount = 2;
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel5.Controls.Add(this.bereichLabel, 0, 1);
      this.tableLayoutPanel5.Controls.Add(this.registerComboBox, 1, 5);
      this.tableLayoutPanel5.Controls.Add(this.registerLabel, 0, 5);
      this.tableLayoutPanel5.Controls.Add(this.ordnerComboBox, 1, 3);
      this.tableLayoutPanel5.Controls.Add(this.ordnerLabel, 0, 3);
      this.tableLayoutPanel5.Controls.Add(this.bereichComboBox, 1, 1);
      this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      this.tableLayoutPanel5.RowCount = 7;
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
      this.tableLayoutPanel5.Size = new System.Drawing.Size(326, 80);
      this.tableLayoutPanel5.TabIndex = 11;
      // 
      // bereichLabel
      // 
      this.bereichLabel.AutoSize = true;
      this.bereichLabel.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.bereichLabel.Location = new System.Drawing.Point(3, 3);
      this.bereichLabel.MinimumSize = new System.Drawing.Size(43, 13);
      this.bereichLabel.Name = "bereichLabel";
      this.bereichLabel.Size = new System.Drawing.Size(43, 13);
      this.bereichLabel.TabIndex = 3;
      this.bereichLabel.Text = "Bereich";
      // 
      // registerComboBox
      // 
      this.registerComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.registerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.registerComboBox.FormattingEnabled = true;
      this.registerComboBox.Location = new System.Drawing.Point(87, 56);
      this.registerComboBox.MinimumSize = new System.Drawing.Size(236, 0);
      this.registerComboBox.Name = "registerComboBox";
      this.registerComboBox.Size = new System.Drawing.Size(236, 21);
      this.registerComboBox.TabIndex = 10;
      this.registerComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedRegister);
      this.registerComboBox.TextChanged += new System.EventHandler(this.SetSelectedRegister);
      this.registerComboBox.Leave += new System.EventHandler(this.SetSelectedRegister);
      // 
      // registerLabel
      // 
      this.registerLabel.AutoSize = true;
      this.registerLabel.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.registerLabel.Location = new System.Drawing.Point(3, 53);
      this.registerLabel.MinimumSize = new System.Drawing.Size(46, 13);
      this.registerLabel.Name = "registerLabel";
      this.registerLabel.Size = new System.Drawing.Size(46, 13);
      this.registerLabel.TabIndex = 5;
      this.registerLabel.Text = "Register";
      // 
      // ordnerComboBox
      // 
      this.ordnerComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.ordnerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ordnerComboBox.FormattingEnabled = true;
      this.ordnerComboBox.Location = new System.Drawing.Point(87, 31);
      this.ordnerComboBox.MinimumSize = new System.Drawing.Size(236, 0);
      this.ordnerComboBox.Name = "ordnerComboBox";
      this.ordnerComboBox.Size = new System.Drawing.Size(236, 21);
      this.ordnerComboBox.TabIndex = 9;
      this.ordnerComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedOrdner);
      this.ordnerComboBox.TextChanged += new System.EventHandler(this.SetSelectedOrdner);
      this.ordnerComboBox.Leave += new System.EventHandler(this.SetSelectedOrdner);
      // 
      // ordnerLabel
      // 
      this.ordnerLabel.AutoSize = true;
      this.ordnerLabel.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.ordnerLabel.Location = new System.Drawing.Point(3, 28);
      this.ordnerLabel.MinimumSize = new System.Drawing.Size(39, 13);
      this.ordnerLabel.Name = "ordnerLabel";
      this.ordnerLabel.Size = new System.Drawing.Size(39, 13);
      this.ordnerLabel.TabIndex = 4;
      this.ordnerLabel.Text = "Ordner";
      // 
      // bereichComboBox
      // 
      this.bereichComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.bereichComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.bereichComboBox.FormattingEnabled = true;
      this.bereichComboBox.Location = new System.Drawing.Point(87, 6);
      this.bereichComboBox.MinimumSize = new System.Drawing.Size(236, 0);
      this.bereichComboBox.Name = "bereichComboBox";
      this.bereichComboBox.Size = new System.Drawing.Size(236, 21);
      this.bereichComboBox.TabIndex = 8;
      this.bereichComboBox.SelectedIndexChanged += new System.EventHandler(this.SetSelectedBereich);
      this.bereichComboBox.TextChanged += new System.EventHandler(this.SetSelectedBereich);
      this.bereichComboBox.Leave += new System.EventHandler(this.SetSelectedBereich);
      // 
      // buttonClearSearchFields
      // 
      this.buttonClearSearchFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonClearSearchFields.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClearSearchFields.Location = new System.Drawing.Point(505, 213);
      this.buttonClearSearchFields.MaximumSize = new System.Drawing.Size(108, 37);
      this.buttonClearSearchFields.MinimumSize = new System.Drawing.Size(108, 37);
      this.buttonClearSearchFields.Name = "buttonClearSearchFields";
      this.buttonClearSearchFields.Size = new System.Drawing.Size(108, 37);
      this.buttonClearSearchFields.TabIndex = 12;
      this.buttonClearSearchFields.Text = "Suchfelder leeren";
      this.buttonClearSearchFields.UseVisualStyleBackColor = true;
      this.buttonClearSearchFields.Click += new System.EventHandler(this.ButtonClearSearchFieldsClick);
      // 
      // buttonSearchConditionsOpen
      // 
      this.buttonSearchConditionsOpen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSearchConditionsOpen.Enabled = false;
      this.buttonSearchConditionsOpen.Location = new System.Drawing.Point(392, 258);
      this.buttonSearchConditionsOpen.MaximumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsOpen.MinimumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsOpen.Name = "buttonSearchConditionsOpen";
      this.tableLayoutPanel4.SetRowSpan(this.buttonSearchConditionsOpen, 2);
      this.buttonSearchConditionsOpen.Size = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsOpen.TabIndex = 15;
      this.buttonSearchConditionsOpen.Text = "Suchbedingungen öffnen";
      this.buttonSearchConditionsOpen.UseVisualStyleBackColor = true;
      this.buttonSearchConditionsOpen.Click += new System.EventHandler(this.buttonSearchConditionsOpen_Click);
      // 
      // buttonStartSearch
      // 
      this.buttonStartSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonStartSearch.Location = new System.Drawing.Point(392, 213);
      this.buttonStartSearch.MaximumSize = new System.Drawing.Size(108, 37);
      this.buttonStartSearch.MinimumSize = new System.Drawing.Size(108, 37);
      this.buttonStartSearch.Name = "buttonStartSearch";
      this.buttonStartSearch.Size = new System.Drawing.Size(108, 37);
      this.buttonStartSearch.TabIndex = 11;
      this.buttonStartSearch.Text = "Suchen";
      this.buttonStartSearch.UseVisualStyleBackColor = true;
      this.buttonStartSearch.Click += new System.EventHandler(this.MainFormMenuStripStartSearchAndClick);
      // 
      // label1
      // 
      this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.label1.AutoSize = true;
      this.tableLayoutPanel4.SetColumnSpan(this.label1, 2);
      this.label1.Location = new System.Drawing.Point(272, 280);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(0, 13);
      this.label1.TabIndex = 13;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.documentDateTimePicker);
      this.groupBox1.Location = new System.Drawing.Point(3, 213);
      this.groupBox1.MaximumSize = new System.Drawing.Size(265, 44);
      this.groupBox1.MinimumSize = new System.Drawing.Size(265, 44);
      this.groupBox1.Name = "groupBox1";
      this.tableLayoutPanel4.SetRowSpan(this.groupBox1, 2);
      this.groupBox1.Size = new System.Drawing.Size(265, 44);
      this.groupBox1.TabIndex = 6;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Dokumentdatum";
      // 
      // documentDateTimePicker
      // 
      this.documentDateTimePicker.Checked = false;
      this.documentDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
      this.documentDateTimePicker.Location = new System.Drawing.Point(3, 16);
      this.documentDateTimePicker.MaximumSize = new System.Drawing.Size(256, 21);
      this.documentDateTimePicker.MinimumSize = new System.Drawing.Size(256, 21);
      this.documentDateTimePicker.Name = "documentDateTimePicker";
      this.documentDateTimePicker.ShowCheckBox = true;
      this.documentDateTimePicker.Size = new System.Drawing.Size(256, 21);
      this.documentDateTimePicker.TabIndex = 6;
      this.documentDateTimePicker.ValueChanged += new System.EventHandler(this.DocumentDateTimePickerValueChanged);
      // 
      // buttonSearchConditionsDelete
      // 
      this.buttonSearchConditionsDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSearchConditionsDelete.Enabled = false;
      this.buttonSearchConditionsDelete.Location = new System.Drawing.Point(505, 258);
      this.buttonSearchConditionsDelete.MaximumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsDelete.MinimumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsDelete.Name = "buttonSearchConditionsDelete";
      this.tableLayoutPanel4.SetRowSpan(this.buttonSearchConditionsDelete, 2);
      this.buttonSearchConditionsDelete.Size = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsDelete.TabIndex = 16;
      this.buttonSearchConditionsDelete.Text = "Suchbedingungen löschen";
      this.buttonSearchConditionsDelete.UseVisualStyleBackColor = true;
      this.buttonSearchConditionsDelete.Click += new System.EventHandler(this.buttonSearchConditionsDelete_Click);
      // 
      // buttonSearchConditionsSave
      // 
      this.buttonSearchConditionsSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSearchConditionsSave.Enabled = false;
      this.buttonSearchConditionsSave.Location = new System.Drawing.Point(279, 258);
      this.buttonSearchConditionsSave.MaximumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsSave.MinimumSize = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsSave.Name = "buttonSearchConditionsSave";
      this.tableLayoutPanel4.SetRowSpan(this.buttonSearchConditionsSave, 2);
      this.buttonSearchConditionsSave.Size = new System.Drawing.Size(108, 37);
      this.buttonSearchConditionsSave.TabIndex = 14;
      this.buttonSearchConditionsSave.Text = "Suchbedingungen speichern";
      this.buttonSearchConditionsSave.UseVisualStyleBackColor = true;
      this.buttonSearchConditionsSave.Click += new System.EventHandler(this.buttonSearchConditionsSave_Click);
      // 
      // mainFormProgressBar
      // 
      this.mainFormProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mainFormProgressBar.Location = new System.Drawing.Point(0, 709);
      this.mainFormProgressBar.Margin = new System.Windows.Forms.Padding(0);
      this.mainFormProgressBar.Name = "mainFormProgressBar";
      this.mainFormProgressBar.Size = new System.Drawing.Size(1327, 21);
      this.mainFormProgressBar.TabIndex = 4;
      // 
      // backgroundWorkerReadData
      // 
      this.backgroundWorkerReadData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerReadDataDoWork);
      this.backgroundWorkerReadData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerReadDataRunWorkerCompleted);
      // 
      // ultraGrid
      // 
      appearance14.BackColor = System.Drawing.SystemColors.Window;
      appearance14.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.ultraGrid.DisplayLayout.Appearance = appearance14;
      this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance15.BackColor = System.Drawing.SystemColors.Control;
      appearance15.BackColor2 = System.Drawing.SystemColors.Control;
      appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance15.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance15;
      appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
      this.ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraGrid.DisplayLayout.GroupByBox.Prompt = "Gruppierfeld: Spaltenüberschrift(en) hier hineinziehen.";
      appearance17.BackColor = System.Drawing.SystemColors.Control;
      appearance17.BackColor2 = System.Drawing.SystemColors.Control;
      appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance17.ForeColor = System.Drawing.Color.DimGray;
      this.ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance17;
      this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
      this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
      appearance18.BackColor = System.Drawing.SystemColors.Window;
      appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance18;
      appearance19.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance19.ForeColor = System.Drawing.Color.Black;
      this.ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance19;
      this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
      this.ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
      this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance20.BackColor = System.Drawing.SystemColors.Window;
      this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance20;
      appearance21.BorderColor = System.Drawing.Color.Silver;
      appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance21;
      this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
      appearance22.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance22.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.None;
      appearance22.BorderColor = System.Drawing.SystemColors.Window;
      this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance22;
      appearance23.TextHAlignAsString = "Left";
      this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance23;
      this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance24.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
      this.ultraGrid.DisplayLayout.Override.RowAlternateAppearance = appearance24;
      appearance25.BackColor = System.Drawing.SystemColors.Window;
      appearance25.BorderColor = System.Drawing.Color.Silver;
      this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance25;
      this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
      this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
      this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
      this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
      appearance26.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance26;
      this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraGrid.Location = new System.Drawing.Point(0, 0);
      this.ultraGrid.Name = "ultraGrid";
      this.ultraGrid.Size = new System.Drawing.Size(437, 385);
      this.ultraGrid.TabIndex = 0;
      this.ultraGrid.Text = "ultraGrid1";
      this.ultraGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
      this.ultraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid_AfterSelectChange);
      this.ultraGrid.BeforeColumnChooserDisplayed += new Infragistics.Win.UltraWinGrid.BeforeColumnChooserDisplayedEventHandler(this.ultraGrid_BeforeColumnChooserDisplayed);
      this.ultraGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_MouseDown);
      // 
      // FilterPanel
      // 
      this.FilterPanel.Controls.Add(this.tableLayoutPanel4);
      this.FilterPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.FilterPanel.Location = new System.Drawing.Point(0, 0);
      this.FilterPanel.Name = "FilterPanel";
      this.FilterPanel.Size = new System.Drawing.Size(615, 300);
      this.FilterPanel.TabIndex = 0;
      // 
      // MainPanel
      // 
      this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MainPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.MainPanel.Location = new System.Drawing.Point(0, 24);
      this.MainPanel.Name = "MainPanel";
      this.MainPanel.Panel1.Controls.Add(this.ResultPanel);
      this.MainPanel.Panel1.Controls.Add(this.FilterPanel);
      this.MainPanel.Panel1MinSize = 615;
      this.MainPanel.Panel2.Controls.Add(this.DocumentLoadStatusPanel);
      this.MainPanel.Panel2.Controls.Add(this.DetailTabControl);
      this.MainPanel.Size = new System.Drawing.Size(1327, 685);
      this.MainPanel.SplitterDistance = 615;
      this.MainPanel.TabIndex = 15;
      // 
      // ResultPanel
      // 
      this.ResultPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ResultPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.ResultPanel.Location = new System.Drawing.Point(0, 300);
      this.ResultPanel.Name = "ResultPanel";
      this.ResultPanel.Panel1.Controls.Add(this.ultraGrid);
      this.ResultPanel.Panel2.Controls.Add(this.documentStructureTreeView);
      this.ResultPanel.Size = new System.Drawing.Size(615, 385);
      this.ResultPanel.SplitterDistance = 437;
      this.ResultPanel.TabIndex = 1;
      // 
      // DocumentLoadStatusPanel
      // 
      this.DocumentLoadStatusPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.DocumentLoadStatusPanel.BackColor = System.Drawing.Color.FromArgb(180, 220, 105);
      this.DocumentLoadStatusPanel.Controls.Add(this.InnerStatusPanel);
      this.DocumentLoadStatusPanel.Location = new System.Drawing.Point(190, 300);
      this.DocumentLoadStatusPanel.Name = "DocumentLoadStatusPanel";
      this.DocumentLoadStatusPanel.Padding = new System.Windows.Forms.Padding(3);
      this.DocumentLoadStatusPanel.Size = new System.Drawing.Size(320, 100);
      this.DocumentLoadStatusPanel.TabIndex = 5;
      this.DocumentLoadStatusPanel.Visible = false;
      // 
      // InnerStatusPanel
      // 
      this.InnerStatusPanel.BackColor = System.Drawing.Color.White;
      this.InnerStatusPanel.Controls.Add(this.label4);
      this.InnerStatusPanel.Controls.Add(this.pictureBox1);
      this.InnerStatusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.InnerStatusPanel.Location = new System.Drawing.Point(3, 3);
      this.InnerStatusPanel.Margin = new System.Windows.Forms.Padding(5);
      this.InnerStatusPanel.Name = "InnerStatusPanel";
      this.InnerStatusPanel.Size = new System.Drawing.Size(314, 94);
      this.InnerStatusPanel.TabIndex = 4;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Georgia", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.label4.Location = new System.Drawing.Point(81, 45);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(224, 18);
      this.label4.TabIndex = 3;
      this.label4.Text = "Dokument wird geladen ...";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::PeldeRel.MobileClient.Presentation.Properties.Resources.Working_Image;
      this.pictureBox1.InitialImage = global::PeldeRel.MobileClient.Presentation.Properties.Resources.Working_Image;
      this.pictureBox1.Location = new System.Drawing.Point(16, 29);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(59, 43);
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      // 
      // documentStructureTreeView
      // 
      this.documentStructureTreeView.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
      this.documentStructureTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.documentStructureTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
      this.documentStructureTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.documentStructureTreeView.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
      this.documentStructureTreeView.HotTracking = true;
      this.documentStructureTreeView.Location = new System.Drawing.Point(0, 0);
      this.documentStructureTreeView.Name = "documentStructureTreeView";
      this.documentStructureTreeView.Size = new System.Drawing.Size(174, 385);
      this.documentStructureTreeView.Sorted = true;
      this.documentStructureTreeView.TabIndex = 14;
      this.documentStructureTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DocumentStructureTreeViewAfterSelect);
      this.documentStructureTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.DocumentStructureTreeViewNodeMouseClick);
      // 
      // GDViewControl
      // 
      this.GDViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GDViewControl.FullScreenButtonVisible = true;
      this.GDViewControl.Location = new System.Drawing.Point(0, 0);
      this.GDViewControl.Name = "GDViewControl";
      this.GDViewControl.Size = new System.Drawing.Size(700, 676);
      this.GDViewControl.TabIndex = 0;
      // 
      // WebDocumentViewControl
      // 
      this.WebDocumentViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WebDocumentViewControl.FullScreenButtonVisible = false;
      this.WebDocumentViewControl.Location = new System.Drawing.Point(0, 0);
      this.WebDocumentViewControl.Name = "WebDocumentViewControl";
      this.WebDocumentViewControl.Size = new System.Drawing.Size(700, 676);
      this.WebDocumentViewControl.TabIndex = 0;
      // 
      // TorderelMobileView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.ClientSize = new System.Drawing.Size(1327, 730);
      this.Controls.Add(this.MainPanel);
      this.Controls.Add(this.mainFormMenuStrip);
      this.Controls.Add(this.mainFormProgressBar);
      this.MainMenuStrip = this.mainFormMenuStrip;
      this.MinimumSize = new System.Drawing.Size(1024, 768);
      this.Name = "TorderelMobileView";
      this.Text = "TORDEREL DMS Export V1.5";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TorderelMobileViewFormClosing);
      this.mainFormMenuStrip.ResumeLayout(false);
      this.mainFormMenuStrip.PerformLayout();
      this.DetailTabControl.ResumeLayout(false);
      this.GDViewerPanel.ResumeLayout(false);
      this.BrowserPanel.ResumeLayout(false);
      this.RevisionPanel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.RevisionDataGrid)).EndInit();
      this.tableLayoutPanel6.ResumeLayout(false);
      this.tableLayoutPanel6.PerformLayout();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel4.PerformLayout();
      this.mandantSearchFieldsGroup.ResumeLayout(false);
      this.auftragGroupBox.ResumeLayout(false);
      this.aktenSearchFieldsGroupBox.ResumeLayout(false);
      this.bemerkungSearchFieldGroupBox.ResumeLayout(false);
      this.bemerkungSearchFieldGroupBox.PerformLayout();
      this.volltextSearchFieldsGroupBox.ResumeLayout(false);
      this.arpSearchFieldsGroupBox.ResumeLayout(false);
      this.tableLayoutPanel5.ResumeLayout(false);
      this.tableLayoutPanel5.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
      this.FilterPanel.ResumeLayout(false);
      this.FilterPanel.PerformLayout();
      this.MainPanel.Panel1.ResumeLayout(false);
      this.MainPanel.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).EndInit();
      this.MainPanel.ResumeLayout(false);
      this.ResultPanel.Panel1.ResumeLayout(false);
      this.ResultPanel.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ResultPanel)).EndInit();
      this.ResultPanel.ResumeLayout(false);
      this.DocumentLoadStatusPanel.ResumeLayout(false);
      this.InnerStatusPanel.ResumeLayout(false);
      this.InnerStatusPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// A status panel, not a window. Show records the focused control and makes the panel visible.
    /// Close hides it and gives focus back to the recorded control.
    /// </summary>
    private class LoadDialog
    {
      private Form ParentForm { get; }
      private Control StatusControl { get; }
      public Control LastFocusedControl { get; set; }

      public LoadDialog(Form parentForm, Control statusControl)
      {
        this.ParentForm = parentForm;
        this.StatusControl = statusControl;
      }

      public void Show()
      {
        // The focused control is captured before the panel appears, so focus can be restored to it
        // afterwards.
        this.LastFocusedControl = FindFocusedControl(this.ParentForm);
        this.StatusControl.Visible = true;
      }

      public void Close()
      {
        this.StatusControl.Visible = false;
        // LastFocusedControl may be null, for example when nothing had focus, and then no focus
        // change happens.
        this.LastFocusedControl?.Focus();
      }

      /// <summary>
      /// Returns a direct child whose Focused is true. Otherwise it searches each child's subtree
      /// in order and returns the first hit, or null when no control in the container has focus.
      /// </summary>
      public static Control FindFocusedControl(Control container)
      {
        foreach (Control control in container.Controls.Cast<Control>().Where(c => c.Focused))
        {
          return control;
        }

        return container.Controls.Cast<Control>().Select(FindFocusedControl).FirstOrDefault(c => c != null);
      }
    }
  }
}
