/*
 * Presents the rename dialog: a text box bound to the controller's status name, a notice label
 * filled from a resource template, and OK, cancel and help buttons. OnLoad binds the buttons to
 * named save and close actions found through the controller's action source host, binds the text
 * box, and then rewrites the notice for the number of documents that use the status.
 * TxtDokumentstatusTextChanged keeps OK disabled while the typed name equals the loaded one,
 * ignoring spaces, and Enter in the text box runs the save action. The dialog's window settings
 * come from windowSmartPartInfo, which GetSmartPartInfo hands out.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Torderel.Framework.ActionModel;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows;
    using Torderel.Framework.Windows.Forms;

    using Torderel.Framework.WorkItemModel;

    using Torderel.Framework.PresentationModel.Help;
    using Torderel.Framework.Windows.Controls;

    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.Messages;
    using PeldeRel.Configuration.Interface.Business;

    /// <summary>
    /// Dokumentstatus umbenennen View
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusRenameView")]
    public class DokumentstatusRenameView : UserControl, ISmartPartInfoProvider
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtDokumentstatus;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAbbrechen;
        private Torderel.Framework.Windows.Controls.HelpButton helpButton;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblHinweisOben;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

        /// <summary>
        /// Binds the text box to the controller's status object; its DataSource is set in OnLoad.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// The loaded name with all spaces removed, used as the baseline for enabling OK. It stays
        /// empty until OnLoad runs with a non-null status.
        /// </summary>
        private string oldDokuStatus = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DokumentstatusRenameView"/> class.
        /// </summary>
        public DokumentstatusRenameView()
        {
            // Besides building the controls, this attaches TxtDokumentstatusTextChanged and
            // TxtDokumentstatusKeyDown to the text box.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Controller of document status rename view.
        /// </summary>
        [CreateNew]
        public DokumentstatusRenameController Controller { get; set; }

        #endregion

        #region Subscribers

        /// <summary>
        /// Initialisiert die Ansicht beim Laden.
        /// </summary>
        /// <param name="e">
        /// Die Ereignisdaten.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            txtDokumentstatus.SetProperty("BackColor", Color.FromArgb(251, 250, 208));

            // Binds the OK button to the save action by name. If the host has no such source, OK
            // stays unbound.
            IActionSource actionSource =
                    this.Controller.ActionSourceHost.GetActionSource(
                    "PeldeRel.Configuration.Presentation.DokumentstatusRenameEntrySaveAction");

            if (actionSource != null)
            {
                actionSource.AddNewActionTargetBinding(btnOk, "Click");
            }

            // The cancel button runs the close action; windowSmartPartInfo also names this button
            // as its CancelButton.
            actionSource =
                this.Controller.ActionSourceHost.GetActionSource(
                    "PeldeRel.Configuration.Presentation.DokumentstatusRenameEntryCloseAction");

            if (actionSource != null)
            {
                actionSource.AddNewActionTargetBinding(btnAbbrechen, "Click");
            }

            // The data source must be set before SetDataBindings so that the Text binding can
            // resolve StatusBez on it.
            this.bindingSource.DataSource = this.Controller.Dokumentstatus;

            this.SetDataBindings();

            if (this.Controller.Dokumentstatus != null)
            {
                // Stored only after the binding is in place. Spaces are stripped so that "Neuer
                // Status" and "NeuerStatus" later count as the same name.
                this.oldDokuStatus = this.Controller.Dokumentstatus.StatusBez.Replace(" ", "");
                // Only the number of returned document ids is used, to word the notice.
                System.Collections.Generic.IList<string> docIds = this.Controller.WorkItem.Services
                    .Get<IDmsDataManger>().ExistDocumentsWithDokumentstatus(this.Controller.Dokumentstatus);
                if (docIds.Count > 0)
                {
                    // For a positive count, the {0} placeholder becomes the number as text, for
                    // example "3".
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{0}", docIds.Count.ToString());
                }
                else
                {
                    // With no documents, the counting sentence is swapped for a negative one. The
                    // swap happens only if the resource text contains that sentence exactly, and
                    // any other {0} is left for the removal further down.
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Es gibt {0} Dokumente, die den Dokumentstatus \"{1}\" verwenden.", "Es gibt keine Dokumente, die den Dokumentstatus \"{1}\" verwenden.");
                }

                // {1} receives the name as stored, including its spaces, not the stripped
                // baseline.
                this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{1}", this.Controller.Dokumentstatus.StatusBez);

                // For exactly one document, the plural wording is made singular by plain substring
                // replacement.
                if (docIds.Count == 1)
                {
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Dokumente", "Dokument");
                    // The previous replacement turns "Dokumenten" into "Dokumentn", and this one
                    // repairs that to "Dokument".
                    this.lblHinweisOben.Text = this.lblHinweisOben.
                        Text.Replace("Dokumentn", "Dokument");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("die den", "das den");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("wird den", "wird dem");
                    this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("verwenden", "verwendet");
                }
                // No document will be reassigned, so the reassignment sentence is deleted. It
                // still contains the literal {0} because the count branch above did not run.
                if (docIds.Count == 0)
                {
                    this.lblHinweisOben.Text =
                        this.lblHinweisOben.Text.Replace(
                        "Wenn Sie den Dokumentstatus umbenennen, wird den {0} betroffenen Dokumenten der neue Dokumentstatus zugewiesen (Dauer ca. 2 Sekunden pro Dokument).",
                         "");
                    // The label sits in an auto-sized row, so lowering its height shrinks the
                    // layout. The window size is reduced by 30 pixels, and RefreshSmartPartInfo
                    // tells the host to read it again.
                    this.lblHinweisOben.Height = 23;
                    this.windowSmartPartInfo.Size = new Size(this.Width, this.Height - 30);
                    this.FireRefreshSmartPartInfo();
                }
            }
        }

        /// <summary>
        /// Datenbindungen setzen.
        /// </summary>
        private void SetDataBindings()
        {
            // The handler is detached while the binding is added. Otherwise the first push of the
            // name into Text would run it while oldDokuStatus is still empty and switch on OK,
            // which the designer creates disabled.
            this.txtDokumentstatus.TextChanged -= this.TxtDokumentstatusTextChanged;
            // OnPropertyChanged writes every keystroke into StatusBez at once rather than when the
            // field loses focus.
            this.txtDokumentstatus.DataBindings.Add(
                new Binding("Text", this.bindingSource, "StatusBez", true, DataSourceUpdateMode.OnPropertyChanged));

            this.txtDokumentstatus.TextChanged += this.TxtDokumentstatusTextChanged;
        }
        /// <summary>
        /// Reaktion auf Textänderungen
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TxtDokumentstatusTextChanged(object sender, EventArgs e)
        {
            // The comparison is ordinal and case-sensitive after spaces are removed. Against a
            // loaded "Offen", typing "Of fen" disables OK, while "offen" enables it.
            if (this.txtDokumentstatus.Text.Replace(" ", "").Equals(this.oldDokuStatus))
            {
                this.btnOk.Enabled = false;
                return;
            }

            this.btnOk.Enabled = true;
        }
        #endregion

        #region SmartPartInfo

        /// <summary>
        /// Gets is called when a special ControlSmartPartInfo is requested.
        /// </summary>
        /// <param name="smartPartInfoType">The concrete ControlSmartPartInfo type.</param>
        /// <returns>ControlSmartPartInfo of the given type.</returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // infoProvider holds windowSmartPartInfo, which describes the modal fixed dialog, its
            // title and its cancel button.
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the SmartPartInfo of the control should be refreshed.
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        #endregion

        #region Event handling

        /// <summary>
        /// Raises the RefreshSmartPartInfo event.
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list.
            EventHandler handler = this.RefreshSmartPartInfo;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// TxtDokumentstatusKeyDown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TxtDokumentstatusKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the save action directly rather than through btnOk, because the window
            // sets no AcceptButton.
            if (e.KeyCode == Keys.Return && this.btnOk.Enabled)
            {
                IActionSource actionSource =
                    this.Controller.ActionSourceHost.GetActionSource(
                        "PeldeRel.Configuration.Presentation.DokumentstatusRenameEntrySaveAction");

                if (actionSource != null)
                {
                    actionSource.Execute();
                }
            }
        }

        /// <summary>
        /// Reaktion auf OnClick-Event des Hilfe-Buttons.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Die auslösende Ereignis.</param>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // The help file is looked for under the program directory reported by ISystemManager.
            // If it is absent, a message is shown instead of help.
            string installationspfad = Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir;
            if (File.Exists(installationspfad + @"\KonfigTool\DMSKONFIG.chm"))
            {
                IHelpManager helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
                // Help opens only when both the help manager and the named help link are
                // available; otherwise the click does nothing.
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.DokumentenstatusUmbenennen");
                    if (helpLink != null)
                    {
                        HelpObjectInfo currentHelpObject = new HelpObjectInfo(this.Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(currentHelpObject, helpLink);
                    }
                }
            }
            else
            {
                this.Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DokumentstatusRenameView));
            this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
            this.txtDokumentstatus = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblName = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.lblHinweisOben = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanelDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.AutoSize = true;
            this.tableLayoutPanelDialog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelDialog.ColumnCount = 8;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.txtDokumentstatus, 4, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.lblName, 1, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 4, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 6, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 5);
            this.tableLayoutPanelDialog.Controls.Add(this.lblHinweisOben, 1, 1);
            this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 8;
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(480, 140);
            this.tableLayoutPanelDialog.TabIndex = 4;
            // 
            // txtDokumentstatus
            // 
            this.txtDokumentstatus.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtDokumentstatus, 3);
            this.txtDokumentstatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDokumentstatus.Location = new System.Drawing.Point(210, 74);
            this.txtDokumentstatus.Margin = new System.Windows.Forms.Padding(0);
            this.txtDokumentstatus.MaxLength = 20;
            this.txtDokumentstatus.Name = "txtDokumentstatus";
            this.txtDokumentstatus.Size = new System.Drawing.Size(260, 22);
            this.txtDokumentstatus.TabIndex = 1;
            this.txtDokumentstatus.TextChanged += new System.EventHandler(this.TxtDokumentstatusTextChanged);
            this.txtDokumentstatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtDokumentstatusKeyDown);
            // 
            // lblName
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.lblName, 3);
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblName.Location = new System.Drawing.Point(10, 74);
            this.lblName.Margin = new System.Windows.Forms.Padding(0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(200, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Dokumentstatus (max. 20 Zeichen):";
            this.lblName.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(300, 107);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(390, 107);
            this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 107);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 6;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // lblHinweisOben
            // 
            this.tableLayoutPanelDialog.SetColumnSpan(this.lblHinweisOben, 6);
            this.lblHinweisOben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHinweisOben.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblHinweisOben.Location = new System.Drawing.Point(10, 10);
            this.lblHinweisOben.Margin = new System.Windows.Forms.Padding(0);
            this.lblHinweisOben.Name = "lblHinweisOben";
            this.lblHinweisOben.Size = new System.Drawing.Size(460, 54);
            this.lblHinweisOben.TabIndex = 12;
            this.lblHinweisOben.Text = resources.GetString("lblHinweisOben.Text");
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Dokumentstatus umbenennen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // DokumentstatusRenameView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "DokumentstatusRenameView";
            this.Size = new System.Drawing.Size(480, 140);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
