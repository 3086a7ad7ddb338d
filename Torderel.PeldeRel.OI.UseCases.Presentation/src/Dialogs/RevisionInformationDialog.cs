/*
 * Fills a read-only number box and a comment box from a given revision info, shows the form
 * modally over the Office application window, and turns the Windows Forms result into an
 * OiMessageResult. Afterwards the caller reads the values back through GetRevisionInfo, which
 * reads the same controls, so it reflects what the show call put there and what the user typed. On
 * load, two configured delays run before the window and the comment box are forced into the
 * foreground and focus. Both public calls run inside recorder scopes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.OI.UseCases.Presentation.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Xml.Interface;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    [DmsService(typeof(IOiRevisionInfoDialog))]
    public class RevisionInformationDialog : Form, IOiRevisionInfoDialog
    {
        /// <summary>
        /// Left null until first needed; the SettingsService property fills it.
        /// </summary>
        private IOiSettingsService _oiSettingsService;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelDescription;
        private Label labelComment;
        private TextBox textBoxComment;
        private Label label1;
        private MaskedTextBox textBoxNumber;
        private TableLayoutPanel tableLayoutButtonPanel;
        private Button buttonOk;
        private Button buttonCancel;

        public RevisionInformationDialog()
        {
            InitializeComponent();
        }

        public OiMessageResult ShowRevisionInfoDialog(OiRevisionInfo revisionInfo)
        {
            // The null check runs before any recorder scope is opened.
            if (revisionInfo == null)
            {
                throw new ArgumentNullException("revisionInfo", string.Format("NO {0} given!", "revisionInfo"));
            }

            OiMessageResult retVal;
            using (var scope = DmsRecorder.RecordScope(Reasons.SystemActivity, OpCodes.UseCasePresentationModule.ShowRevisionInfoDialog, source: this))
            {
                // The parent wrapper is disposed as soon as the dialog closes, so its handle is
                // only used inside this block.
                using (var dialogParent = OfficeApplicationDialogParent.GetWindowParent())
                {
                    textBoxNumber.Text = revisionInfo.Number.ToString();
                    textBoxComment.Text = revisionInfo.Comment;

                    scope.RecordInformation(string.Format("before ShowDialog({0})", dialogParent.Handle));

                    // Blocks until the form closes. OK and Cancel carry DialogResult.OK and
                    // DialogResult.Cancel, so either button sets the result, and closing from the
                    // title bar gives Cancel.
                    var result = ShowDialog(dialogParent);
                    
                    scope.RecordInformation(string.Format("after ShowDialog({0})", dialogParent.Handle));

                    retVal = result.ToOiMessageResult();
                }

                scope.SetScopeReturnValue(string.Format("dialog-result = {0}", retVal));
            }

            return retVal;
        }
        public OiRevisionInfo GetRevisionInfo()
        {
            OiRevisionInfo retVal;
            using (var scope = DmsRecorder.RecordScope(Reasons.SystemActivity, OpCodes.UseCasePresentationModule.GetRevisionInfo, source: this))
            {
                // int.Parse throws a FormatException if the number text is not a plain integer.
                // For example, "3" gives Number 3.
                retVal = new OiRevisionInfo {Number = int.Parse(textBoxNumber.Text), Comment = textBoxComment.Text};

                scope.RecordInformation(string.Format("rev-info-dialog: {0} | {1}", retVal.Number, retVal.Comment));
            }
            return retVal;
        }

        /// <summary>
        /// Because this is async void, it returns at the first await and the form keeps showing.
        /// The rest runs later on the UI thread, after the configured delays.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForWindowActivation);
            
            // The process main window is brought to the front first, then this dialog is made the
            // active window above it.
            NativeMethods.SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
            NativeMethods.SetActiveWindow(Handle);
            
            await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForControlFocusing);
            
            BringToFront();
            Activate();
            Focus();
            textBoxComment.Focus();
        }

        /// <summary>
        /// This can run before the delayed steps in OnLoad finish, so focus lands on the comment
        /// box here and again later.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            Activate();
            Invalidate();
            textBoxComment.Focus();
            
            base.OnShown(e);
        }
        
        /// <summary>
        /// Resolves the service once through DmsServiceProvider and caches it. There is no lock; it
        /// is only read from the UI thread.
        /// </summary>
        private IOiSettingsService SettingsService
        {
            get
            {
                if(_oiSettingsService == null)
                {
                    _oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>();
                }
                return _oiSettingsService;
            }
        }
        

        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            // The button's DialogResult already decides what ShowDialog returns; Close only ends
            // the dialog.
            Close();
        }

        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A grid of six columns and nine rows, with fixed spacer rows and columns. Because the
        /// comment box has Multiline set without AcceptsReturn, Enter triggers the OK button and
        /// Escape triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevisionInformationDialog));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelDescription = new Label();
            this.labelComment = new Label();
            this.textBoxComment = new TextBox();
            this.label1 = new Label();
            this.textBoxNumber = new MaskedTextBox();
            this.tableLayoutButtonPanel = new TableLayoutPanel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.FromArgb(243, 242, 239);
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 14F));
            this.tableLayoutPanel1.Controls.Add(this.labelDescription, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelComment, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxComment, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxNumber, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutButtonPanel, 4, 7);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new Size(509, 207);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.labelDescription, 4);
            this.labelDescription.Location = new Point(13, 10);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(458, 26);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Durch diese Änderung wird eine neue Revision erzeugt. Sie können für diese einen Kommentar angeben (die Nummer wird automatisch vergeben).";
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new Point(13, 61);
            this.labelComment.Margin = new Padding(3, 5, 3, 0);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new Size(63, 13);
            this.labelComment.TabIndex = 1;
            this.labelComment.Text = "&Kommentar:";
            // 
            // textBoxComment
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxComment, 2);
            this.textBoxComment.Location = new Point(118, 59);
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new Size(374, 60);
            this.textBoxComment.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 132);
            this.label1.Margin = new Padding(3, 5, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(49, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "&Nummer:";
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new Point(118, 130);
            this.textBoxNumber.Mask = "99999";
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.ReadOnly = true;
            this.textBoxNumber.Size = new Size(89, 20);
            this.textBoxNumber.TabIndex = 4;
            // 
            // tableLayoutButtonPanel
            // 
            this.tableLayoutButtonPanel.ColumnCount = 4;
            this.tableLayoutButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutButtonPanel.Controls.Add(this.buttonOk, 1, 0);
            this.tableLayoutButtonPanel.Controls.Add(this.buttonCancel, 3, 0);
            this.tableLayoutButtonPanel.Dock = DockStyle.Fill;
            this.tableLayoutButtonPanel.Location = new Point(213, 166);
            this.tableLayoutButtonPanel.Name = "tableLayoutButtonPanel";
            this.tableLayoutButtonPanel.RowCount = 1;
            this.tableLayoutButtonPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutButtonPanel.Size = new Size(279, 30);
            this.tableLayoutButtonPanel.TabIndex = 5;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(69, 5);
            this.buttonOk.Margin = new Padding(0, 5, 0, 0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(100, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "&OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.OnButtonOkClicked);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(179, 5);
            this.buttonCancel.Margin = new Padding(0, 5, 0, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.OnButtonCancelClicked);
            // 
            // RevisionInformationDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(509, 207);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RevisionInformationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Neue Revision erzeugen...";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
