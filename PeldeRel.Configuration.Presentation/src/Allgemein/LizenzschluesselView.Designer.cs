namespace PeldeRel.Configuration.Presentation.Allgemein
{
    partial class LizenzschluesselView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            this.txtLizenz = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblSerNr = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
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
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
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
            this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie den neuen Lizenzschlüssel eingeben.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
             // 
             // tableLayoutContent
             // 
            this.tableLayoutContent.ColumnCount = 5;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Controls.Add(this.txtLizenz, 3, 2);
            this.tableLayoutContent.Controls.Add(this.lblSerNr, 3, 0);
            this.tableLayoutContent.Controls.Add(this.extendedLabel3, 1, 2);
            this.tableLayoutContent.Controls.Add(this.extendedLabel2, 1, 0);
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
            this.tableLayoutContent.Size = new System.Drawing.Size(658, 493);
            this.tableLayoutContent.TabIndex = 1;
             // 
             // txtLizenz
             // 
            this.txtLizenz.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.LeftAlign;
            this.txtLizenz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLizenz.Location = new System.Drawing.Point(165, 33);
            this.txtLizenz.Margin = new System.Windows.Forms.Padding(0);
            this.txtLizenz.Name = "txtLizenz";
            this.txtLizenz.Size = new System.Drawing.Size(483, 22);
            this.txtLizenz.TabIndex = 3;
            this.txtLizenz.Tag = "Key";
             // 
             // lblSerNr
             // 
            this.lblSerNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSerNr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblSerNr.Location = new System.Drawing.Point(165, 0);
            this.lblSerNr.Margin = new System.Windows.Forms.Padding(0);
            this.lblSerNr.Name = "lblSerNr";
            this.lblSerNr.Size = new System.Drawing.Size(483, 23);
            this.lblSerNr.TabIndex = 2;
            this.lblSerNr.Tag = "SerNr";
             // 
             // extendedLabel3
             // 
            this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new System.Drawing.Point(10, 33);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(150, 23);
            this.extendedLabel3.TabIndex = 1;
            this.extendedLabel3.Text = "Lizenzschlüssel:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
             // 
             // extendedLabel2
             // 
            this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new System.Drawing.Point(10, 0);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(150, 23);
            this.extendedLabel2.TabIndex = 0;
            this.extendedLabel2.Text = "Seriennummer:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
             // 
             // LizenzschluesselView
             // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "LizenzschluesselView";
            this.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtLizenz;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblSerNr;
    }
}
