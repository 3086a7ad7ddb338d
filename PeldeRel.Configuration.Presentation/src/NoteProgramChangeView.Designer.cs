namespace PeldeRel.Configuration.Presentation {
    partial class NoteProgramChangeView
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
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
            this.chkNoteProgramChange = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutContent.SuspendLayout();
            this.SuspendLayout();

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
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(685, 474);
            this.tableLayoutPanelMain.TabIndex = 2;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(227)))), ((int)(((byte)(226)))));
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(761, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie Einstellungen für die Anzeige des Programmwechsel-Hinweises vorn" +
    "ehmen.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Top;
            // 
            // chkNoteProgramChange
            // 
            this.chkNoteProgramChange.AutoSize = true;
            this.chkNoteProgramChange.Location = new System.Drawing.Point(13, 3);
            this.chkNoteProgramChange.Name = "chkNoteProgramChange";
            this.chkNoteProgramChange.Size = new System.Drawing.Size(306, 17);
            this.chkNoteProgramChange.TabIndex = 0;
            this.chkNoteProgramChange.Tag = "NoteProgramChange";
            this.chkNoteProgramChange.Text = "Hinweis-Dialog für Programmwechsel anzeigen";
            this.chkNoteProgramChange.UseVisualStyleBackColor = true;
            // 
            // tableLayoutContent
            // 
            this.tableLayoutContent.ColumnCount = 3;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Controls.Add(this.chkNoteProgramChange, 1, 0);
            this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutContent.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutContent.Name = "tableLayoutContent";
            this.tableLayoutContent.RowCount = 8;
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Size = new System.Drawing.Size(685, 424);
            this.tableLayoutContent.TabIndex = 1;
            // 
            // NoteProgramChangeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "NoteProgramChangeView";
            this.Size = new System.Drawing.Size(685, 474);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.tableLayoutContent.PerformLayout();
            this.ResumeLayout(false);

        }
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkNoteProgramChange;
        private System.Windows.Forms.TableLayoutPanel tableLayoutContent;

        #endregion
    }
}
