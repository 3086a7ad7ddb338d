namespace PeldeRel.Configuration.Presentation
{
    partial class AblageSuchmaskenView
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
			this.tableLayoutPanelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// extendedLabel1
			// 
			this.extendedLabel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
			this.extendedLabel1.TabIndex = 0;
			this.extendedLabel1.Text = "Hier können Sie Einstellungen für Ablage- und Suchmasken vornehmen.";
			this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Top;

			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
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
            // AblageSuchmaskenView
            //
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.tableLayoutPanelMain);
			this.Name = "AblageSuchmaskenView";
			this.Size = new System.Drawing.Size(658, 543);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        #endregion
    }
}
