namespace PeldeRel.Configuration.Presentation.Dap
{
  partial class DapAusgecheckteDokumenteView
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    private void InitializeComponent()
    {
      this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
      this.extendedGroupBoxProgrammBeenden = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.optAnzeigen = new System.Windows.Forms.RadioButton();
      this.optAutoEinchecken = new System.Windows.Forms.RadioButton();
      this.optKeineAktion = new System.Windows.Forms.RadioButton();
      this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
      this.extendedGroupBoxGeltungsbereich = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.optKanzlei = new System.Windows.Forms.RadioButton();
      this.optBenutzer = new System.Windows.Forms.RadioButton();
      this.cmbBenutzer = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
      this.tableLayoutPanelMain.SuspendLayout();
      this.tableLayoutContent.SuspendLayout();
      this.extendedGroupBoxProgrammBeenden.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
      this.extendedGroupBoxGeltungsbereich.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // extendedLabel1
      // 
      this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
      this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
      this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel1.Name = "extendedLabel1";
      this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
      this.extendedLabel1.TabIndex = 0;
      this.extendedLabel1.Text = "Hier können Sie Einstellungen zum Dialog \"Meine Dokumente in Bearbeitung\" treffen.";
      this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // tableLayoutPanelMain
      // 
      this.tableLayoutPanelMain.ColumnCount = 1;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
      this.tableLayoutPanelMain.Controls.Add(this.tableLayoutContent, 0, 2);
      this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.RowCount = 3;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
      this.tableLayoutPanelMain.TabIndex = 2;
      // 
      // tableLayoutContent
      // 
      this.tableLayoutContent.ColumnCount = 3;
      this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutContent.Controls.Add(this.extendedGroupBoxProgrammBeenden, 1, 1);
      this.tableLayoutContent.Controls.Add(this.extendedGroupBoxGeltungsbereich, 1, 0);
      this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutContent.Location = new System.Drawing.Point(3, 53);
      this.tableLayoutContent.Name = "tableLayoutContent";
      this.tableLayoutContent.RowCount = 2;
      this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.30185F));
      this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80.69815F));
      this.tableLayoutContent.Size = new System.Drawing.Size(652, 487);
      this.tableLayoutContent.TabIndex = 1;
      // 
      // extendedGroupBoxProgrammBeenden
      // 
      this.extendedGroupBoxProgrammBeenden.Controls.Add(this.tableLayoutPanel2);
      this.extendedGroupBoxProgrammBeenden.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedGroupBoxProgrammBeenden.Location = new System.Drawing.Point(13, 97);
      this.extendedGroupBoxProgrammBeenden.Name = "extendedGroupBoxProgrammBeenden";
      this.extendedGroupBoxProgrammBeenden.Size = new System.Drawing.Size(626, 387);
      this.extendedGroupBoxProgrammBeenden.TabIndex = 1;
      this.extendedGroupBoxProgrammBeenden.Text = "Programm beenden für ...";
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.extendedLabel3, 1, 6);
      this.tableLayoutPanel2.Controls.Add(this.optAnzeigen, 1, 2);
      this.tableLayoutPanel2.Controls.Add(this.optAutoEinchecken, 1, 3);
      this.tableLayoutPanel2.Controls.Add(this.optKeineAktion, 1, 4);
      this.tableLayoutPanel2.Controls.Add(this.extendedLabel2, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.pictureBoxInfo, 0, 6);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 13);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 7;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(626, 374);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // extendedLabel3
      // 
      this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel3.Location = new System.Drawing.Point(43, 123);
      this.extendedLabel3.Name = "extendedLabel3";
      this.extendedLabel3.Size = new System.Drawing.Size(580, 248);
      this.extendedLabel3.TabIndex = 18;
      this.extendedLabel3.Text = "Die hier getroffenen Einstellungen werden angewendet, wenn Sie im Programm-Modul oder in der Schnellinfo \"Dokumente\" gearbeitet haben.";
      // 
      // optAnzeigen
      // 
      this.optAnzeigen.AutoSize = true;
      this.optAnzeigen.Location = new System.Drawing.Point(43, 38);
      this.optAnzeigen.Name = "optAnzeigen";
      this.optAnzeigen.Size = new System.Drawing.Size(299, 17);
      this.optAnzeigen.TabIndex = 0;
      this.optAnzeigen.TabStop = true;
      this.optAnzeigen.Text = "Das Fenster \"Meine Dokumente in Bearbeitung\" anzeigen";
      this.optAnzeigen.UseVisualStyleBackColor = true;
      // 
      // optAutoEinchecken
      // 
      this.optAutoEinchecken.AutoSize = true;
      this.optAutoEinchecken.Location = new System.Drawing.Point(43, 63);
      this.optAutoEinchecken.Name = "optAutoEinchecken";
      this.optAutoEinchecken.Size = new System.Drawing.Size(321, 17);
      this.optAutoEinchecken.TabIndex = 1;
      this.optAutoEinchecken.TabStop = true;
      this.optAutoEinchecken.Text = "Alle meine Dokumente in Bearbeitung automatisch einchecken";
      this.optAutoEinchecken.UseVisualStyleBackColor = true;
      // 
      // optKeineAktion
      // 
      this.optKeineAktion.AutoSize = true;
      this.optKeineAktion.Location = new System.Drawing.Point(43, 88);
      this.optKeineAktion.Name = "optKeineAktion";
      this.optKeineAktion.Size = new System.Drawing.Size(85, 17);
      this.optKeineAktion.TabIndex = 2;
      this.optKeineAktion.TabStop = true;
      this.optKeineAktion.Text = "Keine Aktion";
      this.optKeineAktion.UseVisualStyleBackColor = true;
      // 
      // extendedLabel2
      // 
      this.tableLayoutPanel2.SetColumnSpan(this.extendedLabel2, 2);
      this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.extendedLabel2.Location = new System.Drawing.Point(3, 3);
      this.extendedLabel2.Name = "extendedLabel2";
      this.extendedLabel2.Size = new System.Drawing.Size(620, 19);
      this.extendedLabel2.TabIndex = 3;
      this.extendedLabel2.Text = "Beim Beenden des TORDEREL Arbeitsplatzes folgende Aktion durchführen:";
      this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // pictureBoxInfo
      // 
      this.pictureBoxInfo.Image = ResourcesConfiguration.SI_Information_32x32;
      this.pictureBoxInfo.Location = new System.Drawing.Point(0, 120);
      this.pictureBoxInfo.Margin = new System.Windows.Forms.Padding(0);
      this.pictureBoxInfo.Name = "pictureBoxInfo";
      this.pictureBoxInfo.Size = new System.Drawing.Size(35, 35);
      this.pictureBoxInfo.TabIndex = 17;
      this.pictureBoxInfo.TabStop = false;
      // 
      // extendedGroupBoxGeltungsbereich
      // 
      this.extendedGroupBoxGeltungsbereich.Controls.Add(this.tableLayoutPanel1);
      this.extendedGroupBoxGeltungsbereich.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedGroupBoxGeltungsbereich.Location = new System.Drawing.Point(13, 3);
      this.extendedGroupBoxGeltungsbereich.Name = "extendedGroupBoxGeltungsbereich";
      this.extendedGroupBoxGeltungsbereich.Size = new System.Drawing.Size(626, 88);
      this.extendedGroupBoxGeltungsbereich.TabIndex = 0;
      this.extendedGroupBoxGeltungsbereich.Text = "Geltungsbereich";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.optKanzlei, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.optBenutzer, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.cmbBenutzer, 1, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 13);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(626, 75);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // optKanzlei
      // 
      this.optKanzlei.AutoSize = true;
      this.optKanzlei.Location = new System.Drawing.Point(3, 3);
      this.optKanzlei.Name = "optKanzlei";
      this.optKanzlei.Size = new System.Drawing.Size(62, 17);
      this.optKanzlei.TabIndex = 0;
      this.optKanzlei.TabStop = true;
      this.optKanzlei.Text = "Kanzlei:";
      this.optKanzlei.UseVisualStyleBackColor = true;
      this.optKanzlei.CheckedChanged += new System.EventHandler(this.optKanzlei_CheckedChanged);
      // 
      // optBenutzer
      // 
      this.optBenutzer.AutoSize = true;
      this.optBenutzer.Location = new System.Drawing.Point(183, 3);
      this.optBenutzer.Name = "optBenutzer";
      this.optBenutzer.Size = new System.Drawing.Size(70, 17);
      this.optBenutzer.TabIndex = 1;
      this.optBenutzer.TabStop = true;
      this.optBenutzer.Text = "Benutzer:";
      this.optBenutzer.UseVisualStyleBackColor = true;
      this.optBenutzer.CheckedChanged += new System.EventHandler(this.optBenutzer_CheckedChanged);
      // 
      // cmbBenutzer
      // 
      this.cmbBenutzer.DisplayMember = null;
      this.cmbBenutzer.Location = new System.Drawing.Point(183, 28);
      this.cmbBenutzer.MinimumSize = new System.Drawing.Size(50, 21);
      this.cmbBenutzer.Name = "cmbBenutzer";
      this.cmbBenutzer.OwnerWorkItem = null;
      this.cmbBenutzer.SelectedItem = null;
      this.cmbBenutzer.SelectedRow = null;
      this.cmbBenutzer.SelectedValue = null;
      this.cmbBenutzer.Size = new System.Drawing.Size(223, 21);
      this.cmbBenutzer.TabIndex = 2;
      this.cmbBenutzer.ValueMember = null;
      // 
      // DapAusgecheckteDokumenteView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
      this.Controls.Add(this.tableLayoutPanelMain);
      this.Name = "DapAusgecheckteDokumenteView";
      this.Size = new System.Drawing.Size(658, 543);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutContent.ResumeLayout(false);
      this.extendedGroupBoxProgrammBeenden.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
      this.extendedGroupBoxGeltungsbereich.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
    private Torderel.Framework.Windows.Controls.ExtendedGroupBox extendedGroupBoxProgrammBeenden;
    private Torderel.Framework.Windows.Controls.ExtendedGroupBox extendedGroupBoxGeltungsbereich;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.RadioButton optAnzeigen;
    private System.Windows.Forms.RadioButton optAutoEinchecken;
    private System.Windows.Forms.RadioButton optKeineAktion;
    private System.Windows.Forms.RadioButton optKanzlei;
    private System.Windows.Forms.RadioButton optBenutzer;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
    private System.Windows.Forms.PictureBox pictureBoxInfo;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbBenutzer;
  }
}
