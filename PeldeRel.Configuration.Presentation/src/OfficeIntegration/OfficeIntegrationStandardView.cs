/*
 * Shows a settings view with one tab per profile kind for the selected office application, and
 * creates each tab's content lazily the first time that tab is selected. On load it reads the
 * application name and the invalid-profile list from the injected controller. It marks tabs
 * holding invalid profiles with an icon, and hides the reset button for some install setups. For
 * Outlook it fills a send-mode combo box from a fixed key/text table, and writes each choice into
 * the work item's state. The reset button gets its click behaviour only through an action source
 * binding made in OnLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using PeldeRel.Configuration.Interface.OfficeIntegration;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using IContainer = System.ComponentModel.IContainer;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView")]
    public class OfficeIntegrationStandardView : UserControl
    {
        /// <summary>
        /// Set through the Controller property; every method below reads the application name, the
        /// work item and the invalid profiles from it, so it must be set before OnLoad runs.
        /// </summary>
        private OfficeIntegrationStandardController controller;

        /// <summary>
        /// Static cache for StartupSendModeStringMappings, shared by all instances of this view and
        /// filled on first access.
        /// </summary>
        private static IReadOnlyDictionary<string, string> _startupSendModeStringMappings;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private ExtendedLabel lblInfoText;
        private TableLayoutPanel tableLayoutPanelGrid;
        private Button btnResetStandard;
        private ExtendedTabControl extendedTabControl1;
        private ExtendedComboBox cmbOutlookSendMode;
        private TableLayoutPanel tableLayoutPanel1;
        private ExtendedLabel extendedLabel1;
        private ErrorProvider errorProvider;

        public OfficeIntegrationStandardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CreateNew asks the object builder to create and inject a fresh controller for this view.
        /// </summary>
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        /// <summary>
        /// Creates a tab's smart part only on its first selection; a tab that already holds one
        /// returns at once. The list picks the smart part name by tab index: Outlook swaps in its
        /// own archive view at index 1, and PowerPoint has no insert entry.
        /// </summary>
        private void extendedTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (e.TabInfo.SmartPart != null)
            {
                return;
            }

            IList<string> smartPartNames;
            if (this.Controller.OiApplicationSelected == "Outlook")
            {
                smartPartNames = new List<string>
                                     {
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardQueryTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationOutlookArchiveTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardAddTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardInsertTabView"
                                     };
            }
            else if (this.Controller.OiApplicationSelected == "PowerPoint")
            {
                smartPartNames = new List<string>
                                     {
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardQueryTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardArchiveTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardAddTabView"
                                     };
                // Drops the fourth (insert) tab so the tab count matches the three PowerPoint
                // names.
                if (this.extendedTabControl1.Tabs.Count > 3)
                {
                    this.extendedTabControl1.Tabs.RemoveAt(3);
                }
            }
            else
            {
                smartPartNames = new List<string>
                                     {
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardQueryTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardArchiveTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardAddTabView",
                                         "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardInsertTabView"
                                     };
            }

            // Each smart part is registered under a fresh GUID and the controller's work item, so
            // tabs never share an id.
            e.TabInfo.SmartPart = this.Controller.WorkItem.Services.Get<ISmartPartManager>()
                .AddNewSmartPart(Guid.NewGuid().ToString(), smartPartNames[e.Index], this.Controller.WorkItem);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            IDmsDataManger dmsDataManger = Controller.WorkItem.Services.Get<IDmsDataManger>();

            // The reset button is hidden when IsBo() is true or the install scenario is 5 or 8.
            if (dmsDataManger.IsBo() || dmsDataManger.GetInstallSzenario() == 5 || dmsDataManger.GetInstallSzenario() == 8)
            {
                btnResetStandard.Visible = false;
            }

            // Rows 2 and 3 of the main layout get zero height; row 2 holds the send-mode combo box
            // and its label.
            if (Controller.OiApplicationSelected != "Outlook")
            {
                tableLayoutPanelMain.RowStyles[2].Height = 0;
                tableLayoutPanelMain.RowStyles[3].Height = 0;
            }
            else
            {
                // Items are whole key/value pairs: the combo box shows Value and reports Key.
                foreach (KeyValuePair<string, string> leltem in StartupSendModeStringMappings)
                {
                    cmbOutlookSendMode.Items.Add(leltem);
                }

                cmbOutlookSendMode.DisplayMember = "Value";
                cmbOutlookSendMode.ValueMember = "Key";

                string sendmode = this.Controller.WorkItem.Services.Get<IOfficeIntegrationService>().ReadOutlookSendMode();

                // A stored mode that is not in the table leaves the combo box without a selection.
                // For example, "Always Archive" selects the item shown as "Archivierung immer an".
                if (StartupSendModeStringMappings.ContainsKey(sendmode))
                {
                    KeyValuePair<string, string> item = StartupSendModeStringMappings.SingleOrDefault(mapping => mapping.Key == sendmode);
                    cmbOutlookSendMode.SelectedItem = item;
                }
            }

            // Tab indexes 0 to 3 follow the order in which InitializeComponent adds the query,
            // archive, add and insert tabs.
            if (GetInvalidProfiles(GetSelectedOiApplication(), "Query"))
            {
                SetErrorOnTabCaption(0);
            }

            if (GetInvalidProfiles(GetSelectedOiApplication(), "Archive"))
            {
                SetErrorOnTabCaption(1);
            }

            if (GetInvalidProfiles(GetSelectedOiApplication(), "Add"))
            {
                SetErrorOnTabCaption(2);
            }

            // PowerPoint is skipped here because its insert tab is not part of its profile set.
            if (GetInvalidProfiles(GetSelectedOiApplication(), "Insert") && GetSelectedOiApplication() != OiApplication.PowerPoint)
            {
                SetErrorOnTabCaption(3);
            }

            // Puts the application name in place of the placeholder in the info label text.
            this.lblInfoText.Text = this.lblInfoText.Text.Replace("<<Programm>>", this.Controller.OiApplicationSelected);
           
            // If no action source is registered under this name, the button stays unbound and
            // clicking it does nothing here.
            var resetStandardActionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationResetStandard");
            if (resetStandardActionSource != null)
            {
                resetStandardActionSource.AddNewActionTargetBinding(this.btnResetStandard, "Click");
            }
            // The view opens on the archive tab, index 1.
            this.extendedTabControl1.SelectTab(1);
        }

        private void SetErrorOnTabCaption(int tabIndex)
        {
            // The replaceable icon on a tab caption is the only marker of invalid profiles.
            this.extendedTabControl1.Tabs[tabIndex].Icon = ExtendedTabIconType.ReplaceableIcon;
        }

        /// <summary>
        /// Returns true at the first invalid profile whose application matches and whose section
        /// key contains the section text. The match is a substring test, so "Add" matches any key
        /// containing "Add". An empty list gives false.
        /// </summary>
        public bool GetInvalidProfiles(OiApplication application, string section)
        {
            foreach (Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes.OiProfileBase profile in this.Controller.InvalidProfileList.Values)
            {
                if ((profile.Application == application) && (profile.SectionKey.Contains(section)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the controller's application name exactly and case-sensitively. Any other name
        /// gives Undefined, so GetInvalidProfiles then finds only profiles tagged Undefined.
        /// </summary>
        public OiApplication GetSelectedOiApplication()
        {
            if (Controller.OiApplicationSelected == "Outlook")
            {
                return OiApplication.Outlook;
            }

            if (Controller.OiApplicationSelected == "Word")
            {
                return OiApplication.Word;
            }

            if (Controller.OiApplicationSelected == "Excel")
            {
                return OiApplication.Excel;
            }

            if (Controller.OiApplicationSelected == "PowerPoint")
            {
                return OiApplication.PowerPoint;
            }

            return OiApplication.Undefined;
        }

        /// <summary>
        /// Keys are the stored send-mode strings and values are the texts shown to the user. The
        /// table is built once and reused.
        /// </summary>
        private static IReadOnlyDictionary<string, string> StartupSendModeStringMappings
        {
            get
            {
                return _startupSendModeStringMappings ?? (_startupSendModeStringMappings = new Dictionary<string, string>
                {
                    { "Start Send", "Archivierung aus" },
                    { "Start Archive", "Archivierung an" },
                    { "Always Send", "Archivierung immer aus" },
                    { "Always Archive", "Archivierung immer an" }
                });
            }
        }

        /// <summary>
        /// A null selection is ignored. Otherwise only the key, such as "Start Archive", is stored
        /// in the work item state under the send-mode entry.
        /// </summary>
        private void cmbOutlookSendMode_SelectedItemChanged(object sender, EventArgs e)
        {
            if (cmbOutlookSendMode.SelectedItem != null)
            {
                KeyValuePair<string, string> selectedItem = (KeyValuePair<string, string>)cmbOutlookSendMode.SelectedItem;
                this.Controller.WorkItem.State["PeldeRel.Configuration.OutlookSendMode"] = selectedItem.Key;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the error provider, and then disposes the
        /// base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The main panel has a 40-pixel info row, a 5-pixel spacer, a 25-pixel
        /// send-mode row and a filling row for the tab grid. The four tabs start with no smart
        /// part, so their first selection creates the content.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ExtendedTabInfo tabInfoQuery = new ExtendedTabInfo();
            ExtendedTabInfo tabInfoArchive = new ExtendedTabInfo();
            ExtendedTabInfo tabInfoAdd = new ExtendedTabInfo();
            ExtendedTabInfo tabInfoInsert = new ExtendedTabInfo();
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.lblInfoText = new ExtendedLabel();
            this.tableLayoutPanelGrid = new TableLayoutPanel();
            this.extendedTabControl1 = new ExtendedTabControl();
            this.btnResetStandard = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.extendedLabel1 = new ExtendedLabel();
            this.cmbOutlookSendMode = new ExtendedComboBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelGrid.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.errorProvider).BeginInit();
            this.SuspendLayout();

            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.lblInfoText, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGrid, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelMain.Dock = DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 4;
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(656, 541);
            this.tableLayoutPanelMain.TabIndex = 1;

            this.lblInfoText.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
            this.lblInfoText.Dock = DockStyle.Fill;
            this.lblInfoText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblInfoText.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lblInfoText.Location = new System.Drawing.Point(0, 0);
            this.lblInfoText.Margin = new Padding(0);
            this.lblInfoText.Name = "lblInfoText";
            this.lblInfoText.Size = new System.Drawing.Size(656, 40);
            this.lblInfoText.TabIndex = 0;
            this.lblInfoText.Text = "  Hier können Sie Profile für <<Programm>> konfigurieren.";
            this.lblInfoText.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;

            this.tableLayoutPanelGrid.ColumnCount = 3;
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanelGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelGrid.Controls.Add(this.extendedTabControl1, 0, 0);
            this.tableLayoutPanelGrid.Controls.Add(this.btnResetStandard, 0, 1);
            this.tableLayoutPanelGrid.Dock = DockStyle.Fill;
            this.tableLayoutPanelGrid.Location = new System.Drawing.Point(0, 70);
            this.tableLayoutPanelGrid.Margin = new Padding(0);
            this.tableLayoutPanelGrid.Name = "tableLayoutPanelGrid";
            this.tableLayoutPanelGrid.RowCount = 2;
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanelGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelGrid.Size = new System.Drawing.Size(656, 471);
            this.tableLayoutPanelGrid.TabIndex = 2;

            this.extendedTabControl1.AutoScroll = true;
            this.tableLayoutPanelGrid.SetColumnSpan(this.extendedTabControl1, 3);
            this.extendedTabControl1.Dock = DockStyle.Fill;
            this.extendedTabControl1.HideDisabledTabs = false;
            this.extendedTabControl1.Location = new System.Drawing.Point(3, 3);
            this.extendedTabControl1.Name = "extendedTabControl1";
            this.extendedTabControl1.Size = new System.Drawing.Size(650, 430);
            this.extendedTabControl1.TabAutoSize = false;
            this.extendedTabControl1.TabIndex = 5;
            tabInfoQuery.SmartPart = null;
            tabInfoQuery.Title = "Abfragen";
            tabInfoArchive.SmartPart = null;
            tabInfoArchive.Title = "Archivieren";
            tabInfoAdd.SmartPart = null;
            tabInfoAdd.Title = "Anhängen";
            tabInfoInsert.SmartPart = null;
            tabInfoInsert.Title = "Einfügen";
            this.extendedTabControl1.Tabs.Add(tabInfoQuery);
            this.extendedTabControl1.Tabs.Add(tabInfoArchive);
            this.extendedTabControl1.Tabs.Add(tabInfoAdd);
            this.extendedTabControl1.Tabs.Add(tabInfoInsert);
            this.extendedTabControl1.TabSize = new System.Drawing.Size(0, 0);
            this.extendedTabControl1.Text = "extendedTabControl1";
            this.extendedTabControl1.UseMnemonic = false;
            this.extendedTabControl1.SelectedTabChanged += new EventHandler<SelectedTabChangedEventArgs>(this.extendedTabControl1_SelectedTabChanged);

            this.tableLayoutPanelGrid.SetColumnSpan(this.btnResetStandard, 2);
            this.btnResetStandard.Location = new System.Drawing.Point(5, 441);
            this.btnResetStandard.Margin = new Padding(5, 5, 0, 0);
            this.btnResetStandard.Name = "btnResetStandard";
            this.btnResetStandard.Size = new System.Drawing.Size(190, 23);
            this.btnResetStandard.TabIndex = 4;
            this.btnResetStandard.Text = "Profile auf Standard zurücksetzen";
            this.btnResetStandard.UseVisualStyleBackColor = true;

            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.extendedLabel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbOutlookSendMode, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 45);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(656, 25);
            this.tableLayoutPanel1.TabIndex = 3;

            this.extendedLabel1.Dock = DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new System.Drawing.Point(260, 0);
            this.extendedLabel1.Margin = new Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(396, 25);
            this.extendedLabel1.TabIndex = 4;
            this.extendedLabel1.Text = "Durch diese Option wird festgelegt, ob E-Mails beim Senden archviert werden. ";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;

            this.cmbOutlookSendMode.Caption = "Sende Modus:";
            this.cmbOutlookSendMode.CaptionAlign = CaptionAlignment.Left;
            this.cmbOutlookSendMode.CaptionWidth = 76;
            this.cmbOutlookSendMode.Location = new System.Drawing.Point(5, 0);
            this.cmbOutlookSendMode.Margin = new Padding(5, 0, 0, 0);
            this.cmbOutlookSendMode.Name = "cmbOutlookSendMode";
            this.cmbOutlookSendMode.Size = new System.Drawing.Size(253, 23);
            this.cmbOutlookSendMode.TabIndex = 3;
            this.cmbOutlookSendMode.SelectedItemChanged += new EventHandler(this.cmbOutlookSendMode_SelectedItemChanged);

            this.errorProvider.ContainerControl = this;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "OfficeIntegrationStandardView";
            this.Size = new System.Drawing.Size(656, 541);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelGrid.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.errorProvider).EndInit();
            this.ResumeLayout(false);
        }
    }
}
