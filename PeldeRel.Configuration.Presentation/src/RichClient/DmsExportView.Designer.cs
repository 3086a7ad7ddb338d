namespace PeldeRel.Configuration.Presentation.RichClient
{
  public partial class DmsExportView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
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
      this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(227)))), ((int)(((byte)(226)))));
      this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
      this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
      this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
      this.extendedLabel1.Name = "extendedLabel1";
      this.extendedLabel1.Size = new System.Drawing.Size(660, 40);
      this.extendedLabel1.TabIndex = 0;
      this.extendedLabel1.Text = "Hier können Sie Einstellungen für den Export von Dateien vornehmen.";
      this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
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
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(660, 545);
      this.tableLayoutPanelMain.TabIndex = 1;
      // 
      // DmsExportView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
      this.Controls.Add(this.tableLayoutPanelMain);
      this.Name = "DmsExportView";
      this.Size = new System.Drawing.Size(660, 545);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
