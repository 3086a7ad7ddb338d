namespace PeldeRel.Configuration.Presentation.Waiting
{
  public partial class WaitingView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Torderel.Framework.Windows.Controls.ExtendedLabel lblText;

    private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;

    private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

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
      this.lblText = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
      this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
      this.SuspendLayout();
      // 
      // lblText
      // 
      this.lblText.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblText.Location = new System.Drawing.Point(5, 52);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(210, 40);
      this.lblText.TabIndex = 1;
      this.lblText.Text = "Daten werden geladen...";
      this.lblText.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
      this.lblText.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
      // 
      // windowSmartPartInfo
      // 
      this.windowSmartPartInfo.AcceptButton = null;
      this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.windowSmartPartInfo.CancelButton = null;
      this.windowSmartPartInfo.ControlBox = false;
      this.windowSmartPartInfo.Description = "";
      this.windowSmartPartInfo.MaximizeBox = false;
      this.windowSmartPartInfo.MinimizeBox = false;
      this.windowSmartPartInfo.Modal = true;
      this.windowSmartPartInfo.ShowIcon = false;
      this.windowSmartPartInfo.ShowInTaskbar = false;
      this.windowSmartPartInfo.Size = new System.Drawing.Size(220, 95);
      this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.windowSmartPartInfo.Title = "Bitte warten...";
      // 
      // infoProvider
      // 
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      // 
      // WaitingView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.lblText);
      this.Name = "WaitingView";
      this.Size = new System.Drawing.Size(220, 95);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
