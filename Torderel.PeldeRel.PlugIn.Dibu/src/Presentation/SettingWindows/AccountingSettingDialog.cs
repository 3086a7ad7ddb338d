/*
 * Hosts a modal window with a header, a tab control and Help, OK and Abbrechen buttons, and turns
 * the user's action into a DialogResult on the owning work item before disposing that work item.
 * OnLoad hooks the parent form's closing and builds up to two tabs. Each tab is a tab-content
 * smart part created through the smart part manager against the same work item. The tab contents
 * and OK share the DibuSessionSettings entry in WorkItem.State, which OK copies into the scenario
 * settings and writes. Every exit goes through CloseWindow, which unhooks the closing handler
 * before disposing.
 */
using Torderel.PeldeRel.Interface.Data;
using PeldeRel.PlugIn.Dibu;
using Torderel.PeldeRel.PlugIn.Dibu.Business;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using Torderel.PeldeRel.PlugIn.Dibu.Properties;
using Torderel.PeldeRel.PlugIn.Dibu.Workflow;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Help;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation.SettingWindows
{
    
    [SmartPart("Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialog")]
    public class AccountingSettingDialog : UserControl, ISmartPartInfoProvider
    {
        IDibuDocumentManager _dibuDocumentManager;

        #region Fields

        /// <summary>
        /// Raised on every OK, whether or not any setting changed.
        /// </summary>
        [EventPublication("topic://UpdateDibuShowListView")]
        public event EventHandler UpdateShowList;
        private IContainer components;
        private ExtendedTableLayoutPanel extendedTableLayoutPanel1;
        private WindowSmartPartInfo windowSmartPartInfo;
        private ExtendedTabControl TabControl;
        private Button ButtonAbort;
        private Button ButtonOK;
        private Button button1;
        private Panel pnlHeader;
        private Panel pnlHeaderText;
        private Label lblHeader;
        private Panel pnlUebPicture;
        private PictureBox pictureBoxInfoUeb;
        private SmartPartInfoProvider infoProvider;
        
        #endregion



        #region Constructor

        /// <summary>
        /// The work item is expected to be an AccountingSettingDialogWorkItem; otherwise the cast
        /// in AccountingSettingDialogWorkItem yields null and every close path would throw.
        /// </summary>
        public AccountingSettingDialog([ServiceDependency]ISmartPartManager smartPartManager,
            [ServiceDependency]UIWorkItem workItem)
        {
            InitializeComponent();

            SmartPartManager = smartPartManager;
            WorkItem = workItem;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Resolved from the work item's services on first access and cached in
        /// _dibuDocumentManager afterwards.
        /// </summary>
        public IDibuDocumentManager DibuDocumentManager =>
            _dibuDocumentManager ?? (_dibuDocumentManager = WorkItem.Services.Get<IDibuDocumentManager>());

        private ISmartPartManager SmartPartManager { get; set; }

        private UIWorkItem WorkItem { get; set; }

        private AccountingSettingDialogWorkItem AccountingSettingDialogWorkItem => WorkItem as AccountingSettingDialogWorkItem;

        private ExtendedTabInfo TabBelege { get; set; }

        private ExtendedTabInfo TabDokumente { get; set; }

        #endregion

        #region Override Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (Tracer.TraceMethod())
            {
                // ParentForm is only known once the control sits on a form, so the closing hook is
                // attached here rather than in the constructor.
                if(ParentForm != null)
                    ParentForm.FormClosing += ParentForm_FormClosing;

                InitTabControl();

                ShowDpiAwareImages();
            }
        }

        private void ShowDpiAwareImages()
        {
            SetIconToButton(button1, Resources.FI_Hilfe_ImageIcon);
        }

        private void SetIconToButton(Button button, Icon icon)
        {
            // If scaling yields null, the designer's 16x16 image stays on the button.
            Image img = DpiDrawUtil.GetScaledImageFromIcon(icon,new Size(16,16));
            if (img != null)
            {
                button.Image = img;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var helpManager = WorkItem.Services.Get<IHelpManager>();
            // If the help manager or the link for this dialog is missing, the click does nothing.
            if (helpManager != null)
            {
                var helpLink = helpManager.GetHelpLink("HelpLink.Torderel.Arbeitsplatz.ViewPage.DMS.DiBu.AccountingSettingDialog");
                if(helpLink != null)
                {
                    var helpInfo = new HelpObjectInfo(WorkItem);
                    helpManager.HelpProvider.ExecuteHelpLink(helpInfo, helpLink);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both smart parts are created up front with the same key, so either can fill either tab.
        /// A tab is added only when the scenario has a context ID for it and its smart part is not
        /// null. For example, with only ApContextIdForDokumente set, the dialog shows just a
        /// Dokumente tab and TabBelege stays null.
        /// </summary>
        private void InitTabControl()
        {
            using (Tracer.TraceMethod())
            {
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "create Belege QuickInfo Tab Content");
                var smartPartBelege =
                    SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(),
                        "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialogTabContent",
                        this.WorkItem);
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "create Dokumente QuickInfo Tab Content");
                var smartPartDokumente =
                    SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(),
                        "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialogTabContent",
                        this.WorkItem);

                if (DibuDocumentManager.DmsSzenario.ApContextIdForBelege != null)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Set StartContent: Belege");
                    if (smartPartDokumente != null)
                    {
                        // The state entry is written immediately before each AddTab, so at that
                        // moment it names the tab being added; after both tabs it reads Dokumente.
                        WorkItem.State["CreatingTabContentItem"] = "Belege";
                        TabBelege = TabControl.AddTab("Belege", smartPartDokumente);
                        TabControl.Dock = DockStyle.Fill;
                    }
                }
                if (DibuDocumentManager.DmsSzenario.ApContextIdForDokumente != null)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Set StartContent: Dokumente");
                    if (smartPartBelege != null)
                    {
                        WorkItem.State["CreatingTabContentItem"] = "Dokumente";
                        TabDokumente = TabControl.AddTab("Dokumente", smartPartBelege);
                        TabControl.Dock = DockStyle.Fill;
                    }

                }

            }
        }

        private void FireRefreshSmartPartInfo()
        {

            // Copying the delegate to a local means a handler removed between the check and the
            // call cannot cause a NullReferenceException.
            EventHandler temp = RefreshSmartPartInfo;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }


        private void CloseWindow()
        {
            using (Tracer.TraceMethod())
            {
                // Unhooking first means a later FormClosing no longer reaches
                // ParentForm_FormClosing, so it cannot overwrite an Ok result with Cancel or run
                // this method twice.
                if (ParentForm != null)
                    ParentForm.FormClosing -= ParentForm_FormClosing;
                SmartPartManager = null;
                TabBelege = null;
                TabDokumente = null;
                // DialogResult must already be set before the work item is disposed, which is why
                // every caller sets it first.
                AccountingSettingDialogWorkItem.Dispose();
            }
        }
        #endregion

        #region Interface ISmartPartInfoProvider
        /// <summary>
        /// Answers from infoProvider, whose only item is windowSmartPartInfo: a modal,
        /// fixed-border, centered window with OK as accept button and Abbrechen as cancel button.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        public event EventHandler RefreshSmartPartInfo;
        #endregion

        #region Events
        private void ButtonAbort_Click(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod())
            {
                // Cancel only sets the result and closes; nothing from the session settings is
                // copied or written.
                AccountingSettingDialogWorkItem.DialogResult = DibuDialogResult.Cancel;
                CloseWindow();
            }
        }

        /// <summary>
        /// The order matters. The session settings edited in the tabs are first merged into the
        /// scenario's DibuSettings, which are then marked dirty and written. Individual is set only
        /// after the WriteSettings call.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod())
            {
                // session settings im state des WorkItem
                var workItemSessionSettings = WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.DibuSessionSettings"] as DibuSettings;

                // Eigenschaften der DibuSettings synchronisieren
                DibuDocumentManager.DmsSzenario.DibuSettings.SynchronizeSettings(workItemSessionSettings, DibuDocumentManager.DmsSzenario.DibuSettings);

                DibuDocumentManager.DmsSzenario.DibuSettings.IsDirty = true;
                DibuDocumentManager.DmsSzenario.WriteSettings();

                DibuDocumentManager.DmsSzenario.DibuSettings.Individual = true;


                // The flag is compared as the string "1"; any other value, or a missing entry,
                // skips the message.
                if(WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.MandantenwechselChanged"] as string == "1")
                {
                    //Hinweis auf Mandantenwechsel
                    var messageController = WorkItem.Services.Get<IMessageController>();
                    if(messageController != null)
                        messageController.ShowMessage("DMS00119");
                }

                //Die Liste update ich gleich immer - weil sonst die ListundPreView nicht zusammenpassen
                var handler = UpdateShowList;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
                
                
                // Setting Ok before CloseWindow removes the FormClosing hook, so the closing that
                // follows cannot turn the result into Cancel.
                AccountingSettingDialogWorkItem.DialogResult = DibuDialogResult.Ok;
                CloseWindow();
            }
        }

        /// <summary>
        /// Subscribed to FormClosing. It runs when the window is closed without OK or Abbrechen, for
        /// example from the title bar, and treats that as Cancel.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (Tracer.TraceMethod())
            {
                AccountingSettingDialogWorkItem.DialogResult = DibuDialogResult.Cancel;
                CloseWindow();
            }
        }

        private void TabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            using (Tracer.TraceMethod())
            {
                // Publishes the title of the newly selected tab on the tab-changed topic.
                EventHandler<DataEventArgs<string>> temp = DibuSettingDialogTabChange;
                if (temp != null)
                {
                    temp(this, new DataEventArgs<string>(e.TabInfo.Title));
                }

            }
        }


        #endregion

        [EventPublication("topic://DibuSettingDialogTabChanged")]
        public event EventHandler<DataEventArgs<string>> DibuSettingDialogTabChange;

        #region Disposing

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check keeps the call from
            // dereferencing null; the child controls are disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.extendedTableLayoutPanel1 = new ExtendedTableLayoutPanel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlHeaderText = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlUebPicture = new System.Windows.Forms.Panel();
            this.pictureBoxInfoUeb = new System.Windows.Forms.PictureBox();
            this.TabControl = new ExtendedTabControl();
            this.ButtonAbort = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.infoProvider = new SmartPartInfoProvider();
            this.windowSmartPartInfo = new WindowSmartPartInfo();
            this.extendedTableLayoutPanel1.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlHeaderText.SuspendLayout();
            this.pnlUebPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoUeb)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedTableLayoutPanel1
            // 
            this.extendedTableLayoutPanel1.AutoSize = true;
            this.extendedTableLayoutPanel1.ColumnCount = 4;
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.Controls.Add(this.pnlHeader, 0, 0);
            this.extendedTableLayoutPanel1.Controls.Add(this.TabControl, 0, 1);
            this.extendedTableLayoutPanel1.Controls.Add(this.ButtonAbort, 2, 2);
            this.extendedTableLayoutPanel1.Controls.Add(this.ButtonOK, 1, 2);
            this.extendedTableLayoutPanel1.Controls.Add(this.button1, 0, 2);
            this.extendedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
            this.extendedTableLayoutPanel1.RowCount = 3;
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.extendedTableLayoutPanel1.Size = new System.Drawing.Size(560, 431);
            this.extendedTableLayoutPanel1.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.pnlHeader, 4);
            this.pnlHeader.Controls.Add(this.pnlHeaderText);
            this.pnlHeader.Controls.Add(this.pnlUebPicture);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlHeader.Location = new System.Drawing.Point(10, 10);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(540, 40);
            this.pnlHeader.TabIndex = 7;
            // 
            // pnlHeaderText
            // 
            this.pnlHeaderText.Controls.Add(this.lblHeader);
            this.pnlHeaderText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeaderText.Location = new System.Drawing.Point(43, 0);
            this.pnlHeaderText.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeaderText.Name = "pnlHeaderText";
            this.pnlHeaderText.Size = new System.Drawing.Size(497, 40);
            this.pnlHeaderText.TabIndex = 1;
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.SystemColors.Control;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lblHeader.Size = new System.Drawing.Size(497, 40);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Legen Sie die benutzerspezifischen Einstellungen für Belege buchen fest.";
            // 
            // pnlUebPicture
            // 
            this.pnlUebPicture.BackColor = System.Drawing.SystemColors.Control;
            this.pnlUebPicture.Controls.Add(this.pictureBoxInfoUeb);
            this.pnlUebPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlUebPicture.Location = new System.Drawing.Point(0, 0);
            this.pnlUebPicture.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUebPicture.Name = "pnlUebPicture";
            this.pnlUebPicture.Size = new System.Drawing.Size(43, 40);
            this.pnlUebPicture.TabIndex = 0;
            // 
            // pictureBoxInfoUeb
            // 
            this.pictureBoxInfoUeb.Image = global::Torderel.PeldeRel.PlugIn.Dibu.Properties.Resources.FI_Information_32x32;
            this.pictureBoxInfoUeb.Location = new System.Drawing.Point(5, 5);
            this.pictureBoxInfoUeb.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxInfoUeb.Name = "pictureBoxInfoUeb";
            this.pictureBoxInfoUeb.Size = new System.Drawing.Size(32, 34);
            this.pictureBoxInfoUeb.TabIndex = 0;
            this.pictureBoxInfoUeb.TabStop = false;
            // 
            // TabControl
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.TabControl, 4);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.HideDisabledTabs = false;
            this.TabControl.Location = new System.Drawing.Point(10, 60);
            this.TabControl.Margin = new System.Windows.Forms.Padding(10);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(540, 330);
            this.TabControl.TabAutoSize = false;
            this.TabControl.TabIndex = 3;
            this.TabControl.TabSize = new System.Drawing.Size(0, 0);
            this.TabControl.Text = "extendedTabControl1";
            this.TabControl.UseMnemonic = false;
            this.TabControl.SelectedTabChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectedTabChangedEventArgs>(this.TabControl_SelectedTabChanged);
            // 
            // ButtonAbort
            // 
            this.ButtonAbort.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ButtonAbort.Location = new System.Drawing.Point(468, 403);
            this.ButtonAbort.Name = "ButtonAbort";
            this.ButtonAbort.Size = new System.Drawing.Size(74, 24);
            this.ButtonAbort.TabIndex = 4;
            this.ButtonAbort.Text = "Abbrechen";
            this.ButtonAbort.UseVisualStyleBackColor = true;
            this.ButtonAbort.Click += new System.EventHandler(this.ButtonAbort_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ButtonOK.Location = new System.Drawing.Point(378, 403);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(74, 24);
            this.ButtonOK.TabIndex = 5;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // button1
            // 
            this.button1.Image = global::Torderel.PeldeRel.PlugIn.Dibu.Properties.Resources.FI_Hilfe_16x16;
            this.button1.Location = new System.Drawing.Point(10, 403);
            this.button1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 6;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = this.ButtonOK;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.windowSmartPartInfo.CancelButton = this.ButtonAbort;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.ShowInTaskbar = false;
            this.windowSmartPartInfo.Size = new System.Drawing.Size(560, 446);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Einstellungen Dokumentenmanagement - Digitale Belege buchen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // AccountingSettingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedTableLayoutPanel1);
            this.Name = "AccountingSettingDialog";
            this.Size = new System.Drawing.Size(560, 431);
            this.extendedTableLayoutPanel1.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeaderText.ResumeLayout(false);
            this.pnlUebPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfoUeb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();


        }
        #endregion
    }
}
