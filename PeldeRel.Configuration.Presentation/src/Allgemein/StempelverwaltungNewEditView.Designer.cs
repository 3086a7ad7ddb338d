namespace PeldeRel.Configuration.Presentation.Allgemein
{
  partial class StempelverwaltungNewEditView
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtText;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtName;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtPfad;
    private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbTextgroesse;
    private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkSkaliert;
    private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkGroessenverhaeltnis;
    private Torderel.Framework.Windows.Controls.ExtendedCheckBox btnFett;
    private Torderel.Framework.Windows.Controls.ExtendedCheckBox btnKursiv;
    private Torderel.Framework.Windows.Controls.ExtendedCheckBox btnUnterstrichen;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel6;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel5;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
    private System.Windows.Forms.Button btnOrdnerAuswahl;
    private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbSchriftart;
    private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
    private System.Windows.Forms.Button btnTextfarbe;
    private System.Windows.Forms.ColorDialog colorDialog;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel9;
    private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbGueltigkeit;
    private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel2;
    private System.Windows.Forms.Button btnSpeichern;
    private System.Windows.Forms.Button btnAbbrechen;
    private System.Windows.Forms.PictureBox pictureBox;
    private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceUsers;
    private Torderel.Framework.Windows.Controls.ExtenderProviders.PresentationProvider presentationProvider1;
    private System.Windows.Forms.ToolTip toolTip1;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Button btnHelp;
    private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.cmbSchriftart = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
      this.extendedLabel5 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.txtName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.txtPfad = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.txtText = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.btnOrdnerAuswahl = new System.Windows.Forms.Button();
      this.extendedPanel2 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
      this.btnUnterstrichen = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
      this.btnFett = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
      this.btnKursiv = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
      this.cmbTextgroesse = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
      this.btnTextfarbe = new System.Windows.Forms.Button();
      this.extendedLabel9 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.cmbGueltigkeit = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
      this.chkGroessenverhaeltnis = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
      this.chkSkaliert = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.extendedLabel6 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.btnSpeichern = new System.Windows.Forms.Button();
      this.btnAbbrechen = new System.Windows.Forms.Button();
      this.deckWorkspaceUsers = new Torderel.Framework.Windows.Forms.DeckWorkspace();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.btnHelp = new System.Windows.Forms.Button();
      this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
      this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.presentationProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.PresentationProvider(this.components);
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.extendedPanel2)).BeginInit();
      this.extendedPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider1)).BeginInit();
      this.SuspendLayout();
      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.ColumnCount = 11;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel2, 3, 4);
      this.tableLayoutPanel1.Controls.Add(this.cmbSchriftart, 3, 8);
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel5, 1, 5);
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel4, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel3, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.txtName, 3, 1);
      this.tableLayoutPanel1.Controls.Add(this.txtPfad, 3, 3);
      this.tableLayoutPanel1.Controls.Add(this.txtText, 3, 5);
      this.tableLayoutPanel1.Controls.Add(this.btnOrdnerAuswahl, 5, 3);
      this.tableLayoutPanel1.Controls.Add(this.extendedPanel2, 3, 10);
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel9, 1, 15);
      this.tableLayoutPanel1.Controls.Add(this.cmbGueltigkeit, 3, 15);
      this.tableLayoutPanel1.Controls.Add(this.chkGroessenverhaeltnis, 3, 13);
      this.tableLayoutPanel1.Controls.Add(this.chkSkaliert, 3, 12);
      this.tableLayoutPanel1.Controls.Add(this.pictureBox, 7, 3);
      this.tableLayoutPanel1.Controls.Add(this.extendedLabel6, 1, 7);
      this.tableLayoutPanel1.Controls.Add(this.btnSpeichern, 8, 19);
      this.tableLayoutPanel1.Controls.Add(this.btnAbbrechen, 9, 19);
      this.tableLayoutPanel1.Controls.Add(this.deckWorkspaceUsers, 1, 17);
      this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 2, 4);
      this.tableLayoutPanel1.Controls.Add(this.btnHelp, 1, 19);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 21;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 255F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(585, 630);
      this.tableLayoutPanel1.TabIndex = 0;
      //
      // extendedLabel2
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel2, 2);
      this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel2.Location = new System.Drawing.Point(98, 65);
      this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel2.Name = "extendedLabel2";
      this.extendedLabel2.Size = new System.Drawing.Size(205, 45);
      this.extendedLabel2.TabIndex = 31;
      this.extendedLabel2.Text = "Die Bilddatei sollte in einem Pfad liegen, der für alle Verwender des Stempels zugängig ist.";
      //
      // cmbSchriftart
      //
      this.cmbSchriftart.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.cmbSchriftart.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmbSchriftart.Location = new System.Drawing.Point(98, 170);
      this.cmbSchriftart.Margin = new System.Windows.Forms.Padding(0);
      this.cmbSchriftart.Name = "cmbSchriftart";
      this.cmbSchriftart.Size = new System.Drawing.Size(200, 23);
      this.cmbSchriftart.TabIndex = 4;
      this.cmbSchriftart.SelectedItemChanged += new System.EventHandler(this.CmbSchriftartSelectedItemChanged);
      //
      // extendedLabel5
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel5, 2);
      this.extendedLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel5.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel5.Location = new System.Drawing.Point(10, 110);
      this.extendedLabel5.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel5.Name = "extendedLabel5";
      this.extendedLabel5.Size = new System.Drawing.Size(88, 25);
      this.extendedLabel5.TabIndex = 14;
      this.extendedLabel5.Text = "Text:";
      this.extendedLabel5.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      //
      // extendedLabel4
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel4, 2);
      this.extendedLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel4.Location = new System.Drawing.Point(10, 40);
      this.extendedLabel4.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel4.Name = "extendedLabel4";
      this.extendedLabel4.Size = new System.Drawing.Size(88, 25);
      this.extendedLabel4.TabIndex = 13;
      this.extendedLabel4.Text = "Pfad:";
      this.extendedLabel4.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      //
      // extendedLabel3
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel3, 2);
      this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel3.Location = new System.Drawing.Point(10, 10);
      this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel3.Name = "extendedLabel3";
      this.extendedLabel3.Size = new System.Drawing.Size(88, 25);
      this.extendedLabel3.TabIndex = 12;
      this.extendedLabel3.Text = "Name:";
      this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      //
      // txtName
      //
      this.txtName.Caption = "Name:";
      this.txtName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtName.Location = new System.Drawing.Point(98, 10);
      this.txtName.Margin = new System.Windows.Forms.Padding(0);
      this.txtName.MaxLength = 100;
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(200, 22);
      this.txtName.TabIndex = 0;
      //
      // txtPfad
      //
      this.txtPfad.Caption = "Pfad:";
      this.txtPfad.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.txtPfad.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtPfad.Location = new System.Drawing.Point(98, 40);
      this.txtPfad.Margin = new System.Windows.Forms.Padding(0);
      this.txtPfad.Name = "txtPfad";
      this.txtPfad.ReadOnly = true;
      this.txtPfad.Size = new System.Drawing.Size(200, 22);
      this.txtPfad.TabIndex = 1;
      this.txtPfad.TabStop = false;
      //
      // txtText
      //
      this.txtText.Caption = "Text:";
      this.txtText.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.txtText.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtText.Location = new System.Drawing.Point(98, 110);
      this.txtText.Margin = new System.Windows.Forms.Padding(0);
      this.txtText.MaxLength = 260;
      this.txtText.Name = "txtText";
      this.txtText.Size = new System.Drawing.Size(200, 22);
      this.txtText.TabIndex = 3;
      this.txtText.TextChanged += new System.EventHandler(this.TxtTextTextChanged);
      this.txtText.SizeChanged += new System.EventHandler(this.TxtTextSizeChanged);
      //
      // btnOrdnerAuswahl
      //
      this.btnOrdnerAuswahl.Image = ResourcesConfiguration.FI_Auswahldialog_16x16;
      this.btnOrdnerAuswahl.Location = new System.Drawing.Point(303, 40);
      this.btnOrdnerAuswahl.Margin = new System.Windows.Forms.Padding(0);
      this.btnOrdnerAuswahl.Name = "btnOrdnerAuswahl";
      this.btnOrdnerAuswahl.Size = new System.Drawing.Size(22, 23);
      this.btnOrdnerAuswahl.TabIndex = 2;
      this.btnOrdnerAuswahl.UseVisualStyleBackColor = true;
      this.btnOrdnerAuswahl.Click += new System.EventHandler(this.BtnOrdnerAuswahlClick);
      //
      // extendedPanel2
      //
      this.extendedPanel2.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.None;
      this.extendedPanel2.Controls.Add(this.btnUnterstrichen);
      this.extendedPanel2.Controls.Add(this.btnFett);
      this.extendedPanel2.Controls.Add(this.btnKursiv);
      this.extendedPanel2.Controls.Add(this.cmbTextgroesse);
      this.extendedPanel2.Controls.Add(this.btnTextfarbe);
      this.extendedPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedPanel2.Location = new System.Drawing.Point(98, 200);
      this.extendedPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.extendedPanel2.Name = "extendedPanel2";
      this.extendedPanel2.Size = new System.Drawing.Size(200, 25);
      this.extendedPanel2.TabIndex = 5;
      //
      // btnUnterstrichen
      //
      this.btnUnterstrichen.Appearance = System.Windows.Forms.Appearance.Button;
      this.btnUnterstrichen.AutoSize = true;
      this.btnUnterstrichen.Image = ResourcesConfiguration.FI_Unterstrichen_16x16;
      this.btnUnterstrichen.Location = new System.Drawing.Point(177, 1);
      this.btnUnterstrichen.Name = "btnUnterstrichen";
      this.btnUnterstrichen.Size = new System.Drawing.Size(22, 22);
      this.btnUnterstrichen.TabIndex = 10;
      this.btnUnterstrichen.UseVisualStyleBackColor = true;
      this.btnUnterstrichen.CheckedChanged += new System.EventHandler(this.BtnUnterstrichenCheckedChanged);
      //
      // btnFett
      //
      this.btnFett.Appearance = System.Windows.Forms.Appearance.Button;
      this.btnFett.AutoSize = true;
      this.btnFett.Image = ResourcesConfiguration.FI_Fett_16x16;
      this.btnFett.Location = new System.Drawing.Point(135, 1);
      this.btnFett.Name = "btnFett";
      this.btnFett.Size = new System.Drawing.Size(22, 22);
      this.btnFett.TabIndex = 8;
      this.btnFett.UseVisualStyleBackColor = true;
      this.btnFett.CheckedChanged += new System.EventHandler(this.BtnFettCheckedChanged);
      //
      // btnKursiv
      //
      this.btnKursiv.Appearance = System.Windows.Forms.Appearance.Button;
      this.btnKursiv.AutoSize = true;
      this.btnKursiv.Image = ResourcesConfiguration.FI_Kursiv_16x16;
      this.btnKursiv.Location = new System.Drawing.Point(156, 1);
      this.btnKursiv.Name = "btnKursiv";
      this.btnKursiv.Size = new System.Drawing.Size(22, 22);
      this.btnKursiv.TabIndex = 9;
      this.btnKursiv.UseVisualStyleBackColor = true;
      this.btnKursiv.CheckedChanged += new System.EventHandler(this.BtnKursivCheckedChanged);
      //
      // cmbTextgroesse
      //
      this.cmbTextgroesse.Caption = "Textgröße:";
      this.cmbTextgroesse.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.cmbTextgroesse.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
      this.cmbTextgroesse.Location = new System.Drawing.Point(61, 0);
      this.cmbTextgroesse.Margin = new System.Windows.Forms.Padding(0);
      this.cmbTextgroesse.Name = "cmbTextgroesse";
      this.cmbTextgroesse.Size = new System.Drawing.Size(71, 23);
      this.cmbTextgroesse.TabIndex = 7;
      this.cmbTextgroesse.SelectedItemChanged += new System.EventHandler(this.CmbTextgroesseSelectedItemChanged);
      //
      // btnTextfarbe
      //
      this.btnTextfarbe.BackColor = System.Drawing.Color.Black;
      this.btnTextfarbe.Location = new System.Drawing.Point(0, 0);
      this.btnTextfarbe.Margin = new System.Windows.Forms.Padding(0);
      this.btnTextfarbe.Name = "btnTextfarbe";
      this.btnTextfarbe.Size = new System.Drawing.Size(61, 23);
      this.btnTextfarbe.TabIndex = 6;
      this.btnTextfarbe.UseVisualStyleBackColor = false;
      this.btnTextfarbe.BackColorChanged += new System.EventHandler(this.BtnTextfarbeBackColorChanged);
      this.btnTextfarbe.Click += new System.EventHandler(this.BtnTextfarbeClick);
      //
      // extendedLabel9
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel9, 2);
      this.extendedLabel9.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel9.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel9.Location = new System.Drawing.Point(10, 305);
      this.extendedLabel9.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.extendedLabel9.Name = "extendedLabel9";
      this.extendedLabel9.Size = new System.Drawing.Size(88, 20);
      this.extendedLabel9.TabIndex = 22;
      this.extendedLabel9.Text = "Gültigkeit:";
      //
      // cmbGueltigkeit
      //
      this.cmbGueltigkeit.Caption = "Gültigkeit:";
      this.cmbGueltigkeit.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.cmbGueltigkeit.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmbGueltigkeit.Location = new System.Drawing.Point(98, 300);
      this.cmbGueltigkeit.Margin = new System.Windows.Forms.Padding(0);
      this.cmbGueltigkeit.Name = "cmbGueltigkeit";
      this.cmbGueltigkeit.Size = new System.Drawing.Size(200, 23);
      this.cmbGueltigkeit.TabIndex = 13;
      this.cmbGueltigkeit.SelectedItemChanged += new System.EventHandler(this.CmbGueltigkeitSelectedItemChanged);
      //
      // chkGroessenverhaeltnis
      //
      this.chkGroessenverhaeltnis.AutoSize = true;
      this.tableLayoutPanel1.SetColumnSpan(this.chkGroessenverhaeltnis, 2);
      this.chkGroessenverhaeltnis.Location = new System.Drawing.Point(101, 268);
      this.chkGroessenverhaeltnis.Name = "chkGroessenverhaeltnis";
      this.chkGroessenverhaeltnis.Size = new System.Drawing.Size(164, 17);
      this.chkGroessenverhaeltnis.TabIndex = 12;
      this.chkGroessenverhaeltnis.Text = "Größenverhältnis beibehalten";
      this.chkGroessenverhaeltnis.UseVisualStyleBackColor = true;
      this.chkGroessenverhaeltnis.CheckedChanged += new System.EventHandler(this.ChkGroessenverhaeltnisCheckedChanged);
      //
      // chkSkaliert
      //
      this.chkSkaliert.AutoSize = true;
      this.tableLayoutPanel1.SetColumnSpan(this.chkSkaliert, 2);
      this.chkSkaliert.Location = new System.Drawing.Point(101, 243);
      this.chkSkaliert.Name = "chkSkaliert";
      this.chkSkaliert.Size = new System.Drawing.Size(61, 17);
      this.chkSkaliert.TabIndex = 11;
      this.chkSkaliert.Text = "Skaliert";
      this.chkSkaliert.UseVisualStyleBackColor = true;
      this.chkSkaliert.CheckedChanged += new System.EventHandler(this.ChkSkaliertCheckedChanged);
      //
      // pictureBox
      //
      this.tableLayoutPanel1.SetColumnSpan(this.pictureBox, 3);
      this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox.Location = new System.Drawing.Point(331, 40);
      this.pictureBox.Margin = new System.Windows.Forms.Padding(0);
      this.pictureBox.Name = "pictureBox";
      this.tableLayoutPanel1.SetRowSpan(this.pictureBox, 11);
      this.pictureBox.Size = new System.Drawing.Size(244, 250);
      this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBox.TabIndex = 28;
      this.pictureBox.TabStop = false;
      //
      // extendedLabel6
      //
      this.tableLayoutPanel1.SetColumnSpan(this.extendedLabel6, 3);
      this.extendedLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel6.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel6.Location = new System.Drawing.Point(10, 150);
      this.extendedLabel6.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel6.Name = "extendedLabel6";
      this.extendedLabel6.Size = new System.Drawing.Size(288, 20);
      this.extendedLabel6.TabIndex = 15;
      this.extendedLabel6.Text = "Schriftformatierung:";
      this.extendedLabel6.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      //
      // btnSpeichern
      //
      this.btnSpeichern.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnSpeichern.Location = new System.Drawing.Point(421, 595);
      this.btnSpeichern.Margin = new System.Windows.Forms.Padding(0);
      this.btnSpeichern.Name = "btnSpeichern";
      this.btnSpeichern.Size = new System.Drawing.Size(75, 23);
      this.btnSpeichern.TabIndex = 15;
      this.btnSpeichern.Text = "Speichern";
      this.btnSpeichern.UseVisualStyleBackColor = true;
      //
      // btnAbbrechen
      //
      this.btnAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnAbbrechen.Location = new System.Drawing.Point(500, 595);
      this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
      this.btnAbbrechen.Name = "btnAbbrechen";
      this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
      this.btnAbbrechen.TabIndex = 16;
      this.btnAbbrechen.Text = "Abbrechen";
      this.btnAbbrechen.UseVisualStyleBackColor = true;
      //
      // deckWorkspaceUsers
      //
      this.tableLayoutPanel1.SetColumnSpan(this.deckWorkspaceUsers, 9);
      this.deckWorkspaceUsers.Dock = System.Windows.Forms.DockStyle.Fill;
      this.deckWorkspaceUsers.Location = new System.Drawing.Point(10, 335);
      this.deckWorkspaceUsers.Margin = new System.Windows.Forms.Padding(0);
      this.deckWorkspaceUsers.Name = "deckWorkspaceUsers";
      this.deckWorkspaceUsers.Size = new System.Drawing.Size(565, 255);
      this.deckWorkspaceUsers.TabIndex = 14;
      this.deckWorkspaceUsers.TabStop = false;
      this.deckWorkspaceUsers.Text = "<NoText>";
      this.deckWorkspaceUsers.WorkItem = null;
      this.deckWorkspaceUsers.WorkspaceManager = null;
      //
      // pictureBox1
      //
      this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.pictureBox1.Image = ResourcesConfiguration.SI_Information_32x32;
      this.pictureBox1.Location = new System.Drawing.Point(79, 65);
      this.pictureBox1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(16, 16);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 30;
      this.pictureBox1.TabStop = false;
      //
      // btnHelp
      //
      this.btnHelp.Image = ResourcesConfiguration.FI_Hilfe_16x16;
      this.btnHelp.Location = new System.Drawing.Point(10, 595);
      this.btnHelp.Margin = new System.Windows.Forms.Padding(0);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(24, 23);
      this.btnHelp.TabIndex = 32;
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      //
      // windowSmartPartInfo
      //
      this.windowSmartPartInfo.AcceptButton = this.btnSpeichern;
      this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
      this.windowSmartPartInfo.Description = "";
      this.windowSmartPartInfo.MaximizeBox = false;
      this.windowSmartPartInfo.MinimizeBox = false;
      this.windowSmartPartInfo.Modal = true;
      this.windowSmartPartInfo.ShowIcon = false;
      this.windowSmartPartInfo.ShowInTaskbar = false;
      this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.windowSmartPartInfo.Title = "Stempel anlegen/bearbeiten";
      //
      // infoProvider
      //
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      //
      // StempelverwaltungNewEditView
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "StempelverwaltungNewEditView";
      this.Size = new System.Drawing.Size(585, 630);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.extendedPanel2)).EndInit();
      this.extendedPanel2.ResumeLayout(false);
      this.extendedPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.presentationProvider1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
