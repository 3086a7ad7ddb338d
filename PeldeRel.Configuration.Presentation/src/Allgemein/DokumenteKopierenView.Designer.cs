namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class DokumenteKopierenView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
            this.extendedGroupBox1 = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkPeInformationReset = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.cmbDocState = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkCreaterReset = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkReminderReset = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPeriodReset = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPaInformationReset = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.extendedGroupBox2 = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chkPeInformationResetLink = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.cmbDocStateLink = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkCreaterResetLink = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkReminderResetLink = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPeriodResetLink = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPaInformationResetLink = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutContent.SuspendLayout();
            this.extendedGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.extendedGroupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie Einstellungen für Dokumente zum Kopieren verwalten.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutContent, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // tableLayoutContent
            // 
            this.tableLayoutContent.ColumnCount = 4;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Controls.Add(this.extendedGroupBox1, 1, 0);
            this.tableLayoutContent.Controls.Add(this.extendedGroupBox2, 1, 1);
            this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutContent.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutContent.Name = "tableLayoutContent";
            this.tableLayoutContent.RowCount = 2;
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 191F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 263F));
            this.tableLayoutContent.Size = new System.Drawing.Size(658, 493);
            this.tableLayoutContent.TabIndex = 2;
            // 
            // extendedGroupBox1
            // 
            this.tableLayoutContent.SetColumnSpan(this.extendedGroupBox1, 2);
            this.extendedGroupBox1.Controls.Add(this.tableLayoutPanel1);
            this.extendedGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedGroupBox1.Location = new System.Drawing.Point(10, 0);
            this.extendedGroupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedGroupBox1.Name = "extendedGroupBox1";
            this.extendedGroupBox1.Size = new System.Drawing.Size(638, 191);
            this.extendedGroupBox1.TabIndex = 9;
            this.extendedGroupBox1.Text = "Dokumente kopieren";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.chkPeInformationReset, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbDocState, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.extendedLabel2, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.chkCreaterReset, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.chkReminderReset, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.chkPeriodReset, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.chkPaInformationReset, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(638, 178);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // chkPeInformationReset
            // 
            this.chkPeInformationReset.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkPeInformationReset, 2);
            this.chkPeInformationReset.Location = new System.Drawing.Point(3, 8);
            this.chkPeInformationReset.Name = "chkPeInformationReset";
            this.chkPeInformationReset.Size = new System.Drawing.Size(223, 17);
            this.chkPeInformationReset.TabIndex = 0;
            this.chkPeInformationReset.Tag = "PE_RESET";
            this.chkPeInformationReset.Text = "Posteingangs-Informationen zurücksetzen";
            this.chkPeInformationReset.UseVisualStyleBackColor = true;
            // 
            // cmbDocState
            // 
            this.cmbDocState.DisplayMember = null;
            this.cmbDocState.Location = new System.Drawing.Point(180, 145);
            this.cmbDocState.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDocState.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocState.Name = "cmbDocState";
            this.cmbDocState.OwnerWorkItem = null;
            this.cmbDocState.SelectedItem = null;
            this.cmbDocState.SelectedRow = null;
            this.cmbDocState.SelectedValue = null;
            this.cmbDocState.Size = new System.Drawing.Size(250, 21);
            this.cmbDocState.TabIndex = 7;
            this.cmbDocState.Tag = "DOKU_STATUS";
            this.cmbDocState.ValueMember = null;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel2.Location = new System.Drawing.Point(0, 145);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(180, 23);
            this.extendedLabel2.TabIndex = 8;
            this.extendedLabel2.Text = "Status des kopierten Dokuments:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // chkCreaterReset
            // 
            this.chkCreaterReset.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkCreaterReset, 2);
            this.chkCreaterReset.Location = new System.Drawing.Point(3, 120);
            this.chkCreaterReset.Name = "chkCreaterReset";
            this.chkCreaterReset.Size = new System.Drawing.Size(129, 17);
            this.chkCreaterReset.TabIndex = 5;
            this.chkCreaterReset.Tag = "ERSTELLER_BEZ_RESET";
            this.chkCreaterReset.Text = "Ersteller zurücksetzen";
            this.chkCreaterReset.UseVisualStyleBackColor = true;
            // 
            // chkReminderReset
            // 
            this.chkReminderReset.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkReminderReset, 2);
            this.chkReminderReset.Location = new System.Drawing.Point(3, 92);
            this.chkReminderReset.Name = "chkReminderReset";
            this.chkReminderReset.Size = new System.Drawing.Size(161, 17);
            this.chkReminderReset.TabIndex = 4;
            this.chkReminderReset.Tag = "WV_RESET";
            this.chkReminderReset.Text = "Wiedervorlage zurücksetzen";
            this.chkReminderReset.UseVisualStyleBackColor = true;
            // 
            // chkPeriodReset
            // 
            this.chkPeriodReset.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkPeriodReset, 2);
            this.chkPeriodReset.Location = new System.Drawing.Point(3, 64);
            this.chkPeriodReset.Name = "chkPeriodReset";
            this.chkPeriodReset.Size = new System.Drawing.Size(111, 17);
            this.chkPeriodReset.TabIndex = 3;
            this.chkPeriodReset.Tag = "FRIST_RESET";
            this.chkPeriodReset.Text = "Frist zurücksetzen";
            this.chkPeriodReset.UseVisualStyleBackColor = true;
            // 
            // chkPaInformationReset
            // 
            this.chkPaInformationReset.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkPaInformationReset, 2);
            this.chkPaInformationReset.Location = new System.Drawing.Point(3, 36);
            this.chkPaInformationReset.Name = "chkPaInformationReset";
            this.chkPaInformationReset.Size = new System.Drawing.Size(226, 17);
            this.chkPaInformationReset.TabIndex = 1;
            this.chkPaInformationReset.Tag = "PA_RESET";
            this.chkPaInformationReset.Text = "Postausgangs-Informationen zurücksetzen";
            this.chkPaInformationReset.UseVisualStyleBackColor = true;
            // 
            // extendedGroupBox2
            // 
            this.tableLayoutContent.SetColumnSpan(this.extendedGroupBox2, 2);
            this.extendedGroupBox2.Controls.Add(this.tableLayoutPanel2);
            this.extendedGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedGroupBox2.Location = new System.Drawing.Point(10, 191);
            this.extendedGroupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedGroupBox2.Name = "extendedGroupBox2";
            this.extendedGroupBox2.Size = new System.Drawing.Size(638, 302);
            this.extendedGroupBox2.TabIndex = 10;
            this.extendedGroupBox2.Text = "Verknüpfung kopieren/erstellen";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.chkPeInformationResetLink, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbDocStateLink, 1, 11);
            this.tableLayoutPanel2.Controls.Add(this.extendedLabel3, 0, 11);
            this.tableLayoutPanel2.Controls.Add(this.chkCreaterResetLink, 0, 9);
            this.tableLayoutPanel2.Controls.Add(this.chkReminderResetLink, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.chkPeriodResetLink, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.chkPaInformationResetLink, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 13;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(638, 289);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // chkPeInformationResetLink
            // 
            this.chkPeInformationResetLink.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.chkPeInformationResetLink, 2);
            this.chkPeInformationResetLink.Location = new System.Drawing.Point(3, 8);
            this.chkPeInformationResetLink.Name = "chkPeInformationResetLink";
            this.chkPeInformationResetLink.Size = new System.Drawing.Size(223, 17);
            this.chkPeInformationResetLink.TabIndex = 0;
            this.chkPeInformationResetLink.Tag = "PE_RESET";
            this.chkPeInformationResetLink.Text = "Posteingangs-Informationen zurücksetzen";
            this.chkPeInformationResetLink.UseVisualStyleBackColor = true;
            // 
            // cmbDocStateLink
            // 
            this.cmbDocStateLink.DisplayMember = null;
            this.cmbDocStateLink.Location = new System.Drawing.Point(180, 145);
            this.cmbDocStateLink.Margin = new System.Windows.Forms.Padding(0);
            this.cmbDocStateLink.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocStateLink.Name = "cmbDocStateLink";
            this.cmbDocStateLink.OwnerWorkItem = null;
            this.cmbDocStateLink.SelectedItem = null;
            this.cmbDocStateLink.SelectedRow = null;
            this.cmbDocStateLink.SelectedValue = null;
            this.cmbDocStateLink.Size = new System.Drawing.Size(250, 21);
            this.cmbDocStateLink.TabIndex = 7;
            this.cmbDocStateLink.Tag = "DOKU_STATUS";
            this.cmbDocStateLink.ValueMember = null;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel3.Location = new System.Drawing.Point(0, 145);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(180, 23);
            this.extendedLabel3.TabIndex = 8;
            this.extendedLabel3.Text = "Status des verknüpften Dokuments:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // chkCreaterResetLink
            // 
            this.chkCreaterResetLink.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.chkCreaterResetLink, 2);
            this.chkCreaterResetLink.Location = new System.Drawing.Point(3, 120);
            this.chkCreaterResetLink.Name = "chkCreaterResetLink";
            this.chkCreaterResetLink.Size = new System.Drawing.Size(129, 17);
            this.chkCreaterResetLink.TabIndex = 5;
            this.chkCreaterResetLink.Tag = "ERSTELLER_BEZ_RESET";
            this.chkCreaterResetLink.Text = "Ersteller zurücksetzen";
            this.chkCreaterResetLink.UseVisualStyleBackColor = true;
            // 
            // chkReminderResetLink
            // 
            this.chkReminderResetLink.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.chkReminderResetLink, 2);
            this.chkReminderResetLink.Location = new System.Drawing.Point(3, 92);
            this.chkReminderResetLink.Name = "chkReminderResetLink";
            this.chkReminderResetLink.Size = new System.Drawing.Size(161, 17);
            this.chkReminderResetLink.TabIndex = 4;
            this.chkReminderResetLink.Tag = "WV_RESET";
            this.chkReminderResetLink.Text = "Wiedervorlage zurücksetzen";
            this.chkReminderResetLink.UseVisualStyleBackColor = true;
            // 
            // chkPeriodResetLink
            // 
            this.chkPeriodResetLink.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.chkPeriodResetLink, 2);
            this.chkPeriodResetLink.Location = new System.Drawing.Point(3, 64);
            this.chkPeriodResetLink.Name = "chkPeriodResetLink";
            this.chkPeriodResetLink.Size = new System.Drawing.Size(111, 17);
            this.chkPeriodResetLink.TabIndex = 3;
            this.chkPeriodResetLink.Tag = "FRIST_RESET";
            this.chkPeriodResetLink.Text = "Frist zurücksetzen";
            this.chkPeriodResetLink.UseVisualStyleBackColor = true;
            // 
            // chkPaInformationResetLink
            // 
            this.chkPaInformationResetLink.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.chkPaInformationResetLink, 2);
            this.chkPaInformationResetLink.Location = new System.Drawing.Point(3, 36);
            this.chkPaInformationResetLink.Name = "chkPaInformationResetLink";
            this.chkPaInformationResetLink.Size = new System.Drawing.Size(226, 17);
            this.chkPaInformationResetLink.TabIndex = 1;
            this.chkPaInformationResetLink.Tag = "PA_RESET";
            this.chkPaInformationResetLink.Text = "Postausgangs-Informationen zurücksetzen";
            this.chkPaInformationResetLink.UseVisualStyleBackColor = true;
            // 
            // DokumenteKopierenView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "DokumenteKopierenView";
            this.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.extendedGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.extendedGroupBox2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox extendedGroupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeInformationReset;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDocState;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkCreaterReset;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkReminderReset;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeriodReset;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPaInformationReset;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox extendedGroupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeInformationResetLink;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDocStateLink;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkCreaterResetLink;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkReminderResetLink;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeriodResetLink;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPaInformationResetLink;
    }
}
