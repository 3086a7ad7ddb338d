/*
 * Lets the user choose, in a modal window, the status under which digital receipts are fetched
 * from the receipts service. On load it fills the status combo box from the controller, using the
 * import archive read from the program INI, and preselects the stored value or the default "zu
 * buchen". A change marks the controller dirty; OK writes to the INI only when it is dirty, while
 * Abort and closing the form write nothing. Every exit sets the controller's dialog result and
 * then goes through CloseWindow, which unhooks the FormClosing handler before it disposes the
 * controller's work item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation.SettingWindows
{
  /// <summary>
  /// UserControl für den Dialog um die Einstellungen für das Holen von digitalen Belegen aus Belege online festzulegen.
  /// </summary>
  [SmartPart("Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.DownloadSettingDialog")]
  public class DownloadSettingDialog : UserControl, ISmartPartInfoProvider
  {
    private IContainer components;
    private ExtendedTableLayoutPanel extendedTableLayoutPanel1;
    private Button ButtonAbort;
    private Button ButtonOK;
    private Button ButtonHelp;
    private WindowSmartPartInfo windowSmartPartInfo;
    private Panel pnlHeader;
    private Panel pnlHeaderText;
    private Label lblHeader;
    private Panel pnlUebPicture;
    private PictureBox pictureBoxInfoUeb;
    private ExtendedGroupBox extendedGroupBoxHeader;
    private ExtendedComboBox ComboBoxStatus;
    private BindingSource BindingSourceFilter;
    /// <summary>
    /// Holds windowSmartPartInfo, through which GetSmartPartInfo describes the hosting window:
    /// modal, with a fixed title, OK as the accept button and Abort as the cancel button.
    /// </summary>
    private SmartPartInfoProvider infoProvider;

    #region CTor
    /// <summary>
    /// Initializes a new instance of the <see cref="DownloadSettingDialog" /> class.
    /// </summary>
    public DownloadSettingDialog()
    {
      InitializeComponent();
    }
    #endregion

    /// <summary>
    /// Ruft den Controller ab oder legt diesen fest.
    /// </summary>
    /// <value>Der Controller.</value>
    [CreateNew]
    public DownloadSettingDialogController Controller { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, e))
      {
        if (ParentForm != null)
        {
          // The handler is attached to FormClosing, so closing the window by other means counts as
          // a cancel; the subscription is skipped when there is no parent form yet.
          ParentForm.FormClosing += ParentForm_FormClosing;
        }
        InitControl();
      }
    }

    /// <summary>
    /// Handles the Click event of the ButtonHelp control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ButtonHelp_Click(object sender, EventArgs e)
    {
      Controller.ShowHelp();
    }

    private void InitControl()
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
      {
        // The statuses on offer depend on the import archive configured in the program INI, so
        // that archive is read first and passed to GetStatus.
        IList<string> results = Controller.GetStatus(Controller.GetImportArchivFromProgramIni());
        BindingSourceFilter.DataSource = results;
        // Existing data bindings are cleared so that the combo box is fed only through
        // BindingSourceFilter.
        ComboBoxStatus.DataBindings.Clear();
        ComboBoxStatus.DataSource = BindingSourceFilter;
        // The stored value becomes the baseline that ComboBoxStatus_SelectedValueChanged compares
        // the selection against.
        Controller.ActualSettingsValue = Controller.ReadSettingsFromProgramIni();
        // An empty or whitespace setting shows "zu buchen" in the box, while the baseline itself
        // stays blank.
        if (string.IsNullOrWhiteSpace(Controller.ActualSettingsValue))
        {
          ComboBoxStatus.Text = "zu buchen";
        }
        else
        {
          ComboBoxStatus.Text = Controller.ActualSettingsValue;
        }
      }
    }

    private void FireRefreshSmartPartInfo()
    {
      RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
    }

    private void CloseWindow()
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
      {
        if (ParentForm != null)
        {
          ParentForm.FormClosing -= ParentForm_FormClosing;
        }
        // Disposing the controller's work item is the single teardown step for OK, Abort and
        // closing. The FormClosing handler is removed first, so a close that follows cannot
        // overwrite an OK result with Cancel.
        Controller.WorkItem.Dispose();
      }
    }

    #region InfoProvider

    /// <summary>
    /// Ruft die InfoProvider ab
    /// </summary>
    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      // Delegates to infoProvider, whose only item is windowSmartPartInfo.
      return infoProvider.GetSmartPartInfo(smartPartInfoType);
    }
    #endregion

    #region Events
    /// <summary>
    /// Occurs when [refresh smart part info].
    /// </summary>
    public event EventHandler RefreshSmartPartInfo;

    /// <summary>
    /// Handles the SelectedValueChanged event of the ComboBoxStatus control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ComboBoxStatus_SelectedValueChanged(object sender, EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
      {
        // Only a real difference marks the setting dirty, and the flag is never reset here.
        // Choosing another status and then the original again still counts as dirty, so OK writes
        // the original value back.
        if (Controller.ActualSettingsValue != ComboBoxStatus.Text)
        {
          Controller.IsSettingDirty = true;
          Controller.ActualSettingsValue = ComboBoxStatus.Text;
        }
      }
    }

    /// <summary>
    /// Handles the Click event of the ButtonAbort control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ButtonAbort_Click(object sender, EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
      {
        // Cancel discards the selection: nothing is written to the INI, even when the setting is
        // dirty.
        Controller.DownloadSettingDialogWorkItem.DialogResult = global::PeldeRel.PlugIn.Dibu.DibuDialogResult.Cancel;
        CloseWindow();
      }
    }

    /// <summary>
    /// Handles the Click event of the ButtonOK control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ButtonOK_Click(object sender, EventArgs e)
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
      {
        // When no change was recorded, OK reports success without writing to the INI.
        if (Controller.IsSettingDirty)
          Controller.WriteSettingsToProgramIni();
        Controller.DownloadSettingDialogWorkItem.DialogResult = global::PeldeRel.PlugIn.Dibu.DibuDialogResult.Ok;
        CloseWindow();
      }
    }

    /// <summary>
    /// Handles the FormClosing event of the ParentForm control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
    private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
      {
        // Reached only when the form closes without either button, because CloseWindow removes
        // this handler first; the result here is always Cancel.
        Controller.DownloadSettingDialogWorkItem.DialogResult = global::PeldeRel.PlugIn.Dibu.DibuDialogResult.Cancel;
        CloseWindow();
      }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        // components also owns BindingSourceFilter, so the binding source is released here too.
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out four rows (a 50-pixel header, a 30-pixel caption, a stretching status row and a
    /// 50-pixel button row) over columns of stretch, 90, 90 and 10 pixels. Help, OK and Abort sit
    /// in columns 0 to 2.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.extendedTableLayoutPanel1 = new ExtendedTableLayoutPanel();
      this.ComboBoxStatus = new ExtendedComboBox();
      this.extendedGroupBoxHeader = new ExtendedGroupBox();
      this.pnlHeader = new Panel();
      this.pnlHeaderText = new Panel();
      this.lblHeader = new Label();
      this.pnlUebPicture = new Panel();
      this.pictureBoxInfoUeb = new PictureBox();
      this.ButtonAbort = new Button();
      this.ButtonOK = new Button();
      this.ButtonHelp = new Button();
      this.infoProvider = new SmartPartInfoProvider();
      this.windowSmartPartInfo = new WindowSmartPartInfo();
      this.BindingSourceFilter = new BindingSource(this.components);
      this.extendedTableLayoutPanel1.SuspendLayout();
      this.pnlHeader.SuspendLayout();
      this.pnlHeaderText.SuspendLayout();
      this.pnlUebPicture.SuspendLayout();
      ((ISupportInitialize)this.pictureBoxInfoUeb).BeginInit();
      ((ISupportInitialize)this.BindingSourceFilter).BeginInit();
      this.SuspendLayout();
      // 
      // extendedTableLayoutPanel1
      // 
      this.extendedTableLayoutPanel1.AutoSize = true;
      this.extendedTableLayoutPanel1.ColumnCount = 4;
      this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
      this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
      this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.extendedTableLayoutPanel1.Controls.Add(this.ComboBoxStatus, 0, 2);
      this.extendedTableLayoutPanel1.Controls.Add(this.extendedGroupBoxHeader, 0, 1);
      this.extendedTableLayoutPanel1.Controls.Add(this.pnlHeader, 0, 0);
      this.extendedTableLayoutPanel1.Controls.Add(this.ButtonAbort, 2, 3);
      this.extendedTableLayoutPanel1.Controls.Add(this.ButtonOK, 1, 3);
      this.extendedTableLayoutPanel1.Controls.Add(this.ButtonHelp, 0, 3);
      this.extendedTableLayoutPanel1.Dock = DockStyle.Fill;
      this.extendedTableLayoutPanel1.Location = new Point(0, 0);
      this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
      this.extendedTableLayoutPanel1.RowCount = 4;
      this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
      this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
      this.extendedTableLayoutPanel1.Size = new Size(401, 199);
      this.extendedTableLayoutPanel1.TabIndex = 0;
      // 
      // ComboBoxStatus
      // 
      this.ComboBoxStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.ComboBoxStatus.Caption = "Status:";
      this.ComboBoxStatus.CaptionAlign = CaptionAlignment.Left;
      this.ComboBoxStatus.CaptionWidth = 40;
      this.extendedTableLayoutPanel1.SetColumnSpan(this.ComboBoxStatus, 3);
      this.ComboBoxStatus.Location = new Point(10, 90);
      this.ComboBoxStatus.Margin = new Padding(10, 10, 0, 0);
      this.ComboBoxStatus.Name = "ComboBoxStatus";
      this.ComboBoxStatus.Size = new Size(381, 23);
      this.ComboBoxStatus.TabIndex = 9;
      this.ComboBoxStatus.SelectedValueChanged += new EventHandler(this.ComboBoxStatus_SelectedValueChanged);
      // 
      // extendedGroupBoxHeader
      // 
      this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedGroupBoxHeader, 3);
      this.extendedGroupBoxHeader.Dock = DockStyle.Fill;
      this.extendedGroupBoxHeader.Location = new Point(10, 60);
      this.extendedGroupBoxHeader.Margin = new Padding(10, 10, 0, 0);
      this.extendedGroupBoxHeader.Name = "extendedGroupBoxHeader";
      this.extendedGroupBoxHeader.Size = new Size(381, 20);
      this.extendedGroupBoxHeader.TabIndex = 8;
      this.extendedGroupBoxHeader.TabStop = false;
      this.extendedGroupBoxHeader.Text = "Belege wie folgt ablegen:";
      // 
      // pnlHeader
      // 
      this.pnlHeader.BackColor = SystemColors.ControlDark;
      this.extendedTableLayoutPanel1.SetColumnSpan(this.pnlHeader, 4);
      this.pnlHeader.Controls.Add(this.pnlHeaderText);
      this.pnlHeader.Controls.Add(this.pnlUebPicture);
      this.pnlHeader.Dock = DockStyle.Fill;
      this.pnlHeader.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.pnlHeader.ForeColor = SystemColors.ControlText;
      this.pnlHeader.Location = new Point(10, 10);
      this.pnlHeader.Margin = new Padding(10, 10, 10, 0);
      this.pnlHeader.Name = "pnlHeader";
      this.pnlHeader.Size = new Size(381, 40);
      this.pnlHeader.TabIndex = 7;
      // 
      // pnlHeaderText
      // 
      this.pnlHeaderText.Controls.Add(this.lblHeader);
      this.pnlHeaderText.Dock = DockStyle.Fill;
      this.pnlHeaderText.Location = new Point(43, 0);
      this.pnlHeaderText.Margin = new Padding(0);
      this.pnlHeaderText.Name = "pnlHeaderText";
      this.pnlHeaderText.Size = new Size(338, 40);
      this.pnlHeaderText.TabIndex = 1;
      // 
      // lblHeader
      // 
      this.lblHeader.BackColor = SystemColors.Control;
      this.lblHeader.Dock = DockStyle.Fill;
      this.lblHeader.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblHeader.Location = new Point(0, 0);
      this.lblHeader.Margin = new Padding(0);
      this.lblHeader.Name = "lblHeader";
      this.lblHeader.Padding = new Padding(0, 5, 0, 0);
      this.lblHeader.Size = new Size(338, 40);
      this.lblHeader.TabIndex = 0;
      this.lblHeader.Text = "Legen Sie die Einstellungen (benutzerspezifisch) für das Holen von digitalen Belegen aus Belege online fest.";
      // 
      // pnlUebPicture
      // 
      this.pnlUebPicture.BackColor = SystemColors.Control;
      this.pnlUebPicture.Controls.Add(this.pictureBoxInfoUeb);
      this.pnlUebPicture.Dock = DockStyle.Left;
      this.pnlUebPicture.Location = new Point(0, 0);
      this.pnlUebPicture.Margin = new Padding(0);
      this.pnlUebPicture.Name = "pnlUebPicture";
      this.pnlUebPicture.Size = new Size(43, 40);
      this.pnlUebPicture.TabIndex = 0;
      // 
      // pictureBoxInfoUeb
      // 
      this.pictureBoxInfoUeb.BackColor = SystemColors.Control;
      this.pictureBoxInfoUeb.Image = Properties.Resources.FI_Information_32x32;
      this.pictureBoxInfoUeb.Location = new Point(5, 5);
      this.pictureBoxInfoUeb.Margin = new Padding(0);
      this.pictureBoxInfoUeb.Name = "pictureBoxInfoUeb";
      this.pictureBoxInfoUeb.Size = new Size(32, 34);
      this.pictureBoxInfoUeb.TabIndex = 0;
      this.pictureBoxInfoUeb.TabStop = false;
      // 
      // ButtonAbort
      // 
      this.ButtonAbort.Anchor = AnchorStyles.None;
      this.ButtonAbort.Location = new Point(309, 162);
      this.ButtonAbort.Name = "ButtonAbort";
      this.ButtonAbort.Size = new Size(74, 24);
      this.ButtonAbort.TabIndex = 4;
      this.ButtonAbort.Text = "Abbrechen";
      this.ButtonAbort.UseVisualStyleBackColor = true;
      this.ButtonAbort.Click += new EventHandler(this.ButtonAbort_Click);
      // 
      // ButtonOK
      // 
      this.ButtonOK.Anchor = AnchorStyles.None;
      this.ButtonOK.Location = new Point(219, 162);
      this.ButtonOK.Name = "ButtonOK";
      this.ButtonOK.Size = new Size(74, 24);
      this.ButtonOK.TabIndex = 5;
      this.ButtonOK.Text = "OK";
      this.ButtonOK.UseVisualStyleBackColor = true;
      this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
      // 
      // ButtonHelp
      // 
      this.ButtonHelp.Anchor = AnchorStyles.Left;
      this.ButtonHelp.Image = Properties.Resources.FI_Hilfe_16x16;
      this.ButtonHelp.Location = new Point(10, 162);
      this.ButtonHelp.Margin = new Padding(10, 3, 3, 3);
      this.ButtonHelp.Name = "ButtonHelp";
      this.ButtonHelp.Size = new Size(24, 24);
      this.ButtonHelp.TabIndex = 6;
      this.ButtonHelp.UseVisualStyleBackColor = true;
      this.ButtonHelp.Click += new EventHandler(this.ButtonHelp_Click);
      // 
      // windowSmartPartInfo
      // 
      this.windowSmartPartInfo.AcceptButton = this.ButtonOK;
      this.windowSmartPartInfo.CancelButton = this.ButtonAbort;
      this.windowSmartPartInfo.Description = "";
      this.windowSmartPartInfo.MaximizeBox = false;
      this.windowSmartPartInfo.MinimizeBox = false;
      this.windowSmartPartInfo.MinimumSize = new Size(401, 200);
      this.windowSmartPartInfo.Modal = true;
      this.windowSmartPartInfo.ShowIcon = false;
      this.windowSmartPartInfo.ShowInTaskbar = false;
      this.windowSmartPartInfo.Size = new Size(401, 200);
      this.windowSmartPartInfo.StartPosition = FormStartPosition.CenterScreen;
      this.windowSmartPartInfo.Title = "Einstellungen Dokumentenmanagement - Digitale Belege buchen";
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      // 
      // DownloadSettingDialog
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.Controls.Add(this.extendedTableLayoutPanel1);
      this.Name = "DownloadSettingDialog";
      this.Size = new Size(401, 199);
      this.extendedTableLayoutPanel1.ResumeLayout(false);
      this.pnlHeader.ResumeLayout(false);
      this.pnlHeaderText.ResumeLayout(false);
      this.pnlUebPicture.ResumeLayout(false);
      ((ISupportInitialize)this.pictureBoxInfoUeb).EndInit();
      ((ISupportInitialize)this.BindingSourceFilter).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
