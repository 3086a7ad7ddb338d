/*
 * Shows a modal notice after a document status changed, fills its label templates from the
 * Controller's values, and binds the Controller's filter list to the grid. OnLoad runs once and
 * rewrites the placeholder texts: one case for a failed assignment, then one each for delete,
 * rename, or no new status. BtnDruckenClick resets the print state fields and starts printing.
 * PrintPage then draws the same label texts and grid rows across as many pages as it needs,
 * keeping its position in fields between calls. The help button opens a help topic, or shows a
 * message when the help file is missing.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.IO;
  using Torderel.Framework.ActionModel;
  using Torderel.Framework.Messages;
  using Torderel.Framework.ObjectBuilder;
  using Torderel.Framework.PresentationModel;
  using Torderel.Framework.PresentationModel.Help;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.WorkItemModel;
  using Torderel.Framework.Windows.Controls;
  using Torderel.Framework.Windows.Forms;
  using PeldeRel.Configuration.Interface;
  using PeldeRel.Configuration.Interface.Services;
  using PeldeRel.Configuration.Presentation.Allgemein.Filter;
  using System.Drawing.Printing;

  [SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateView")]
  public class DokumentstatusFilterUpdateView : UserControl, ISmartPartInfoProvider
  {
    /// <summary>
    /// Index of the next grid row to print; it carries over between PrintPage calls so each page
    /// resumes where the last one stopped.
    /// </summary>
    private int i;
    /// <summary>
    /// Page from which printing starts; pages before it are only measured, not drawn.
    /// </summary>
    private int startSeite;
    /// <summary>
    /// Running page counter; PrintPage prints it in the footer and raises it before each page
    /// break.
    /// </summary>
    private int seitenNummer;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.PictureBox pictureBox1;
    private Torderel.Framework.Windows.Controls.ExtendedGrid grdFilter;
    private System.Windows.Forms.Button btnDrucken;
    private System.Windows.Forms.Button btnOK;
    private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisOben;
    private Torderel.Framework.Windows.Controls.HelpButton helpButton;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisUnten;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisOben3;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisOben2;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisOben4;
    private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    /// <summary>
    /// Holds Controller.FilterList for the grid, so the grid is never bound to the list directly.
    /// </summary>
    private readonly BindingSource bindingSource = new BindingSource();

    public DokumentstatusFilterUpdateView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Set by the object builder before the view loads; OnLoad dereferences it without a null
    /// check.
    /// </summary>
    [CreateNew]
    public DokumentstatusFilterUpdateController Controller { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The OK button is wired through this action source instead of a Click handler, so closing
      // the dialog is left to the action's target.
      IActionSource actionSourceOk = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateClose");

      if (actionSourceOk != null)
      {
        actionSourceOk.AddNewActionTargetBinding(this.btnOK, "Click");
      }

      // The grid is bound and formatted only when the data manager service is registered;
      // otherwise it stays empty while the texts below are still filled in.
      if (Controller.WorkItem.Services.Get<IDmsDataManger>() != null)
      {
        bindingSource.DataSource = Controller.FilterList;
        this.grdFilter.DataSource = this.bindingSource;
        Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(this.grdFilter);
      }

      if (Controller.FilterList != null)
      {
        if(Controller.IsFailed == "1")
        {
          // Must run before the "{1}" and "{2}" replacements below, because the search string
          // contains those literal placeholders and would no longer match afterwards.
          this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Der Dokumentstatus \"{1}\" wurde erfolgreich in \"{2}\" umbenannt.\nDen betroffenen Dokumenten wurde der Dokumentstatus \"{2}\" erfolgreich zugewiesen.\n\n\n" , "Der Dokumentstatus \"{2}\" konnte {3} von {4} Dokumenten zugewiesen werden.\nSie sollten bereits jetzt Ihre Filter anpassen.");
          // Both counts must be numeric strings, or int.Parse throws; e.g. 10 documents with 3
          // failed gives "{3}" = 7, read as "7 von 10".
          this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{3}", (int.Parse(Controller.CountOfDocuments) - int.Parse(Controller.CountOfFailedDocuments)).ToString());
          this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{4}", Controller.CountOfDocuments);

          this.lblHinweisOben2.Text = this.lblHinweisOben2.Text.Replace("Erforderliche", "Weitere");
        }

        this.lblHinweisOben3.Text = this.lblHinweisOben3.Text.Replace("{0}", "Dokumentstatus");
        this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{1}", Controller.FilterOldStatus.StatusBez);

        this.lblHinweisOben3.Text = this.lblHinweisOben3.Text.Replace("{1}", Controller.FilterOldStatus.StatusBez);


        if (Controller.FilterNewStatus != null)
        {
          if (Controller.IsDeleteProcess == "1")
          {
            // Runs before "{2}" is replaced on the next line, since the phrase it looks for still
            // contains the placeholder.
            this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("in \"{2}\" umbenannt", "gelöscht");
            this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
            this.lblHinweisOben4.Text = this.lblHinweisOben4.Text.Replace("aktualisieren", "löschen oder zu aktualisieren");

            this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("werden.", "werden. Ggf. können die Filter auch gelöscht werden.");
            this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
            this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("aktualisieren", "aktualisieren oder löschen");
          }
          else
          {
            this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Den betroffenen Dokumenten wurde der Dokumentstatus \"{2}\" erfolgreich zugewiesen.", "");
            this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);

            this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("{2}", Controller.FilterNewStatus.StatusBez);
          }

        }
        else
        {
          this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Den betroffenen Dokumenten wurde der Dokumentstatus \"{2}\" erfolgreich zugewiesen.", "");
          this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("in \"{2}\" umbenannt", "gelöscht");

          this.lblHinweisOben4.Text = this.lblHinweisOben4.Text.Replace("aktualisieren", "löschen");

          // The search text must match the resource string loaded into lblHinweisUnten exactly, or
          // this replacement does nothing.
          this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("Damit die genannten Filter auch zukünftig Belege finden, müssen sie hinsichtlich des Filterkriteriums \"Belegstatus\" auf den Begriff \"{2}\" umgestellt werden. Nutzen Sie hierfür die Filterverwaltung.", "Die genannten Filter können gelöscht werden.");
          this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("Ändern", "Löschen");
          this.lblHinweisUnten.Text = this.lblHinweisUnten.Text.Replace("aktualisieren", "löschen");
        }
      }
    }

    /// <summary>
    /// Delegates to infoProvider, which holds windowSmartPartInfo: a fixed, modal, centered dialog
    /// with OK as its accept button.
    /// </summary>
    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
    }

    public event EventHandler RefreshSmartPartInfo;

    private void BtnDruckenClick(object sender, EventArgs e)
    {
      PrintDocument pd = new PrintDocument();

      PrintDialog pdg = new PrintDialog();

      if (pdg.ShowDialog() == DialogResult.OK)
      {
        // All three fields are reset before each print, so a second print starts again at page 1
        // and grid row 0.
        seitenNummer = 1;

        startSeite = 1;

        i = 0;

        // The document name is a fixed prefix followed by the current time, so repeated print jobs
        // get distinct names.
        pd.DocumentName = "DMS90033_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");

        pd.PrinterSettings = pdg.PrinterSettings;

        // Print raises PrintPage once per page until a handler leaves HasMorePages false.
        pd.PrintPage += new PrintPageEventHandler(this.PrintPage);
        pd.Print();
      }
    }

    // The PrintPage event is raised for each page to be printed.
    private void PrintPage(object sender, PrintPageEventArgs e)
    {
      RectangleF MC;

      StringFormat Stf = new StringFormat();
      // Shrinks the margin area by two line heights at the top and at the bottom, then rounds its
      // height down to whole lines; e.g. a height of 900 and a line of 15 give 840, which is 56
      // lines.
      MC = RectangleF.Inflate(e.MarginBounds, 0, -2 * lblHinweisOben.Font.GetHeight(e.Graphics));
            int NL = (int)Math.Floor(MC.Height / lblHinweisOben.Font.GetHeight(e.Graphics)); MC.Height = NL * lblHinweisOben.Font.GetHeight(e.Graphics);

    Stf.Trimming = StringTrimming.Word;

      int Zei, Spa;
      string txt = this.lblHinweisOben.Text;
      // Fit as many characters as we can into the text area
      while (seitenNummer < startSeite && txt.Length > 0)
      {
        // MeasureString reports how many characters fit in MC, and those are cut off to skip one
        // page of text per pass.
        e.Graphics.MeasureString(txt, this.lblHinweisOben.Font, MC.Size, Stf, out Zei, out Spa); txt = txt.Substring(Zei);
        seitenNummer++;

      }

      Stf.Dispose();
      Stf = new StringFormat();
      Stf.Alignment = StringAlignment.Center;
      Stf.LineAlignment = StringAlignment.Far;
      int Per;
      int ypos = 0;
      using (Font fontpr = new Font(FontFamily.GenericSansSerif, 10))
      using (Font fontprBold = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
      using (Stf)
      {
      e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
      e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
      e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
      // Only the first page gets the header texts; later pages start the table at y = 100.
      if (seitenNummer < 2)
      {
        e.Graphics.MeasureString(lblHinweisOben.Text, fontpr, e.MarginBounds.Size, StringFormat.GenericTypographic, out Per, out int lines);
        //Datum drucken
        e.Graphics.DrawString(DateTime.Today.ToShortDateString(), fontpr, Brushes.Black, new RectangleF(e.MarginBounds.Width + 20, 80, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        e.Graphics.DrawString(this.lblHinweisOben.Text, fontpr, Brushes.Black, new RectangleF(80, 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        // Vertical offsets use each label's on-screen pixel height. With heights 72, 23, 23 and
        // 23, the texts land at y 100, 182, 205 and 228, and the table starts at 251.
        ypos = ypos + (this.lblHinweisOben.Height + 10);
        e.Graphics.DrawString(this.lblHinweisOben2.Text, fontprBold, Brushes.Black, new RectangleF(80, ypos + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        ypos = ypos + (this.lblHinweisOben2.Height + 10);
        e.Graphics.DrawString(this.lblHinweisOben4.Text, fontpr, Brushes.Black, new RectangleF(80, ypos + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        ypos = ypos + (this.lblHinweisOben4.Height + 10);
        e.Graphics.DrawString(this.lblHinweisOben3.Text, fontpr, Brushes.Black, new RectangleF(80, ypos + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        ypos = ypos + (this.lblHinweisOben3.Height + 100);
      }
      else
      {
        ypos = 100;
      }
      // Every row rectangle uses row 0's height, so the printed rows assume equal heights.
      int rowHeight = this.grdFilter.GetRows().Count > 0 ? grdFilter.GetRowAtVisibleIndex(0).Height : 0;
      // The column header row is drawn again on each page that still has grid rows; the columns
      // are 200 and 420 wide, starting at x 80 and 280, with text inset by 3.
      if (i < this.grdFilter.GetRows().Count)
      {
        e.Graphics.FillRectangle(Brushes.LightGray ,new Rectangle(80, ypos, 200, rowHeight));
        e.Graphics.DrawRectangle(Pens.Black, 80, ypos, 200, rowHeight);
        e.Graphics.DrawString(grdFilter.GetColumn(0, 0).Caption, fontpr, Brushes.Black, new Rectangle(83, ypos, 200, grdFilter.GetRowAtVisibleIndex(0).Height), StringFormat.GenericTypographic);
        e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(280, ypos, 420, grdFilter.GetRowAtVisibleIndex(0).Height));
        e.Graphics.DrawRectangle(Pens.Black, 280, ypos, 420, grdFilter.GetRowAtVisibleIndex(0).Height);
        e.Graphics.DrawString(grdFilter.GetColumn(0, 1).Caption, fontpr, Brushes.Black, new Rectangle(283, ypos, 420, grdFilter.GetRowAtVisibleIndex(0).Height), StringFormat.GenericTypographic);
      }

      int PageWidth = 420;
      while (i < this.grdFilter.GetRows().Count)
      {

        // The check compares ypos with MarginBounds.Height before each row is drawn. On overflow
        // it ends the page with its number, and the next PrintPage call continues at row i.
        if (ypos > e.MarginBounds.Height) //Vor jedem Absatz überprüft man ob er noch auf die Seite passt
        {
          e.HasMorePages = true;
          e.Graphics.DrawString("Seite " + seitenNummer, fontpr, Brushes.Black, new RectangleF(e.MarginBounds.Width/2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
          seitenNummer++;
          return;
        }
        // ypos advances before drawing, so each data row sits just below the previous row or the
        // header.
        ypos += grdFilter.GetRowAtVisibleIndex(i).Height;
        e.Graphics.DrawRectangle(Pens.Black, 80, ypos, 200, grdFilter.GetRowAtVisibleIndex(0).Height);
        e.Graphics.DrawString(grdFilter.GetRowWithListIndex(i).GetCellText(grdFilter.GetColumn(0,0)).ToString(), fontpr, Brushes.Black, new RectangleF(83, ypos, 200, grdFilter.GetRowAtVisibleIndex(0).Height), StringFormat.GenericTypographic);
        e.Graphics.DrawRectangle(Pens.Black, 280, ypos, PageWidth, grdFilter.GetRowAtVisibleIndex(0).Height);
        e.Graphics.DrawString(grdFilter.GetRowWithListIndex(i).GetCellText(grdFilter.GetColumn(0,1)).ToString(), fontpr, Brushes.Black, new RectangleF(283, ypos, PageWidth, grdFilter.GetRowAtVisibleIndex(0).Height), StringFormat.GenericTypographic);
        i++;
      }

      // Leaves a 40-unit gap before the closing text. If that pushes past the margin, the text
      // moves to a new page where no rows remain and it prints at y 140.
      ypos += 40;
      if (ypos > e.MarginBounds.Height) //Vor jedem Absatz überprüft man ob er noch auf die Seite passt
      {
        e.HasMorePages = true;
        e.Graphics.DrawString("Seite " + seitenNummer, fontpr, Brushes.Black, new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
        seitenNummer++;
        return;
      }
      //Unterer Hinweis Drucken
      e.Graphics.DrawString(lblHinweisUnten.Text, fontpr, Brushes.Black, new RectangleF(80, ypos + 20, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
      e.Graphics.DrawString("Seite " + seitenNummer, fontpr, Brushes.Black, new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
      e.HasMorePages = false;
      }
    }

    /// <summary>
    /// The help topic opens only if the help file exists under the program directory; a missing
    /// help manager or link does nothing, and a missing file shows a message by its key.
    /// </summary>
    private void helpButton_Click(object sender, EventArgs e)
    {
      // hilfedatei prüfen
      if (File.Exists(Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\KonfigTool\\" + "DMSKONFIG.chm"))
      {
        // zeige die hilfe an
        IHelpManager helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
        if (helpManager != null)
        {
          IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.DokumentstatusFilteraktualisierung");
          if (helpLink != null)
          {
            HelpObjectInfo helpObjectInfo = new HelpObjectInfo(Controller.WorkItem);
            helpManager.HelpProvider.ExecuteHelpLink(helpObjectInfo, helpLink);
          }
        }
      }
      else
      {
        // Zeige eine Meldung an, uber mangelnde Hilfedatei
        Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
      }
    }
    /// <summary>
    /// Raises RefreshSmartPartInfo directly from the event field.
    /// </summary>
    protected virtual void OnRefreshSmartPartInfo()
    {
      if (RefreshSmartPartInfo != null)
        RefreshSmartPartInfo(this, EventArgs.Empty);
    }

    /// <summary>
    /// Copies the delegate into a local first, so a handler removed between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    private void FireRefreshSmartPartInfo()
    {
      EventHandler handler = RefreshSmartPartInfo;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }

    /// <summary>
    /// Disposes the designer container with the control; the fonts created in PrintPage are not
    /// part of it.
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
    /// The layout grid has 7 columns and 12 rows. The content sits in column 3, spanning three
    /// columns, and row 6, the only percent row, gives the grid all remaining height. The label
    /// texts set here are the templates whose exact wording OnLoad searches and replaces.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DokumentstatusFilterUpdateView));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.lblHinweisOben4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.lblHinweisOben3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.lblHinweisOben2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.lblHinweisUnten = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.grdFilter = new Torderel.Framework.Windows.Controls.ExtendedGrid();
      this.btnDrucken = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.lblHinweisOben = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
      this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
      this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.ColumnCount = 7;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.Controls.Add(this.lblHinweisOben4, 3, 3);
      this.tableLayoutPanel1.Controls.Add(this.lblHinweisOben3, 3, 4);
      this.tableLayoutPanel1.Controls.Add(this.lblHinweisOben2, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.lblHinweisUnten, 3, 8);
      this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.grdFilter, 3, 6);
      this.tableLayoutPanel1.Controls.Add(this.btnDrucken, 3, 10);
      this.tableLayoutPanel1.Controls.Add(this.btnOK, 5, 10);
      this.tableLayoutPanel1.Controls.Add(this.lblHinweisOben, 3, 1);
      this.tableLayoutPanel1.Controls.Add(this.helpButton, 1, 10);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 12;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 77F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(714, 448);
      this.tableLayoutPanel1.TabIndex = 0;
      //
      // lblHinweisOben4
      //
      this.tableLayoutPanel1.SetColumnSpan(this.lblHinweisOben4, 3);
      this.lblHinweisOben4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHinweisOben4.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblHinweisOben4.Location = new System.Drawing.Point(60, 105);
      this.lblHinweisOben4.Margin = new System.Windows.Forms.Padding(0);
      this.lblHinweisOben4.Name = "lblHinweisOben4";
      this.lblHinweisOben4.Size = new System.Drawing.Size(644, 23);
      this.lblHinweisOben4.TabIndex = 17;
      this.lblHinweisOben4.Text = "Filter sind zu aktualisieren";
      //
      // lblHinweisOben3
      //
      this.tableLayoutPanel1.SetColumnSpan(this.lblHinweisOben3, 3);
      this.lblHinweisOben3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHinweisOben3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblHinweisOben3.Location = new System.Drawing.Point(60, 128);
      this.lblHinweisOben3.Margin = new System.Windows.Forms.Padding(0);
      this.lblHinweisOben3.Name = "lblHinweisOben3";
      this.lblHinweisOben3.Size = new System.Drawing.Size(644, 23);
      this.lblHinweisOben3.TabIndex = 16;
      this.lblHinweisOben3.Text = "Folgende Filter suchen nach Dokumenten mit Dokumentstatus \"{1}\":";
      //
      // lblHinweisOben2
      //
      this.tableLayoutPanel1.SetColumnSpan(this.lblHinweisOben2, 3);
      this.lblHinweisOben2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHinweisOben2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHinweisOben2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblHinweisOben2.Location = new System.Drawing.Point(60, 82);
      this.lblHinweisOben2.Margin = new System.Windows.Forms.Padding(0);
      this.lblHinweisOben2.Name = "lblHinweisOben2";
      this.lblHinweisOben2.Size = new System.Drawing.Size(644, 23);
      this.lblHinweisOben2.TabIndex = 15;
      this.lblHinweisOben2.Text = "Erforderliche Nacharbeit:";
      //
      // lblHinweisUnten
      //
      this.tableLayoutPanel1.SetColumnSpan(this.lblHinweisUnten, 3);
      this.lblHinweisUnten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHinweisUnten.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblHinweisUnten.Location = new System.Drawing.Point(60, 326);
      this.lblHinweisUnten.Margin = new System.Windows.Forms.Padding(0);
      this.lblHinweisUnten.Name = "lblHinweisUnten";
      this.lblHinweisUnten.Size = new System.Drawing.Size(644, 77);
      this.lblHinweisUnten.TabIndex = 14;
      this.lblHinweisUnten.Text = resources.GetString("lblHinweisUnten.Text");
      //
      // pictureBox1
      //
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox1.Image = ResourcesConfiguration.SI_Warnung_32x32;
      this.pictureBox1.Location = new System.Drawing.Point(13, 20);
      this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(34, 59);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      //
      // grdFilter
      //
      this.grdFilter.ActiveCell = null;
      this.grdFilter.ActiveRow = null;
      this.grdFilter.AlphaNumericComparisonMode = default(Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode);
      this.grdFilter.BodyContextMenuKey = null;
      this.grdFilter.CalcFrequency = default(Torderel.Framework.Windows.Controls.CalcFrequency);
      this.tableLayoutPanel1.SetColumnSpan(this.grdFilter, 3);
      this.grdFilter.CommandBarHost = null;
      this.grdFilter.DefaultSettings = null;
      this.grdFilter.DefaultSettingsContextKey = null;
      this.grdFilter.DeferredCalculationsEnabled = false;
      this.grdFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdFilter.GotoSearchStrategy = null;
      this.grdFilter.GridSettingsChanged = false;
      this.grdFilter.GroupByRowContextMenuKey = null;
      this.grdFilter.HeaderContextMenuKey = null;
      this.grdFilter.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
      this.grdFilter.Key = null;
      this.grdFilter.Location = new System.Drawing.Point(60, 156);
      this.grdFilter.Margin = new System.Windows.Forms.Padding(0);
      this.grdFilter.Name = "grdFilter";
      this.grdFilter.NoDataPrompt = "Keine Daten vorhanden";
      this.grdFilter.OwnerWorkItem = null;
      this.grdFilter.PrintTorderelIcon = false;
      this.grdFilter.PrintFooter = false;
      this.grdFilter.PrintHeader = false;
      this.grdFilter.PrintOrientationLandscape = false;
      this.grdFilter.ResetColumnCaption = true;
      this.grdFilter.SelectedValue = null;
      this.grdFilter.SimpleSearchProvider = null;
      this.grdFilter.Size = new System.Drawing.Size(644, 165);
      this.grdFilter.TabIndex = 2;
      this.grdFilter.UniversalLayoutGridSettings = null;
      this.grdFilter.UniversalLayoutGridSettingsContext = null;
      this.grdFilter.UseCalcManager = false;
      this.grdFilter.UseDefaultColors = true;
      this.grdFilter.ValueMember = null;
      //
      // btnDrucken
      //
      this.btnDrucken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDrucken.Location = new System.Drawing.Point(539, 413);
      this.btnDrucken.Margin = new System.Windows.Forms.Padding(0);
      this.btnDrucken.Name = "btnDrucken";
      this.btnDrucken.Size = new System.Drawing.Size(75, 23);
      this.btnDrucken.TabIndex = 4;
      this.btnDrucken.Text = "Drucken ...";
      this.btnDrucken.UseVisualStyleBackColor = true;
      this.btnDrucken.Click += new System.EventHandler(this.BtnDruckenClick);
      //
      // btnOK
      //
      this.btnOK.Location = new System.Drawing.Point(624, 413);
      this.btnOK.Margin = new System.Windows.Forms.Padding(0);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 5;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      //
      // lblHinweisOben
      //
      this.tableLayoutPanel1.SetColumnSpan(this.lblHinweisOben, 3);
      this.lblHinweisOben.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblHinweisOben.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblHinweisOben.Location = new System.Drawing.Point(60, 10);
      this.lblHinweisOben.Margin = new System.Windows.Forms.Padding(0);
      this.lblHinweisOben.Name = "lblHinweisOben";
      this.lblHinweisOben.Size = new System.Drawing.Size(644, 72);
      this.lblHinweisOben.TabIndex = 7;
      this.lblHinweisOben.Text = "#DMS90033\n\nDer Dokumentstatus \"{1}\" wurde erfolgreich in \"{2}\" umbenannt.\nDen betroffenen Dokumenten wurde der Dokumentstatus \"{2}\" erfolgreich zugewiesen.\n\n\n";
      //
      // helpButton
      //
      this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.helpButton.BackColor = System.Drawing.Color.Transparent;
      this.helpButton.HelpManager = null;
      this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
      this.helpButton.Location = new System.Drawing.Point(10, 415);
      this.helpButton.Margin = new System.Windows.Forms.Padding(0);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new System.Drawing.Size(24, 23);
      this.helpButton.TabIndex = 13;
      this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.helpButton.UseVisualStyleBackColor = false;
      this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
      //
      // windowSmartPartInfo
      //
      this.windowSmartPartInfo.AcceptButton = this.btnOK;
      this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.windowSmartPartInfo.CancelButton = null;
      this.windowSmartPartInfo.Description = "";
      this.windowSmartPartInfo.Icon = ((System.Drawing.Icon)(resources.GetObject("windowSmartPartInfo.Icon")));
      this.windowSmartPartInfo.MaximizeBox = false;
      this.windowSmartPartInfo.MinimizeBox = false;
      this.windowSmartPartInfo.Modal = true;
      this.windowSmartPartInfo.Size = new System.Drawing.Size(714, 425);
      this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.windowSmartPartInfo.Title = "Erforderliche Nacharbeit - Filteraktualisierung";
      //
      // infoProvider
      //
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      //
      // DokumentstatusFilterUpdateView
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "DokumentstatusFilterUpdateView";
      this.Size = new System.Drawing.Size(714, 448);
      this.tableLayoutPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
