/*
 * A Windows Forms control, shown as a fixed-size modal dialog, that lists the saved filters from
 * Controller.FilterList in a grid and fills the placeholder texts of its labels with the old and
 * new status names. OnLoad picks one of three text variants from the flags IsFailed and
 * IsDeleteProcess and from whether FilterNewStatus is null. The print button starts a
 * PrintDocument whose PrintPage handler is called once per page. Between those calls the fields i
 * and seitenNummer carry the next row and the page number, and the click handler resets them
 * before each job. The help button opens a help link only if the help file is on disk and
 * otherwise shows a message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using ResourcesConfiguration = PeldeRel.Configuration.Presentation.ResourcesConfiguration;


namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    /// <summary>
    /// GetSmartPartInfo answers from infoProvider, whose only item is windowSmartPartInfo. That
    /// item makes the control a modal, centered, fixed dialog with btnOK as its accept button.
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateView")]
    public class BelegstatusFilterUpdateView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Wraps Controller.FilterList as the grid's data source; it is assigned only when the
        /// IDmsDataManger service is present.
        /// </summary>
        readonly BindingSource bindingSource = new BindingSource();
        #region private Variables
        /// <summary>
        /// Position of the next filter row to print; it survives between PrintPage calls so that a
        /// new page resumes at the row where the previous one stopped.
        /// </summary>
        int i;
        /// <summary>
        /// PrintPage drops leading text only while seitenNummer is below this value; every print
        /// job sets it to 1.
        /// </summary>
        int startSeite;
        /// <summary>
        /// Page number shown in each page footer; a value below 2 makes PrintPage draw the header
        /// texts.
        /// </summary>
        int seitenNummer;
        #endregion

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox1;
        private ExtendedGrid grdFilter;
        private Button btnDrucken;
        private Button btnOK;
        private ExtendedLabel lblHinweisUnten;
        /// <summary>
        /// lblHinweisOben and the other notice labels hold templates with {1}–{4} markers; OnLoad
        /// rewrites them and printing reuses the rewritten texts.
        /// </summary>
        private ExtendedLabel lblHinweisOben;
        private WindowSmartPartInfo windowSmartPartInfo;
        private SmartPartInfoProvider smartPartInfoProvider1;
        private HelpButton helpButton;
        private ExtendedLabel lblHinweisOben3;
        private ExtendedLabel lblHinweisOben2;
        private ExtendedLabel lblHinweisOben4;
        private SmartPartInfoProvider infoProvider;

        /// <summary>
        /// Only builds the controls; everything that needs Controller waits for OnLoad.
        /// </summary>
        public BelegstatusFilterUpdateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the action source host, the WorkItem services, the filter list, both status
        /// objects and the string flags read in OnLoad.
        /// </summary>
        [CreateNew]
        public BelegstatusFilterUpdateController Controller { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Register Button als Action-Target
            IActionSource actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateClose");
            // If no action source exists under that key, btnOK gets no click binding here.
            actionSource?.AddNewActionTargetBinding(btnOK, "Click");
            //Services
            IDmsDataManger dmsDataManger = Controller.WorkItem.Services.Get<IDmsDataManger>();
            // The grid is bound and formatted only when IDmsDataManger is available.
            if (dmsDataManger != null)
            {
                //bind filterList
                bindingSource.DataSource = Controller.FilterList;
                grdFilter.DataSource = bindingSource;
                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdFilter);
            }

            // Without a filter list the labels keep their raw {n} markers.
            if (Controller.FilterList != null)
            {
                //Texte ändern
                //if failed, ändere Notiz
                if (Controller.IsFailed == "1")
                {
                    lblHinweisOben.Text = lblHinweisOben.Text.Replace(
                        "Der Belegstatus \"{1}\" wurde erfolgreich in \"{2}\" umbenannt.\nDen betroffenen Belegen wurde der Belegstatus \"{2}\" erfolgreich zugewiesen.\n\n\n",
                        "Der Belegstatus \"{2}\" konnte {3} von {4} Dokumenten zugewiesen werden.\nSie sollten bereits jetzt Ihre Filter anpassen.");
                    // For example, CountOfDocuments "10" and CountOfFailedDocuments "3" give
                    // "konnte 7 von 10 Dokumenten". int.Parse throws a FormatException on text
                    // that is not numeric.
                    lblHinweisOben.Text = lblHinweisOben.Text.Replace("{3}",
                        (int.Parse(Controller.CountOfDocuments) -
                         int.Parse(Controller.CountOfFailedDocuments)).ToString());
                    lblHinweisOben.Text = lblHinweisOben.Text.Replace("{4}", Controller.CountOfDocuments);
                    lblHinweisOben2.Text = lblHinweisOben2.Text.Replace("Erforderliche", "Weitere");
                }

                lblHinweisOben3.Text = lblHinweisOben3.Text.Replace("{0}", "Belegstatus");
                //Hinweis über Filtern
                lblHinweisOben.Text = lblHinweisOben.Text.Replace("{1}", Controller.FilterOldStatus.StatusBez);
                // The old status name fills {1}. In the failed variant the new sentence no longer
                // contains {1}, so lblHinweisOben is left unchanged by this call.
                lblHinweisOben3.Text = lblHinweisOben3.Text.Replace("{1}", Controller.FilterOldStatus.StatusBez);
                // A null new status means the old one was removed without a successor. The texts
                // then become a deletion notice that advises deleting the filters.
                if (Controller.FilterNewStatus != null)
                {
                    if (Controller.IsDeleteProcess == "1")
                    {
                        // Must run before the general {2} replacement below, because that
                        // replacement would also consume the {2} inside "in \"{2}\" umbenannt".
                        lblHinweisOben.Text = lblHinweisOben.Text.Replace("in \"{2}\" umbenannt", "gelöscht");
                        lblHinweisOben.Text = lblHinweisOben.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
                        lblHinweisOben4.Text = lblHinweisOben4.Text.Replace("aktualisieren",
                            "löschen oder zu aktualisieren");
                        // Replace acts on every occurrence of "werden." in the resource text, not
                        // only the first one.
                        lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("werden.",
                            "werden. Ggf. können die Filter auch gelöscht werden.");
                        lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("{2}",
                            Controller.FilterNewStatus.StatusBez);
                        lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("aktualisieren", "aktualisieren oder löschen");
                    }
                    else
                    {
                        // Rename case: the sentence about reassigned documents is dropped, leaving
                        // "Der Belegstatus … wurde erfolgreich in … umbenannt."
                        lblHinweisOben.Text = lblHinweisOben.Text.Replace(
                            "Den betroffenen Belegen wurde der Belegstatus \"{2}\" erfolgreich zugewiesen.", "");
                        lblHinweisOben.Text = lblHinweisOben.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
                        lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
                    }
                }
                else
                {
                    // Both sentences holding {2} are removed or reworded first, so no {2} remains
                    // and no new status name is needed.
                    lblHinweisOben.Text = lblHinweisOben.Text.Replace(
                        "Den betroffenen Belegen wurde der Belegstatus \"{2}\" erfolgreich zugewiesen.", "");
                    lblHinweisOben.Text = lblHinweisOben.Text.Replace("in \"{2}\" umbenannt", "gelöscht");
                    lblHinweisOben4.Text = lblHinweisOben4.Text.Replace("aktualisieren", "löschen");
                    // The long sentence must match the resource text of lblHinweisUnten literally
                    // to be swapped.
                    lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("Damit die Belege über die Filter auch künftig gefunden werden, müssen die genannten Filter hinsichtlich des Filterkriteriums \"Belegstatus\" auf den Begriff \"{2}\" umgestellt werden.", "Die genannten Filter können gelöscht werden.");
                    lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("Ändern", "Löschen");
                    lblHinweisUnten.Text = lblHinweisUnten.Text.Replace("aktualisieren", "löschen");
                }
            }
        }

        //Interfaceimplementation
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// Raised by OnRefreshSmartPartInfo and FireRefreshSmartPartInfo; with no subscribers
        /// nothing happens.
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        /// <summary>
        /// Nothing is printed if the print dialog is cancelled. Print() calls PrintPage again for
        /// as long as a page sets HasMorePages.
        /// </summary>
        private void BtnDruckenClick(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // These fields still hold the end state of any earlier job, so they must be reset
                // before Print() or the table would start part-way through.
                seitenNummer = 1;
                startSeite = 1;
                i = 0;
                // The job name is "DMS90033_" plus a yyyyMMdd_HHmmss timestamp.
                document.DocumentName = "DMS90033_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
                document.PrinterSettings = dialog.PrinterSettings;
                document.PrintPage += PrintPage;
                document.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            StringFormat format = new StringFormat();
            // Inflate with y = -2·lineHeight removes two lines at the top and two at the bottom.
            // With a margin height of 900 and a line height of 15, the area shrinks to 780.
            RectangleF rectF = RectangleF.Inflate(e.MarginBounds, 0, -2 *
                lblHinweisOben.Font.GetHeight(e.Graphics));

            // The height is rounded down to whole lines: 780 / 15 gives 52, and the area height
            // becomes 52·15.
            int sizeOfPage = (int) System.Math.Floor(rectF.Height / lblHinweisOben.Font.GetHeight(e.Graphics));

            rectF.Height = sizeOfPage * lblHinweisOben.Font.GetHeight(e.Graphics);
            format.Trimming = StringTrimming.Word;

            int charactersOnPage;
            int linesPerPage;
            string hinweisOben = lblHinweisOben.Text;
            // With startSeite 1 and seitenNummer starting at 1, this loop never runs in a job
            // started by BtnDruckenClick.
            while (seitenNummer < startSeite && hinweisOben.Length > 0)
            {
                e.Graphics.MeasureString(hinweisOben, lblHinweisOben.Font, rectF.Size, format, out charactersOnPage,
                    out linesPerPage);

                hinweisOben = hinweisOben.Substring(charactersOnPage);
                seitenNummer++;
            }

            format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Far;

            int w, h;
            string hinweisOben2Ab = lblHinweisOben.Text;
            int top = 0;
            // All printed text uses these fixed 10-pt sans-serif fonts, not the label fonts.
            Font fontMicrosoftSansSerif100 = new Font(FontFamily.GenericSansSerif, 10f);
            Font fontMicrosoftSansSerif100B = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // First page only: the date at the top right, then the four notices in their on-screen
            // order. Each notice is placed 10 units below the on-screen height of the one before
            // it.
            if (seitenNummer < 2)
            {
                e.Graphics.MeasureString(hinweisOben2Ab, fontMicrosoftSansSerif100, e.MarginBounds.Size,
                    StringFormat.GenericTypographic, out w, out h);
                e.Graphics.DrawString(DateTime.Today.ToShortDateString(), fontMicrosoftSansSerif100, Brushes.Black,
                    new RectangleF(e.MarginBounds.Width + 20, 80, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);
                e.Graphics.DrawString(lblHinweisOben.Text, fontMicrosoftSansSerif100, Brushes.Black,
                    new RectangleF(80, 100, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);
                // Trace: 72+10 = 82, then +23+10 = 115, then +23+10 = 148, then +23+100 = 271. So
                // the table header on page 1 sits at y = 271, while the notices themselves are
                // drawn 100 lower than top.
                top += this.lblHinweisOben.Height + 10;
                e.Graphics.DrawString(lblHinweisOben2.Text, fontMicrosoftSansSerif100B, Brushes.Black,
                    new RectangleF(80, top + 100, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);
                top += this.lblHinweisOben2.Height + 10;
                e.Graphics.DrawString(lblHinweisOben4.Text, fontMicrosoftSansSerif100, Brushes.Black,
                    new RectangleF(80, top + 100, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);
                top += this.lblHinweisOben4.Height + 10;
                e.Graphics.DrawString(lblHinweisOben3.Text, fontMicrosoftSansSerif100, Brushes.Black,
                    new RectangleF(80, top + 100, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);
                top += this.lblHinweisOben3.Height + 100;
            }
            else
            {
                // Later pages start the table directly at y = 100.
                top = 100;
            }

            // The first visible row's height sets the height of the header row and of each cell
            // box; an empty grid has none.
            int rowheight = grdFilter.GetRows().Count > 0 ? grdFilter.GetRowAtVisibleIndex(0).Height : 0;
            // The header row is repeated on every page that still has rows left. It holds column 0
            // in a 200-wide box at x = 80 and column 1 in a 420-wide box at x = 280.
            if (i < grdFilter.GetRows().Count)
            {
                e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(80, top, 200, rowheight));
                e.Graphics.DrawRectangle(Pens.Black, 80, top, 200, rowheight);
                e.Graphics.DrawString(grdFilter.GetColumn(0, 0).Caption, fontMicrosoftSansSerif100, Brushes.Black,
                    new Rectangle(80 + 3, top, 200, grdFilter.GetRowAtVisibleIndex(0).Height),
                    StringFormat.GenericTypographic);

                e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(280, top, 200 * 2 + 20, rowheight));
                e.Graphics.DrawRectangle(Pens.Black, 280, top, 200 * 2 + 20, rowheight);
                e.Graphics.DrawString(grdFilter.GetColumn(0, 1).Caption, fontMicrosoftSansSerif100, Brushes.Black,
                    new Rectangle(280 + 3, top, 200 * 2 + 20, grdFilter.GetRowAtVisibleIndex(0).Height),
                    StringFormat.GenericTypographic);
            }

            int width1 = 420;
            while (i < grdFilter.GetRows().Count)
            {
                // The overflow check comes before a row is drawn. The page then ends with its
                // number and HasMorePages = true. Because i is not advanced, the next call redraws
                // the header and resumes at the same row.
                if (top > e.MarginBounds.Height)
                {
                    e.HasMorePages = true;
                    e.Graphics.DrawString("Seite " + seitenNummer, fontMicrosoftSansSerif100, Brushes.Black,
                        new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120,
                            e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
                    seitenNummer++;
                    fontMicrosoftSansSerif100.Dispose();
                    fontMicrosoftSansSerif100B.Dispose();

                    return;
                }

                // top is advanced before drawing, so the first data row sits one row height below
                // the header.
                top += grdFilter.GetRowAtVisibleIndex(i).Height;

                e.Graphics.DrawRectangle(Pens.Black, 80, top, 200, grdFilter.GetRowAtVisibleIndex(0).Height);
                // Cell text comes by list index i, while the advance uses the visible row i.
                e.Graphics.DrawString(grdFilter.GetRowWithListIndex(i).GetCellText(grdFilter.GetColumn(0, 0)).ToString(),
                    fontMicrosoftSansSerif100,
                    Brushes.Black, new RectangleF(80 + 3, top, 200, grdFilter.GetRowAtVisibleIndex(0).Height),
                    StringFormat.GenericTypographic);

                e.Graphics.DrawRectangle(Pens.Black, 280, top, width1,
                    grdFilter.GetRowAtVisibleIndex(0).Height);
                e.Graphics.DrawString(grdFilter.GetRowWithListIndex(i).GetCellText(grdFilter.GetColumn(0, 1)).ToString(),
                    fontMicrosoftSansSerif100,
                    Brushes.Black,
                    new RectangleF(280 + 3, top, width1, grdFilter.GetRowAtVisibleIndex(0).Height),
                    StringFormat.GenericTypographic);

                i++;
            }

            // If the 40-unit gap passes the bottom, the closing note moves to a new page. With i
            // equal to the row count, that call skips the table, and top goes 100 → 140, so the
            // note lands at y = 160.
            top += 40;
            if (top > e.MarginBounds.Height)
            {
                e.HasMorePages = true;
                e.Graphics.DrawString("Seite " + seitenNummer, fontMicrosoftSansSerif100, Brushes.Black,
                    new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width,
                        e.MarginBounds.Height), StringFormat.GenericTypographic);
                seitenNummer++;
                fontMicrosoftSansSerif100.Dispose();
                fontMicrosoftSansSerif100B.Dispose();

                return;
            }

            e.Graphics.DrawString(lblHinweisUnten.Text, fontMicrosoftSansSerif100, Brushes.Black,
                new RectangleF(80, top + 20, e.MarginBounds.Width,
                    e.MarginBounds.Height), StringFormat.GenericTypographic);
            e.Graphics.DrawString("Seite " + seitenNummer, fontMicrosoftSansSerif100, Brushes.Black,
                new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width,
                    e.MarginBounds.Height), StringFormat.GenericTypographic);

            // Ends the job after the closing note and the last page number.
            e.HasMorePages = false;
            fontMicrosoftSansSerif100.Dispose();
            fontMicrosoftSansSerif100B.Dispose();
        }

        /// <summary>
        /// The help file path is the program directory plus \KonfigTool\DMSKONFIG.chm. If the help
        /// manager or the help link is missing, nothing happens; a missing file shows message
        /// DMS90030 instead.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            //Hilfe und Service
            string helpFilename = Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir +
                                  "\\KonfigTool\\DMSKONFIG.chm";

            if (File.Exists(helpFilename))
            {
                // When service available help will be executed
                IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.BelegstatusFilteraktualisierung");
                    if (helpLink != null)
                    {
                        HelpObjectInfo information = new HelpObjectInfo(Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(information, helpLink);
                    }
                }
            }
            else
            {
                //Hilfe/Serviceprogramm nicht gefunden. Es ist kein Hilfewerk verfügbar! -> Meldung 
                Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }

        /// <summary>
        /// Both this method and FireRefreshSmartPartInfo raise the same event with EventArgs.Empty.
        /// </summary>
        protected virtual void OnRefreshSmartPartInfo()
        {
            RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        private void FireRefreshSmartPartInfo()
        {
            RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// components is disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the controls out in a 7-column, 12-row table, with the texts in column 3 spanning
        /// three columns. It sets the label texts that OnLoad's Replace calls must match literally;
        /// lblHinweisUnten's text is loaded from resources. windowSmartPartInfo is set up here and
        /// added to infoProvider.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(BelegstatusFilterUpdateView));
            tableLayoutPanel1 = new TableLayoutPanel();
            lblHinweisOben4 = new ExtendedLabel();
            lblHinweisOben3 = new ExtendedLabel();
            lblHinweisOben2 = new ExtendedLabel();
            pictureBox1 = new PictureBox();
            grdFilter = new ExtendedGrid();
            btnDrucken = new Button();
            btnOK = new Button();
            lblHinweisUnten = new ExtendedLabel();
            lblHinweisOben = new ExtendedLabel();
            helpButton = new HelpButton();
            windowSmartPartInfo = new WindowSmartPartInfo();
            infoProvider = new SmartPartInfoProvider();
            smartPartInfoProvider1 = new SmartPartInfoProvider();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize) pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 7;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.Controls.Add(lblHinweisOben4, 3, 3);
            tableLayoutPanel1.Controls.Add(lblHinweisOben3, 3, 4);
            tableLayoutPanel1.Controls.Add(lblHinweisOben2, 3, 2);
            tableLayoutPanel1.Controls.Add(pictureBox1, 1, 1);
            tableLayoutPanel1.Controls.Add(grdFilter, 3, 6);
            tableLayoutPanel1.Controls.Add(btnDrucken, 3, 10);
            tableLayoutPanel1.Controls.Add(btnOK, 5, 10);
            tableLayoutPanel1.Controls.Add(lblHinweisUnten, 3, 8);
            tableLayoutPanel1.Controls.Add(lblHinweisOben, 3, 1);
            tableLayoutPanel1.Controls.Add(helpButton, 1, 10);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 12;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 72F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 77F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.Size = new Size(714, 448);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // lblHinweisOben4
            // 
            tableLayoutPanel1.SetColumnSpan(lblHinweisOben4, 3);
            lblHinweisOben4.Dock = DockStyle.Fill;
            lblHinweisOben4.ForeColor = Color.FromArgb(15, 15, 15);
            lblHinweisOben4.Location = new Point(60, 105);
            lblHinweisOben4.Margin = new Padding(0);
            lblHinweisOben4.Name = "lblHinweisOben4";
            lblHinweisOben4.Size = new Size(644, 23);
            lblHinweisOben4.TabIndex = 16;
            lblHinweisOben4.Text = "Filter sind zu aktualisieren";
            // 
            // lblHinweisOben3
            // 
            tableLayoutPanel1.SetColumnSpan(lblHinweisOben3, 3);
            lblHinweisOben3.Dock = DockStyle.Fill;
            lblHinweisOben3.ForeColor = Color.FromArgb(15, 15, 15);
            lblHinweisOben3.Location = new Point(60, 128);
            lblHinweisOben3.Margin = new Padding(0);
            lblHinweisOben3.Name = "lblHinweisOben3";
            lblHinweisOben3.Size = new Size(644, 23);
            lblHinweisOben3.TabIndex = 15;
            lblHinweisOben3.Text = "Folgende Filter suchen nach Belegen mit Belegstatus \"{1}\":";
            // 
            // lblHinweisOben2
            // 
            tableLayoutPanel1.SetColumnSpan(lblHinweisOben2, 3);
            lblHinweisOben2.Dock = DockStyle.Fill;
            lblHinweisOben2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
                ((byte) (0)));
            lblHinweisOben2.ForeColor = Color.FromArgb(15, 15, 15);
            lblHinweisOben2.Location = new Point(60, 82);
            lblHinweisOben2.Margin = new Padding(0);
            lblHinweisOben2.Name = "lblHinweisOben2";
            lblHinweisOben2.Size = new Size(644, 23);
            lblHinweisOben2.TabIndex = 14;
            lblHinweisOben2.Text = "Erforderliche Nacharbeit:";
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Image = ResourcesConfiguration.SI_Warnung_32x32;
            pictureBox1.Location = new Point(13, 20);
            pictureBox1.Margin = new Padding(3, 10, 3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(34, 59);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // grdFilter
            // 
            grdFilter.ActiveCell = null;
            grdFilter.ActiveRow = null;
            grdFilter.AlphaNumericComparisonMode = AlphaNumericComparisonMode.Comparison;
            grdFilter.BodyContextMenuKey = null;
            grdFilter.CalcFrequency = CalcFrequency.ColumnChange;
            tableLayoutPanel1.SetColumnSpan(grdFilter, 3);
            grdFilter.CommandBarHost = null;
            grdFilter.DefaultSettings = null;
            grdFilter.DefaultSettingsContextKey = null;
            grdFilter.DeferredCalculationsEnabled = false;
            grdFilter.Dock = DockStyle.Fill;
            grdFilter.GotoSearchStrategy = null;
            grdFilter.GridSettingsChanged = false;
            grdFilter.GroupByRowContextMenuKey = null;
            grdFilter.HeaderContextMenuKey = null;
            grdFilter.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            grdFilter.Key = null;
            grdFilter.Location = new Point(60, 156);
            grdFilter.Margin = new Padding(0);
            grdFilter.Name = "grdFilter";
            grdFilter.NoDataPrompt = "Keine Daten vorhanden";
            grdFilter.OwnerWorkItem = null;
            grdFilter.PrintTorderelIcon = false;
            grdFilter.PrintFooter = false;
            grdFilter.PrintHeader = false;
            grdFilter.PrintOrientationLandscape = false;
            grdFilter.ResetColumnCaption = true;
            grdFilter.SelectedValue = null;
            grdFilter.SimpleSearchProvider = null;
            grdFilter.Size = new Size(644, 165);
            grdFilter.TabIndex = 2;
            grdFilter.UniversalLayoutGridSettings = null;
            grdFilter.UniversalLayoutGridSettingsContext = null;
            grdFilter.UseCalcManager = false;
            grdFilter.UseDefaultColors = true;
            grdFilter.ValueMember = null;
            // 
            // btnDrucken
            // 
            btnDrucken.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDrucken.Location = new Point(539, 413);
            btnDrucken.Margin = new Padding(0);
            btnDrucken.Name = "btnDrucken";
            btnDrucken.Size = new Size(75, 23);
            btnDrucken.TabIndex = 4;
            btnDrucken.Text = "Drucken ...";
            btnDrucken.UseVisualStyleBackColor = true;
            btnDrucken.Click += BtnDruckenClick;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(624, 413);
            btnOK.Margin = new Padding(0);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 5;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // lblHinweisUnten
            // 
            tableLayoutPanel1.SetColumnSpan(lblHinweisUnten, 3);
            lblHinweisUnten.Dock = DockStyle.Fill;
            lblHinweisUnten.ForeColor = Color.FromArgb(15, 15, 15);
            lblHinweisUnten.Location = new Point(60, 326);
            lblHinweisUnten.Margin = new Padding(0);
            lblHinweisUnten.Name = "lblHinweisUnten";
            lblHinweisUnten.Size = new Size(644, 77);
            lblHinweisUnten.TabIndex = 6;
            lblHinweisUnten.Text = resources.GetString("lblHinweisUnten.Text");
            // 
            // lblHinweisOben
            // 
            tableLayoutPanel1.SetColumnSpan(lblHinweisOben, 3);
            lblHinweisOben.Dock = DockStyle.Fill;
            lblHinweisOben.ForeColor = Color.FromArgb(15, 15, 15);
            lblHinweisOben.Location = new Point(60, 10);
            lblHinweisOben.Margin = new Padding(0);
            lblHinweisOben.Name = "lblHinweisOben";
            lblHinweisOben.Size = new Size(644, 72);
            lblHinweisOben.TabIndex = 7;
            lblHinweisOben.Text =
                "#DMS90033\n\nDer Belegstatus \"{1}\" wurde erfolgreich in \"{2}\" umbenannt.\nDen betroffenen Belegen wurde der Belegstatus \"{2}\" erfolgreich zugewiesen.\n\n\n";
            // 
            // helpButton
            // 
            helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            helpButton.BackColor = Color.Transparent;
            helpButton.HelpManager = null;
            helpButton.Image = (Image) resources.GetObject("helpButton.Image");
            helpButton.Location = new Point(10, 415);
            helpButton.Margin = new Padding(0);
            helpButton.Name = "helpButton";
            helpButton.Size = new Size(24, 23);
            helpButton.TabIndex = 13;
            helpButton.TextAlign = ContentAlignment.MiddleLeft;
            helpButton.UseVisualStyleBackColor = false;
            helpButton.Click += helpButton_Click;
            // 
            // windowSmartPartInfo
            // 
            windowSmartPartInfo.AcceptButton = btnOK;
            windowSmartPartInfo.BorderStyle = FormBorderStyle.FixedDialog;
            windowSmartPartInfo.CancelButton = null;
            windowSmartPartInfo.Description = "";
            windowSmartPartInfo.Icon = (Icon) resources.GetObject("windowSmartPartInfo.Icon");
            windowSmartPartInfo.MaximizeBox = false;
            windowSmartPartInfo.MinimizeBox = false;
            windowSmartPartInfo.Modal = true;
            windowSmartPartInfo.Size = new Size(714, 425);
            windowSmartPartInfo.StartPosition = FormStartPosition.CenterScreen;
            windowSmartPartInfo.Title = "Erforderliche Nacharbeit - Filteraktualisierung";
            // 
            // infoProvider
            // 
            infoProvider.Items.Add(windowSmartPartInfo);
            // 
            // BelegstatusFilterUpdateView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(243, 242, 239);
            Controls.Add(tableLayoutPanel1);
            Name = "BelegstatusFilterUpdateView";
            Size = new Size(714, 448);
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize) pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
