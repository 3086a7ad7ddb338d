/*
 * Shows the filing structure as a three-level grid bound to the controller's area collection and
 * connects its menus, links and export button to the controller. The controller arrives through
 * the CreateNew property, whose setter subscribes to its PropertyChanged event. OnLoad then reads
 * the controller's WorkItem and action sources, so the controller must be set before the control
 * loads. Each selection change snapshots the grid layout and expanded group rows. When the
 * controller reports a refill, those snapshots are reapplied so the user's layout survives a
 * reload.
 */
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.AblagestrukturView")]
    public class AblagestrukturView : UserControl
    {
        /// <summary>
        /// Resolved lazily by GridPresentation on first use.
        /// </summary>
        private IGridPresentation gridPresentation;
        private AblagestrukturViewController controller;
        /// <summary>
        /// Last selection reported by the grid; written only in ExtendedGridArpSelectionChanged.
        /// </summary>
        private GridSelection selection;
        /// <summary>
        /// Null until the first selection change; restored after each refill of the collection.
        /// </summary>
        private ExpandedGroupByRowsSettings expandedGroupByRowsSettings;
        private GridSettings gridSettings;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private ExtendedLabel extendedLabel1;
        private TableLayoutPanel tableLayoutPanelGrid;
        private ExtendedGrid extendedGridArp;
        private ExtendedLinkLabel lnkNewEditBereich;
        private ExtendedLinkLabel lnkNewEditOrdner;
        private ExtendedLinkLabel lnkNewEditRegister;
        private Button btnExcel;

        /// <summary>
        /// The first access fetches the service from the controller's WorkItem and caches it, so
        /// Controller must already be set.
        /// </summary>
        public IGridPresentation GridPresentation => gridPresentation ?? (gridPresentation = this.Controller.WorkItem.Services.Get<IGridPresentation>());

        [CreateNew]
        public AblagestrukturViewController Controller
        {
            get
            {
                return controller;
            }

            set
            {
                controller = value;
                // Dereferences value, so assigning null throws; the handler is added on every
                // assignment and is not removed here.
                controller.PropertyChanged += ControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Eigenschaften des Controllers wurden geändert
        /// </summary>
        private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // ARP-Grid wurde befüllt
            if (e.PropertyName == "ARPBereichCollectionChanged")
            {
                Focus();
                // Gespeicherte Gridsettings laden
                if (expandedGroupByRowsSettings != null)
                    extendedGridArp.LoadExpandedGroupByRows(expandedGroupByRowsSettings);
                // Both snapshots are null before any selection, so the first fill keeps the grid's
                // default layout.
                if (gridSettings != null)
                    extendedGridArp.LoadSettings(extendedGridArp, gridSettings);
            }
        }

        /// <summary>
        /// Das UserControl AblagestrukturView wird geladen (und angezeigt).
        /// Menüleisten zuordnen und initiale Excesstabelle füllen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Menu setup and data binding happen only once the grid's handle exists; otherwise the
            // grid stays unbound here.
            if (extendedGridArp.Created)
            {
                // WorkItem für Ressource auflösen
                extendedGridArp.OwnerWorkItem = this.Controller.WorkItem;

                ICommandBarHost ctxMenueHost = extendedGridArp.CommandBarHost;
                // The key given here must equal BodyContextMenuKey below, or the grid finds no
                // body menu.
                var bodyContextMenue = ctxMenueHost.AddNewControlTemplate("bodyContextMenu", "bodyContextMenu", CommandBarControlTemplateStyle.Popup);
                var editEntryAction = extendedGridArp.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.AblagestrukturEditEntryAction", "Bearbeiten");
                var deleteEntryAction = extendedGridArp.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.AblagestrukturDeleteEntryAction", "Löschen");
                bodyContextMenue.AddControlTemplate(editEntryAction);
                bodyContextMenue.AddControlTemplate(deleteEntryAction);
                extendedGridArp.BodyContextMenuKey = "bodyContextMenu";

                var headerContextMenue = ctxMenueHost.GetControlTemplate("Torderel.Framework.Windows.Controls.GridHeaderContextMenu");
                // First() throws InvalidOperationException if an entry is absent, so the header
                // menu must contain all four removed entries.
                headerContextMenue.RemoveControlTemplate(headerContextMenue.ControlTemplates.Where(x => x.Name == "Torderel.Framework.Windows.Controls.HideColumn").First());
                headerContextMenue.RemoveControlTemplate(headerContextMenue.ControlTemplates.Where(x => x.Name == "Torderel.Framework.Windows.Controls.GroupBy").First());
                headerContextMenue.RemoveControlTemplate(headerContextMenue.ControlTemplates.Where(x => x.Name == "Torderel.Framework.Windows.Controls.GroupByBox").First());
                headerContextMenue.RemoveControlTemplate(headerContextMenue.ControlTemplates.Where(x => x.Name == typeof(GridSettings).FullName).First());

                // Bound after the menus are built, which raises InitializeLayout and formats the
                // bands.
                extendedGridArp.DataSource = Controller.ArpBereichCollection;
            }

            #region Aktionen den Menü Commandable Objekten zusammenführen
            // Ties the action to the link's LinkClicked event; if no action source is found, the
            // link stays inert without error.
            var actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichAction");
            if (actionSource != null)
                actionSource.AddNewActionTargetBinding(lnkNewEditBereich, nameof(lnkNewEditBereich.LinkClicked));

            actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerAction");
            if (actionSource != null)
                actionSource.AddNewActionTargetBinding(lnkNewEditOrdner, nameof(lnkNewEditOrdner.LinkClicked));

            actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterAction");
            if (actionSource != null)
                actionSource.AddNewActionTargetBinding(lnkNewEditRegister, nameof(lnkNewEditRegister.LinkClicked));
            #endregion
        }

        /// <summary>
        /// Ersteller eines neuen AblagestrukturView wird aufgerufen
        /// </summary>
        public AblagestrukturView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selektion im extendedGridArp geändert
        /// </summary>
        private void ExtendedGridArpSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selection = e.Selection;
            // gridSettings bekanntgeben
            gridSettings = (GridSettings)extendedGridArp.SaveSettings(extendedGridArp);
            // A Copy of the settings is kept rather than the object SaveSettings returned.
            gridSettings = gridSettings.Copy();
            expandedGroupByRowsSettings = extendedGridArp.SaveExpandedGroupByRows();

            // With zero or several rows selected, the previously published row stays in WorkItem
            // state unchanged.
            if (selection.Rows.Count == 1)
            {
                Controller.WorkItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] = selection.Rows[0];
            }
        }

        /// <summary>
        /// Exportbutton wurde geklickt.
        /// Die Ablagestruktur wird nach Excel exportiert.
        /// </summary>
        private void BtnExcelClick(object sender, EventArgs e)
        {
            // Excel is assumed installed when its ProgID key exists under HKEY_CLASSES_ROOT;
            // otherwise message DMS90015 is shown.
            bool excelInstalled;
            using (RegistryKey excelKey = Registry.ClassesRoot.OpenSubKey("Excel.Application"))
                excelInstalled = excelKey != null;
            if (excelInstalled)
            {
                // Each COM object is held in its own variable so that the finally block can
                // release it.
                Microsoft.Office.Interop.Excel.Application excelApp = null;
                Microsoft.Office.Interop.Excel.Workbooks excelWorkbooks = null;
                Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
                Microsoft.Office.Interop.Excel.Sheets excelSheets = null;
                Microsoft.Office.Interop.Excel.Worksheet excelWorksheet = null;
                Microsoft.Office.Interop.Excel.Range excelRange = null;

                try
                {
                    excelApp = new Microsoft.Office.Interop.Excel.Application();
                    // Excel stays hidden while filling; finally makes it visible even after a
                    // failure, leaving the workbook open to the user.
                    excelApp.Visible = false;
                    excelWorkbooks = excelApp.Workbooks;
                    excelWorkbook = excelWorkbooks.Add();
                    excelSheets = excelWorkbook.Sheets;
                    // A null collection yields a workbook with only Excel's default sheets.
                    if (Controller.ArpBereichCollection != null)
                    {
                        foreach (IArpBereich arpBereich in Controller.ArpBereichCollection)
                        {
                            if (excelRange != null)
                            {
                                Marshal.FinalReleaseComObject(excelRange);
                                excelRange = null;
                            }
                            if (excelWorksheet != null)
                            {
                                Marshal.FinalReleaseComObject(excelWorksheet);
                                excelWorksheet = null;
                            }
                            // With no position given, Excel inserts the new sheet before the
                            // active one, so later areas appear left of earlier ones.
                            excelWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelSheets.Add();
                            // Every character outside letters, digits, space, period, semicolon,
                            // comma, underscore and hyphen becomes an underscore, e.g. "Akten/2"
                            // becomes "Akten_2". Names Excel still rejects raise a COMException
                            // that is handled below.
                            excelWorksheet.Name = Regex.Replace(arpBereich.NameDms, "[^0-9a-zA-Z .;.,_-]", "_");
                            // 1-based column for the next folder; each folder takes one column.
                            int tabeCol = 1;
                            Microsoft.Office.Interop.Excel.Range excelRows = excelWorksheet.Rows;
                            excelRange = (Microsoft.Office.Interop.Excel.Range)excelRows[1];
                            Marshal.FinalReleaseComObject(excelRows);
                            Microsoft.Office.Interop.Excel.Range excelEntireRow = excelRange.EntireRow;
                            Microsoft.Office.Interop.Excel.Font excelFont = excelEntireRow.Font;
                            excelFont.Bold = true;
                            Marshal.FinalReleaseComObject(excelFont);
                            Marshal.FinalReleaseComObject(excelEntireRow);
                            foreach (IArpOrdner arpOrdner in arpBereich.Ordner)
                            {
                                // The folder name goes in header row 1, and tabeCol then moves
                                // past it, so tabeCol - 1 is this folder's column in the inner
                                // loop.
                                Microsoft.Office.Interop.Excel.Range excelCells = excelWorksheet.Cells;
                                excelCells[1, tabeCol] = arpOrdner.Name;
                                tabeCol += 1;

                                // Tabs fill the folder's column downward from row 2.
                                int tableRow = 2;
                                foreach (IArpRegister arpRegister in arpOrdner.Register)
                                {
                                    excelCells[tableRow, tabeCol - 1] = arpRegister.Name;
                                    tableRow += 1;
                                }

                                // Here tabeCol is one past the last used column, so after the
                                // second folder it is 3 and the range is "A:C". AutoFit runs after
                                // every folder over all columns so far.
                                string excelHeadLine = IntConvertToExcelHeadLine(tabeCol);
                                Marshal.FinalReleaseComObject(excelCells);
                                Microsoft.Office.Interop.Excel.Range excelColumns = excelWorksheet.Columns;
                                Marshal.FinalReleaseComObject(excelRange);
                                excelRange = null;
                                excelRange = (Microsoft.Office.Interop.Excel.Range)excelColumns["A:" + excelHeadLine];
                                Marshal.FinalReleaseComObject(excelColumns);
                                Microsoft.Office.Interop.Excel.Range excelRangeColumns = excelRange.Columns;
                                excelRangeColumns.AutoFit();
                                Marshal.FinalReleaseComObject(excelRangeColumns);
                            }
                        }
                    }
                }
                catch (COMException)
                {
                    // Any COM failure during the fill shows DMS90014; the partly built workbook is
                    // still displayed by finally.
                    Controller.WorkItem.Services.Get<IMessageManager>()
                        .Show(Controller.WorkItem, "DMS90014");
                }
                finally
                {
                    // References are released from inner objects to outer ones, and the
                    // application is released last; FinalReleaseComObject drops each wrapper's
                    // reference count to zero.
                    if (excelApp != null)
                    {
                        excelApp.Visible = true;
                        if (excelRange != null)
                            Marshal.FinalReleaseComObject(excelRange);
                        if (excelWorksheet != null)
                            Marshal.FinalReleaseComObject(excelWorksheet);
                        if (excelWorkbook != null)
                            Marshal.FinalReleaseComObject(excelWorkbook);
                        if (excelSheets != null)
                            Marshal.FinalReleaseComObject(excelSheets);
                        if (excelWorkbooks != null)
                            Marshal.FinalReleaseComObject(excelWorkbooks);
                        Marshal.FinalReleaseComObject(excelApp);
                    }
                }
            }
            else
            {
                IMessageManager messageManager = Controller.WorkItem.Services.Get<IMessageManager>();
                // Unlike the catch path, this path shows the message only if the service is
                // available.
                if (messageManager != null)
                    messageManager.Show(Controller.WorkItem, "DMS90015");
            }
        }

        /// <summary>
        /// Diese Funktion wandelt einen Excel-Spaltenzahl in die Excelspalten-Bezeichnung um.
        /// Bsp.: IntConvertToExcelHeadLine(5) liefert "E".
        /// Bsp.: IntConvertToExcelHeadLine(28) liefert "AB".
        /// Bsp.: IntConvertToExcelHeadLine(30) liefert "AD".
        /// </summary>
        /// <param name="colNumber">Excel-Spaltenzahl: Zahl größer als 0
        /// 1=>A, 2=>B, ... 26=>Z, 27=>AA, 28=>AB, 29=>AC, 30=>AD</param>
        /// <returns>Excel-Spaltenbezeichnung (abhängig von colNumber)</returns>
        private string IntConvertToExcelHeadLine(int colNumber)
        {
            // Letters are prepended, so the name builds from right to left.
            string excelHeadLine = "";

            if (colNumber > 26)
            {
                do
                {
                    // DivRem returns the quotient and sets result to the remainder. For 28:
                    // quotient 1, remainder 2 gives "B", then colNumber 1 adds "A" for "AB".
                    var colNumberMod = Math.DivRem(colNumber, 26, out int result);
                    // A remainder of 0 means the letter is Z and the quotient is one too high. For
                    // 52: quotient 2, remainder 0 becomes 1 and 26, giving "Z", then "A", for
                    // "AZ".
                    if (result == 0)
                    {
                        colNumberMod -= 1;
                        result = 26;
                    }
                    // Adding 64 maps 1 to 26 onto the code points of A to Z.
                    excelHeadLine = Char.ConvertFromUtf32(result + 64) + excelHeadLine;
                    colNumber = colNumberMod;
                }
                while (colNumber > 26);
            }
            // The remaining value of 1 to 26 gives the leading letter; values below 1 yield no
            // letter at all.
            excelHeadLine = Char.ConvertFromUtf32(colNumber + 64) + excelHeadLine;

            return excelHeadLine;
        }

        /// <summary>
        /// Event Initialize-Layout wird ausgelöst
        /// Layout-Attribute für den extended-Grid setzen
        /// </summary>
        private void ExtendedGridArpInitializeLayout(object sender, EventArgs e)
        {
            // Each band depth is formatted with its item type: areas at the root, folders at depth
            // 1 and tabs at depth 2.
            GridPresentation.FormatGrid(extendedGridArp, typeof(IArpBereich));
            GridPresentation.FormatGrid(extendedGridArp, typeof(IArpOrdner), 1);
            GridPresentation.FormatGrid(extendedGridArp, typeof(IArpRegister), 2);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The main panel stacks a 40-pixel header label, a 10-pixel spacer and the grid panel. The
        /// grid panel holds the three links on top, the grid spanning all columns, and the export
        /// button below. The handlers for selection, layout and export are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.extendedLabel1 = new ExtendedLabel();
            this.tableLayoutPanelGrid = new TableLayoutPanel();
            this.extendedGridArp = new ExtendedGrid();
            this.lnkNewEditBereich = new ExtendedLinkLabel();
            this.lnkNewEditOrdner = new ExtendedLinkLabel();
            this.lnkNewEditRegister = new ExtendedLinkLabel();
            this.btnExcel = new Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelGrid.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanelMain
            //
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGrid, 0, 2);
            this.tableLayoutPanelMain.Dock = DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new Size(658, 543);
            this.tableLayoutPanelMain.TabIndex = 0;
            //
            // extendedLabel1
            //
            this.extendedLabel1.BackColor = Color.FromArgb(228, 227, 226);
            this.extendedLabel1.Dock = DockStyle.Fill;
            this.extendedLabel1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.extendedLabel1.ForeColor = Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new Point(0, 0);
            this.extendedLabel1.Margin = new Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie die Ablagestruktur von TORDEREL DMS classic konfigurieren.";
            this.extendedLabel1.VerticalAlign = VerticalAlignment.Middle;
            //
            // tableLayoutPanelGrid
            //
            this.tableLayoutPanelGrid.ColumnCount = 3;
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelGrid.Controls.Add(this.extendedGridArp, 0, 1);
            this.tableLayoutPanelGrid.Controls.Add(this.lnkNewEditBereich, 0, 0);
            this.tableLayoutPanelGrid.Controls.Add(this.lnkNewEditOrdner, 1, 0);
            this.tableLayoutPanelGrid.Controls.Add(this.lnkNewEditRegister, 2, 0);
            this.tableLayoutPanelGrid.Controls.Add(this.btnExcel, 0, 2);
            this.tableLayoutPanelGrid.Dock = DockStyle.Fill;
            this.tableLayoutPanelGrid.Location = new Point(0, 50);
            this.tableLayoutPanelGrid.Margin = new Padding(0);
            this.tableLayoutPanelGrid.Name = "tableLayoutPanelGrid";
            this.tableLayoutPanelGrid.RowCount = 3;
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanelGrid.Size = new Size(658, 493);
            this.tableLayoutPanelGrid.TabIndex = 2;
            //
            // extendedGridArp
            //
            this.extendedGridArp.ActiveCell = null;
            this.extendedGridArp.ActiveRow = null;
            this.extendedGridArp.AlphaNumericComparisonMode = AlphaNumericComparisonMode.None;
            this.extendedGridArp.BodyContextMenuKey = null;
            this.extendedGridArp.CalcFrequency = CalcFrequency.Asynchronous;
            this.tableLayoutPanelGrid.SetColumnSpan(this.extendedGridArp, 3);
            this.extendedGridArp.CommandBarHost = null;
            this.extendedGridArp.DefaultSettings = null;
            this.extendedGridArp.DefaultSettingsContextKey = null;
            this.extendedGridArp.DeferredCalculationsEnabled = false;
            this.extendedGridArp.Dock = DockStyle.Fill;
            this.extendedGridArp.GotoSearchStrategy = null;
            this.extendedGridArp.GridSettingsChanged = false;
            this.extendedGridArp.GroupByRowContextMenuKey = null;
            this.extendedGridArp.HeaderContextMenuKey = null;
            this.extendedGridArp.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.extendedGridArp.Key = null;
            this.extendedGridArp.Location = new Point(0, 25);
            this.extendedGridArp.Margin = new Padding(0);
            this.extendedGridArp.Name = "extendedGridArp";
            this.extendedGridArp.NoDataPrompt = "Keine Daten vorhanden";
            this.extendedGridArp.OwnerWorkItem = null;
            this.extendedGridArp.PrintTorderelIcon = false;
            this.extendedGridArp.PrintFooter = false;
            this.extendedGridArp.PrintHeader = false;
            this.extendedGridArp.PrintOrientationLandscape = false;
            this.extendedGridArp.ResetColumnCaption = true;
            this.extendedGridArp.SelectedValue = null;
            this.extendedGridArp.SimpleSearchProvider = null;
            this.extendedGridArp.Size = new Size(658, 433);
            this.extendedGridArp.TabIndex = 0;
            this.extendedGridArp.UniversalLayoutGridSettings = null;
            this.extendedGridArp.UniversalLayoutGridSettingsContext = null;
            this.extendedGridArp.UseCalcManager = false;
            this.extendedGridArp.UseDefaultColors = true;
            this.extendedGridArp.ValueMember = null;
            this.extendedGridArp.SelectionChanged += ExtendedGridArpSelectionChanged;
            this.extendedGridArp.InitializeLayout += ExtendedGridArpInitializeLayout;
            //
            // lnkNewEditBereich
            //
            this.lnkNewEditBereich.DefaultImageType = DefaultImageType.New;
            this.lnkNewEditBereich.Dock = DockStyle.Fill;
            this.lnkNewEditBereich.HintContent = null;
            this.lnkNewEditBereich.Location = new Point(3, 3);
            this.lnkNewEditBereich.Name = "lnkNewEditBereich";
            this.lnkNewEditBereich.Size = new Size(114, 19);
            this.lnkNewEditBereich.TabIndex = 1;
            this.lnkNewEditBereich.TextContent = "Bereich anlegen";
            this.lnkNewEditBereich.TextContentFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lnkNewEditBereich.TextContentForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditBereich.TextContentHoverForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditBereich.UseDefaultImageContent = true;
            //
            // lnkNewEditOrdner
            //
            this.lnkNewEditOrdner.DefaultImageType = DefaultImageType.New;
            this.lnkNewEditOrdner.Dock = DockStyle.Fill;
            this.lnkNewEditOrdner.HintContent = null;
            this.lnkNewEditOrdner.Location = new Point(123, 3);
            this.lnkNewEditOrdner.Name = "lnkNewEditOrdner";
            this.lnkNewEditOrdner.Size = new Size(114, 19);
            this.lnkNewEditOrdner.TabIndex = 2;
            this.lnkNewEditOrdner.TextContent = "Ordner anlegen";
            this.lnkNewEditOrdner.TextContentFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lnkNewEditOrdner.TextContentForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditOrdner.TextContentHoverForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditOrdner.UseDefaultImageContent = true;
            //
            // lnkNewEditRegister
            //
            this.lnkNewEditRegister.DefaultImageType = DefaultImageType.New;
            this.lnkNewEditRegister.Dock = DockStyle.Fill;
            this.lnkNewEditRegister.HintContent = null;
            this.lnkNewEditRegister.Location = new Point(243, 3);
            this.lnkNewEditRegister.Name = "lnkNewEditRegister";
            this.lnkNewEditRegister.Size = new Size(412, 19);
            this.lnkNewEditRegister.TabIndex = 3;
            this.lnkNewEditRegister.TextContent = "Register anlegen";
            this.lnkNewEditRegister.TextContentFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lnkNewEditRegister.TextContentForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditRegister.TextContentHoverForeColor = Color.FromArgb(15, 15, 15);
            this.lnkNewEditRegister.UseDefaultImageContent = true;
            //
            // btnExcel
            //
            this.tableLayoutPanelGrid.SetColumnSpan(this.btnExcel, 2);
            this.btnExcel.Location = new Point(5, 463);
            this.btnExcel.Margin = new Padding(5, 5, 0, 0);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new Size(156, 23);
            this.btnExcel.TabIndex = 4;
            this.btnExcel.Text = "Ablagestruktur exportieren";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += BtnExcelClick;
            //
            // AblagestrukturView
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(243, 242, 239);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "AblagestrukturView";
            this.Size = new Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
