namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class VorgangsmappeView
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

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbArchiv = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.rbIndexmaskSelectedEntry = new System.Windows.Forms.RadioButton();
            this.rbIndexmaskOpenSelect = new System.Windows.Forms.RadioButton();
            this.cmbArchive = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.gbAdd = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.rbSearchmaskOpenSelect = new System.Windows.Forms.RadioButton();
            this.rbSearchmaskSelectedEntry = new System.Windows.Forms.RadioButton();
            this.cmbProof = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.gbSearchmask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.extendedLabel8 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel9 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbProofSearchmask = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbDocsSearchmask = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.chkShowOnRevisionSearchmask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.gbIndexmask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.extendedLabel6 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbProofIndexmask = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.extendedLabel7 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.chkShowOnRevisionIndexmask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.cmbDocsIndexmask = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbArchiv.SuspendLayout();
            this.gbAdd.SuspendLayout();
            this.gbSearchmask.SuspendLayout();
            this.gbIndexmask.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(227)))), ((int)(((byte)(226)))));
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(660, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "Hier können Einstellungen zur Vorgangsmappe getroffen werden.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(660, 545);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.gbArchiv, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbAdd, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbSearchmask, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.gbIndexmask, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 53);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(654, 489);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // gbArchiv
            // 
            this.gbArchiv.Controls.Add(this.extendedLabel2);
            this.gbArchiv.Controls.Add(this.rbIndexmaskSelectedEntry);
            this.gbArchiv.Controls.Add(this.rbIndexmaskOpenSelect);
            this.gbArchiv.Controls.Add(this.cmbArchive);
            this.gbArchiv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArchiv.Location = new System.Drawing.Point(0, 0);
            this.gbArchiv.Margin = new System.Windows.Forms.Padding(0);
            this.gbArchiv.Name = "gbArchiv";
            this.gbArchiv.Size = new System.Drawing.Size(322, 80);
            this.gbArchiv.TabIndex = 4;
            this.gbArchiv.Text = "Beim Archivieren ...";
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new System.Drawing.Point(220, 40);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(78, 17);
            this.extendedLabel2.TabIndex = 7;
            this.extendedLabel2.Text = "verwenden";
            // 
            // rbIndexmaskSelectedEntry
            // 
            this.rbIndexmaskSelectedEntry.AutoSize = true;
            this.rbIndexmaskSelectedEntry.Location = new System.Drawing.Point(30, 41);
            this.rbIndexmaskSelectedEntry.Name = "rbIndexmaskSelectedEntry";
            this.rbIndexmaskSelectedEntry.Size = new System.Drawing.Size(64, 17);
            this.rbIndexmaskSelectedEntry.TabIndex = 6;
            this.rbIndexmaskSelectedEntry.Tag = "ArchivierungVariablesZiel";
            this.rbIndexmaskSelectedEntry.Text = "... immer";
            this.rbIndexmaskSelectedEntry.UseVisualStyleBackColor = true;
            // 
            // rbIndexmaskOpenSelect
            // 
            this.rbIndexmaskOpenSelect.AutoSize = true;
            this.rbIndexmaskOpenSelect.Location = new System.Drawing.Point(30, 20);
            this.rbIndexmaskOpenSelect.Name = "rbIndexmaskOpenSelect";
            this.rbIndexmaskOpenSelect.Size = new System.Drawing.Size(199, 17);
            this.rbIndexmaskOpenSelect.TabIndex = 5;
            this.rbIndexmaskOpenSelect.Tag = "ArchivierungVariablesZiel";
            this.rbIndexmaskOpenSelect.Text = "... immer die Archivauswahl anzeigen";
            this.rbIndexmaskOpenSelect.UseVisualStyleBackColor = true;
            // 
            // cmbArchive
            // 
            this.cmbArchive.DisplayMember = null;
            this.cmbArchive.Location = new System.Drawing.Point(100, 39);
            this.cmbArchive.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbArchive.Name = "cmbArchive";
            this.cmbArchive.OwnerWorkItem = null;
            this.cmbArchive.SelectedItem = null;
            this.cmbArchive.SelectedRow = null;
            this.cmbArchive.SelectedValue = null;
            this.cmbArchive.Size = new System.Drawing.Size(112, 21);
            this.cmbArchive.TabIndex = 8;
            this.cmbArchive.Tag = "DefaultTableArchivierung";
            this.cmbArchive.ValueMember = null;
            // 
            // gbAdd
            // 
            this.gbAdd.Controls.Add(this.extendedLabel3);
            this.gbAdd.Controls.Add(this.rbSearchmaskOpenSelect);
            this.gbAdd.Controls.Add(this.rbSearchmaskSelectedEntry);
            this.gbAdd.Controls.Add(this.cmbProof);
            this.gbAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAdd.Location = new System.Drawing.Point(332, 0);
            this.gbAdd.Margin = new System.Windows.Forms.Padding(0);
            this.gbAdd.Name = "gbAdd";
            this.gbAdd.Size = new System.Drawing.Size(322, 80);
            this.gbAdd.TabIndex = 5;
            this.gbAdd.Text = "Beim Einfügen ...";
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new System.Drawing.Point(219, 43);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(79, 17);
            this.extendedLabel3.TabIndex = 7;
            this.extendedLabel3.Text = "verwenden";
            // 
            // rbSearchmaskOpenSelect
            // 
            this.rbSearchmaskOpenSelect.AutoSize = true;
            this.rbSearchmaskOpenSelect.Location = new System.Drawing.Point(30, 20);
            this.rbSearchmaskOpenSelect.Name = "rbSearchmaskOpenSelect";
            this.rbSearchmaskOpenSelect.Size = new System.Drawing.Size(199, 17);
            this.rbSearchmaskOpenSelect.TabIndex = 4;
            this.rbSearchmaskOpenSelect.TabStop = true;
            this.rbSearchmaskOpenSelect.Tag = "EinfuegenVariableQuelle";
            this.rbSearchmaskOpenSelect.Text = "... immer die Archivauswahl anzeigen";
            this.rbSearchmaskOpenSelect.UseVisualStyleBackColor = true;
            this.rbSearchmaskOpenSelect.CheckedChanged += new System.EventHandler(this.RbSearchmaskOpenSelectCheckedChanged);
            // 
            // rbSearchmaskSelectedEntry
            // 
            this.rbSearchmaskSelectedEntry.AutoSize = true;
            this.rbSearchmaskSelectedEntry.Location = new System.Drawing.Point(30, 44);
            this.rbSearchmaskSelectedEntry.Name = "rbSearchmaskSelectedEntry";
            this.rbSearchmaskSelectedEntry.Size = new System.Drawing.Size(64, 17);
            this.rbSearchmaskSelectedEntry.TabIndex = 5;
            this.rbSearchmaskSelectedEntry.TabStop = true;
            this.rbSearchmaskSelectedEntry.Text = "... immer";
            this.rbSearchmaskSelectedEntry.UseVisualStyleBackColor = true;
            // 
            // cmbProof
            // 
            this.cmbProof.DisplayMember = null;
            this.cmbProof.Location = new System.Drawing.Point(100, 40);
            this.cmbProof.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbProof.Name = "cmbProof";
            this.cmbProof.OwnerWorkItem = null;
            this.cmbProof.SelectedItem = null;
            this.cmbProof.SelectedRow = null;
            this.cmbProof.SelectedValue = null;
            this.cmbProof.Size = new System.Drawing.Size(110, 21);
            this.cmbProof.TabIndex = 4;
            this.cmbProof.Tag = "DefaultTableEinfuegen";
            this.cmbProof.ValueMember = null;
            // 
            // gbSearchmask
            // 
            this.gbSearchmask.Controls.Add(this.extendedLabel8);
            this.gbSearchmask.Controls.Add(this.extendedLabel9);
            this.gbSearchmask.Controls.Add(this.cmbProofSearchmask);
            this.gbSearchmask.Controls.Add(this.cmbDocsSearchmask);
            this.gbSearchmask.Controls.Add(this.button1);
            this.gbSearchmask.Controls.Add(this.button2);
            this.gbSearchmask.Controls.Add(this.chkShowOnRevisionSearchmask);
            this.gbSearchmask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSearchmask.Location = new System.Drawing.Point(332, 90);
            this.gbSearchmask.Margin = new System.Windows.Forms.Padding(0);
            this.gbSearchmask.Name = "gbSearchmask";
            this.gbSearchmask.Size = new System.Drawing.Size(322, 100);
            this.gbSearchmask.TabIndex = 6;
            this.gbSearchmask.Text = "Suchmaske";
            // 
            // extendedLabel8
            // 
            this.extendedLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel8.Location = new System.Drawing.Point(3, 43);
            this.extendedLabel8.Name = "extendedLabel8";
            this.extendedLabel8.Size = new System.Drawing.Size(67, 22);
            this.extendedLabel8.TabIndex = 16;
            this.extendedLabel8.Text = "Belege:";
            this.extendedLabel8.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel9
            // 
            this.extendedLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel9.Location = new System.Drawing.Point(3, 16);
            this.extendedLabel9.Name = "extendedLabel9";
            this.extendedLabel9.Size = new System.Drawing.Size(67, 22);
            this.extendedLabel9.TabIndex = 15;
            this.extendedLabel9.Text = "Dokumente:";
            this.extendedLabel9.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbProofSearchmask
            // 
            this.cmbProofSearchmask.DisplayMember = null;
            this.cmbProofSearchmask.Location = new System.Drawing.Point(74, 44);
            this.cmbProofSearchmask.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbProofSearchmask.Name = "cmbProofSearchmask";
            this.cmbProofSearchmask.OwnerWorkItem = null;
            this.cmbProofSearchmask.SelectedItem = null;
            this.cmbProofSearchmask.SelectedRow = null;
            this.cmbProofSearchmask.SelectedValue = null;
            this.cmbProofSearchmask.Size = new System.Drawing.Size(133, 21);
            this.cmbProofSearchmask.TabIndex = 14;
            this.cmbProofSearchmask.Tag = "SearchMask";
            this.cmbProofSearchmask.ValueMember = null;
            // 
            // cmbDocsSearchmask
            // 
            this.cmbDocsSearchmask.DisplayMember = null;
            this.cmbDocsSearchmask.Location = new System.Drawing.Point(74, 15);
            this.cmbDocsSearchmask.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocsSearchmask.Name = "cmbDocsSearchmask";
            this.cmbDocsSearchmask.OwnerWorkItem = null;
            this.cmbDocsSearchmask.SelectedItem = null;
            this.cmbDocsSearchmask.SelectedRow = null;
            this.cmbDocsSearchmask.SelectedValue = null;
            this.cmbDocsSearchmask.Size = new System.Drawing.Size(133, 21);
            this.cmbDocsSearchmask.TabIndex = 13;
            this.cmbDocsSearchmask.Tag = "IndexMask";
            this.cmbDocsSearchmask.ValueMember = null;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(216, 44);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "Standardmaske";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(216, 15);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(93, 23);
            this.button2.TabIndex = 10;
            this.button2.Text = "Standardmaske";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // chkShowOnRevisionSearchmask
            // 
            this.chkShowOnRevisionSearchmask.AutoSize = true;
            this.chkShowOnRevisionSearchmask.Location = new System.Drawing.Point(3, 73);
            this.chkShowOnRevisionSearchmask.Name = "chkShowOnRevisionSearchmask";
            this.chkShowOnRevisionSearchmask.Size = new System.Drawing.Size(194, 17);
            this.chkShowOnRevisionSearchmask.TabIndex = 12;
            this.chkShowOnRevisionSearchmask.Tag = "ShowAlwaysSearchMask";
            this.chkShowOnRevisionSearchmask.Text = "Maske bei Revisionierung anzeigen";
            this.chkShowOnRevisionSearchmask.UseVisualStyleBackColor = true;
            // 
            // gbIndexmask
            // 
            this.gbIndexmask.Controls.Add(this.extendedLabel6);
            this.gbIndexmask.Controls.Add(this.cmbProofIndexmask);
            this.gbIndexmask.Controls.Add(this.extendedLabel7);
            this.gbIndexmask.Controls.Add(this.button3);
            this.gbIndexmask.Controls.Add(this.button4);
            this.gbIndexmask.Controls.Add(this.chkShowOnRevisionIndexmask);
            this.gbIndexmask.Controls.Add(this.cmbDocsIndexmask);
            this.gbIndexmask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbIndexmask.Location = new System.Drawing.Point(0, 90);
            this.gbIndexmask.Margin = new System.Windows.Forms.Padding(0);
            this.gbIndexmask.Name = "gbIndexmask";
            this.gbIndexmask.Size = new System.Drawing.Size(322, 100);
            this.gbIndexmask.TabIndex = 7;
            this.gbIndexmask.Text = "Ablagemaske";
            // 
            // extendedLabel6
            // 
            this.extendedLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel6.Location = new System.Drawing.Point(3, 43);
            this.extendedLabel6.Name = "extendedLabel6";
            this.extendedLabel6.Size = new System.Drawing.Size(67, 22);
            this.extendedLabel6.TabIndex = 13;
            this.extendedLabel6.Text = "Belege:";
            this.extendedLabel6.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbProofIndexmask
            // 
            this.cmbProofIndexmask.DisplayMember = null;
            this.cmbProofIndexmask.Location = new System.Drawing.Point(76, 44);
            this.cmbProofIndexmask.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbProofIndexmask.Name = "cmbProofIndexmask";
            this.cmbProofIndexmask.OwnerWorkItem = null;
            this.cmbProofIndexmask.SelectedItem = null;
            this.cmbProofIndexmask.SelectedRow = null;
            this.cmbProofIndexmask.SelectedValue = null;
            this.cmbProofIndexmask.Size = new System.Drawing.Size(133, 21);
            this.cmbProofIndexmask.TabIndex = 12;
            this.cmbProofIndexmask.Tag = "SearchMask";
            this.cmbProofIndexmask.ValueMember = null;
            // 
            // extendedLabel7
            // 
            this.extendedLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel7.Location = new System.Drawing.Point(3, 16);
            this.extendedLabel7.Name = "extendedLabel7";
            this.extendedLabel7.Size = new System.Drawing.Size(67, 22);
            this.extendedLabel7.TabIndex = 9;
            this.extendedLabel7.Text = "Dokumente:";
            this.extendedLabel7.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(217, 44);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(93, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "Standardmaske";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(218, 15);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(93, 23);
            this.button4.TabIndex = 7;
            this.button4.Text = "Standardmaske";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // chkShowOnRevisionIndexmask
            // 
            this.chkShowOnRevisionIndexmask.AutoSize = true;
            this.chkShowOnRevisionIndexmask.Location = new System.Drawing.Point(3, 73);
            this.chkShowOnRevisionIndexmask.Name = "chkShowOnRevisionIndexmask";
            this.chkShowOnRevisionIndexmask.Size = new System.Drawing.Size(194, 17);
            this.chkShowOnRevisionIndexmask.TabIndex = 10;
            this.chkShowOnRevisionIndexmask.Tag = "ShowAlwaysIndexMask";
            this.chkShowOnRevisionIndexmask.Text = "Maske bei Revisionierung anzeigen";
            this.chkShowOnRevisionIndexmask.UseVisualStyleBackColor = true;
            // 
            // cmbDocsIndexmask
            // 
            this.cmbDocsIndexmask.DisplayMember = null;
            this.cmbDocsIndexmask.Location = new System.Drawing.Point(76, 17);
            this.cmbDocsIndexmask.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDocsIndexmask.Name = "cmbDocsIndexmask";
            this.cmbDocsIndexmask.OwnerWorkItem = null;
            this.cmbDocsIndexmask.SelectedItem = null;
            this.cmbDocsIndexmask.SelectedRow = null;
            this.cmbDocsIndexmask.SelectedValue = null;
            this.cmbDocsIndexmask.Size = new System.Drawing.Size(133, 21);
            this.cmbDocsIndexmask.TabIndex = 11;
            this.cmbDocsIndexmask.Tag = "IndexMask";
            this.cmbDocsIndexmask.ValueMember = null;
            // 
            // VorgangsmappeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "VorgangsmappeView";
            this.Size = new System.Drawing.Size(660, 545);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbArchiv.ResumeLayout(false);
            this.gbArchiv.PerformLayout();
            this.gbAdd.ResumeLayout(false);
            this.gbAdd.PerformLayout();
            this.gbSearchmask.ResumeLayout(false);
            this.gbSearchmask.PerformLayout();
            this.gbIndexmask.ResumeLayout(false);
            this.gbIndexmask.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private System.Windows.Forms.RadioButton rbSearchmaskSelectedEntry;
        private System.Windows.Forms.RadioButton rbSearchmaskOpenSelect;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbProof;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox gbArchiv;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private System.Windows.Forms.RadioButton rbIndexmaskSelectedEntry;
        private System.Windows.Forms.RadioButton rbIndexmaskOpenSelect;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbArchive;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox gbAdd;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox gbSearchmask;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel8;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel9;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbProofSearchmask;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDocsSearchmask;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkShowOnRevisionSearchmask;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox gbIndexmask;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel6;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbProofIndexmask;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel7;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkShowOnRevisionIndexmask;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDocsIndexmask;
    }
}
