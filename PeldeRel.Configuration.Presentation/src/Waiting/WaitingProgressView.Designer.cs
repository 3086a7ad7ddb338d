namespace PeldeRel.Configuration.Presentation.Waiting
{
  public partial class WaitingProgressView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;

    private System.Windows.Forms.Panel waitingPanel;

    private Torderel.Framework.Windows.Controls.ExtendedLabel lblText;

    private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

    private System.Windows.Forms.Button btnCancel;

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
      this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
      this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
      this.waitingPanel = new System.Windows.Forms.Panel();
      this.lblText = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.btnCancel = new System.Windows.Forms.Button();
      this.waitingPanel.SuspendLayout();
      this.SuspendLayout();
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
      this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.windowSmartPartInfo.Title = "Bitte warten...";
      // 
      // infoProvider
      // 
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      // 
      // waitingPanel
      // 
      this.waitingPanel.BackColor = System.Drawing.SystemColors.Window;
      this.waitingPanel.Controls.Add(this.btnCancel);
      this.waitingPanel.Controls.Add(this.lblText);
      this.waitingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.waitingPanel.Location = new System.Drawing.Point(1, 1);
      this.waitingPanel.Name = "waitingPanel";
      this.waitingPanel.Size = new System.Drawing.Size(218, 121);
      this.waitingPanel.TabIndex = 6;
      // 
      // lblText
      // 
      this.lblText.Font = new System.Drawing.Font("Tahoma", 8F);
      this.lblText.ForeColor = System.Drawing.Color.Black;
      this.lblText.Location = new System.Drawing.Point(10, 50);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(200, 40);
      this.lblText.TabIndex = 6;
      this.lblText.Text = "Bitte warten...";
      this.lblText.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
      this.lblText.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(49, 91);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(114, 23);
      this.btnCancel.TabIndex = 7;
      this.btnCancel.Text = "Abbrechen";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
      // 
      // WaitingProgressView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.waitingPanel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "WaitingProgressView";
      this.Padding = new System.Windows.Forms.Padding(1);
      this.Size = new System.Drawing.Size(220, 123);
      this.waitingPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
