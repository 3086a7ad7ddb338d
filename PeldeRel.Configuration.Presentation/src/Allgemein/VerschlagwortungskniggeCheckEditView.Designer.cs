using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein {
    using System;
    using PeldeRel.Configuration.Interface;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel.Help;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows.Controls;
    using Torderel.Framework.Windows.Forms;

    [SmartPart("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditView")]
    public class VerschlagwortungskniggeCheckEditView
        : System.Windows.Forms.UserControl, ISmartPartInfoProvider {
        private IGridPresentation gridPresentation;

        private VerschlagwortungskniggeNewEditController controller;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private global::Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContent;
        private ExtendedTextBox txtBeschreibung;
        private ExtendedGridComboBox cmbBereich;
        private ExtendedGridComboBox cmbOrdner;
        private ExtendedGridComboBox cmbRegister;
        private ExtendedLabel extendedLabel5;
        private ExtendedLabel extendedLabel4;
        private ExtendedLabel extendedLabel3;
        private ExtendedLabel extendedLabel2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.BindingSource bindingSourceBeschreibung;
        private HelpButton helpButton;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private SmartPartInfoProvider infoProvider;

        public VerschlagwortungskniggeCheckEditView() {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is a shortcut to the GridPresentation service.
        /// </summary>
        public IGridPresentation GridPresentation {
            get {
                // resolve the service only when needed
                if (this.gridPresentation == null) {
                    this.gridPresentation = this.Controller.WorkItem.Services.Get<IGridPresentation>();
                }

                return this.gridPresentation;
            }
        }

        /// <summary>
        /// HauptController.
        /// </summary>
        [CreateNew]
        public VerschlagwortungskniggeNewEditController Controller {
            get {
                return this.controller;
            }

            set {
                this.controller = value;
                this.controller.PropertyChanged += this.ControllerPropertyChanged;
            }
        }

        private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // zentrale Actionsources an die Buttons binden
            var btnSaveActionSource =
                this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditSaveAction");
            if (btnSaveActionSource != null) {
                btnSaveActionSource.AddNewActionTargetBinding(this.btnSave, "Click");
            }

            var btnCancelActionSource =
               this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditCloseAction");

            if (btnCancelActionSource != null) {
                btnCancelActionSource.AddNewActionTargetBinding(this.btnCancel, "Click");
            }

            if(this.Controller.BereichCollection != null) {
                this.cmbBereich.DisplayMember = "NameDms";
                this.cmbBereich.ValueMember = "ID";

                this.Controller.BereichCollection.Insert(0, null);
                this.cmbBereich.DataSource = this.Controller.BereichCollection;
                this.cmbBereich.SearchColumnsOption = Framework.Windows.Controls.SearchColumnsOption.VisibleColumns;
                this.cmbBereich.SetSearchColumns("NameDms");
                this.GridPresentation.FormatGridCombo(this.cmbBereich);
            }

            if(this.Controller.BeschreibungNewEditData != null) {
                this.bindingSourceBeschreibung.DataSource = this.Controller.BeschreibungNewEditData;

                this.SetDataBindings();

                if(this.Controller.BeschreibungNewEditData.Fehler != null) {
                    if(this.Controller.BeschreibungNewEditData.Fehler.Contains("1")) {
                        this.errorProvider.SetError(this.cmbBereich, "Bereich auswählen");
                    }
                    if(this.Controller.BeschreibungNewEditData.Fehler.Contains("2")) {
                        this.errorProvider.SetError(this.cmbOrdner, "Ordner auswählen");
                    }
                    if(this.Controller.BeschreibungNewEditData.Fehler.Contains("3")) {
                        this.errorProvider.SetError(this.cmbRegister, "Register auswählen");
                    }
                }

                this.FireRefreshSmartPartInfo();
            }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        public event EventHandler RefreshSmartPartInfo;

        private void SetDataBindings() {
            this.cmbBereich.DataBindings.Add(
                new System.Windows.Forms.Binding(
                    "SelectedValue",
                    this.bindingSourceBeschreibung,
                    "ArpBereichId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));

            this.txtBeschreibung.DataBindings.Add(
                new System.Windows.Forms.Binding(
                    "Text",
                    this.bindingSourceBeschreibung,
                    "BetreffExt", true));

            if(!this.Controller.BeschreibungNewEditData.IsNew && this.Controller.BeschreibungNewEditData.BetreffExt == null) {
                this.txtBeschreibung.Enabled = false;
            }
            else {
                this.txtBeschreibung.SetProperty("BackColor", System.Drawing.Color.FromArgb(251,250,208));
            }
        }

        private void CmbOrdnerSelectedValueChanged(object sender, EventArgs e) {
            var ordnerlist = this.cmbOrdner.DataSource as System.Collections.Generic.IList<Interface.Business.ARP.IArpOrdner>;

            this.Controller.BeschreibungNewEditData.ArpOrdnerBez = this.cmbOrdner.Text;

            if(string.IsNullOrEmpty(this.cmbOrdner.Text)) {
                this.cmbRegister.DataSource = null;
                this.cmbRegister.Enabled = false;
            }

            if(ordnerlist != null) {
                if(this.cmbOrdner.SelectedValue != null && this.Controller.BeschreibungNewEditData.ArpOrdnerId.ToString() == this.cmbOrdner.SelectedValue.ToString()) {
                    foreach(var i in ordnerlist) {
                        if(this.cmbOrdner.SelectedValue != null && i != null) {
                            if(i.Id.ToString(System.Globalization.CultureInfo.InvariantCulture).Equals(this.cmbOrdner.SelectedValue.ToString()) && i.Register != null) {
                                if(i.Register.Count > 0 && i.Register[0] != null) {
                                    i.Register.Insert(0, null);
                                }

                                this.cmbRegister.Enabled = true;
                                this.cmbRegister.DataSource = i.Register;
                                this.cmbRegister.DisplayMember = "Name";
                                this.cmbRegister.ValueMember = "ID";
                                this.cmbRegister.SearchColumnsOption = Framework.Windows.Controls.SearchColumnsOption.VisibleColumns;
                                this.cmbRegister.SetSearchColumns("Name");

                                this.GridPresentation.FormatGridCombo(this.cmbRegister);

                                if(this.cmbRegister.DataBindings.Count == 0) {
                                    this.cmbRegister.DataBindings.Add(
                                            new System.Windows.Forms.Binding(
                                                "Text",
                                                this.bindingSourceBeschreibung,
                                                "ArpRegisterBez", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                                }
                                this.Controller.BeschreibungNewEditData.ArpOrdnerId = Int32.Parse(this.cmbOrdner.SelectedValue.ToString());
                            }
                        }
                    }
                }
                else {
                    foreach(var i in ordnerlist) {
                        if(this.cmbOrdner.SelectedValue != null && i != null) {
                            if(i.Id.ToString(System.Globalization.CultureInfo.InvariantCulture).Equals(this.cmbOrdner.SelectedValue.ToString()) && i.Register != null) {
                                if(i.Register.Count > 0 && i.Register[0] != null) {
                                    i.Register.Insert(0, null);
                                }

                                this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
                                this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;

                                this.cmbRegister.Enabled = true;
                                this.cmbRegister.DataBindings.Clear();
                                this.cmbRegister.DataSource = i.Register;
                                this.cmbRegister.DisplayMember = "Name";
                                this.cmbRegister.ValueMember = "ID";
                                this.cmbRegister.SearchColumnsOption = Framework.Windows.Controls.SearchColumnsOption.VisibleColumns;
                                this.cmbRegister.SetSearchColumns("Name");
                                this.GridPresentation.FormatGridCombo(this.cmbRegister);
                                if(this.cmbRegister.DataBindings.Count == 0) {
                                    this.cmbRegister.DataBindings.Add(
                                            new System.Windows.Forms.Binding(
                                                "Text",
                                                this.bindingSourceBeschreibung,
                                                "ArpRegisterBez", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CmbBereichSelectedValueChanged(object sender, EventArgs e) {
            var bereichlist = this.cmbBereich.DataSource as System.Collections.Generic.IList<Interface.Business.ARP.IArpBereich>;

            this.Controller.BeschreibungNewEditData.ArpBereichBez = this.cmbBereich.Text;

            if(string.IsNullOrEmpty(this.cmbBereich.Text) || this.cmbBereich.Text == "<Keine Angabe>") {
                this.Controller.BeschreibungNewEditData.ArpBereichBez = null;
                this.Controller.BeschreibungNewEditData.ArpBereichId = 0;
                this.cmbOrdner.DataBindings.Clear();
                this.cmbOrdner.DataSource = null;
                this.cmbOrdner.Enabled = false;
                this.Controller.BeschreibungNewEditData.ArpOrdnerBez = null;
                this.Controller.BeschreibungNewEditData.ArpOrdnerId = 0;
                this.cmbRegister.DataBindings.Clear();
                this.cmbRegister.DataSource = null;
                this.cmbRegister.Enabled = false;
                this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
                this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;
            }

            if(bereichlist != null) {
                foreach(var i in bereichlist) {
                    if(this.cmbBereich.SelectedValue != null && i != null) {
                        if(i.Id.ToString(System.Globalization.CultureInfo.InvariantCulture).Equals(this.cmbBereich.SelectedValue.ToString()) && i.Ordner != null) {
                            if(i.Ordner.Count > 0 && i.Ordner[0] != null) {
                                i.Ordner.Insert(0, null);
                            }

                            this.cmbOrdner.Enabled = true;
                            this.cmbOrdner.DataSource = i.Ordner;
                            this.cmbOrdner.DisplayMember = "Name";
                            this.cmbOrdner.ValueMember = "ID";
                            this.cmbOrdner.SearchColumnsOption = Framework.Windows.Controls.SearchColumnsOption.VisibleColumns;
                            this.cmbOrdner.SetSearchColumns("Name");
                            this.GridPresentation.FormatGridCombo(this.cmbOrdner);
                            if(this.cmbOrdner.DataBindings.Count == 0) {
                                this.cmbOrdner.DataBindings.Add(
                                    new System.Windows.Forms.Binding(
                                        "SelectedValue",
                                        this.bindingSourceBeschreibung,
                                        "ArpOrdnerId",true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                            }
                        }
                    }
                }
            }
        }

        private void CmbRegisterSelectedValueChanged(object sender, EventArgs e) {
            this.Controller.BeschreibungNewEditData.ArpRegisterBez = this.cmbRegister.Text;

            if(string.IsNullOrEmpty(this.cmbRegister.Text)) {
                this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;
            }
        }

        private void FireRefreshSmartPartInfo() {
            EventHandler handler = this.RefreshSmartPartInfo;
            if(handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        private void HelpButtonClick(object sender, EventArgs e) {
            if(!System.IO.File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\KonfigTool\\" + "DMSKONFIG.chm")) {
                this.Controller.WorkItem.Services.Get<Torderel.Framework.Messages.IMessageManager>().Show("DMS90030");
                return;
            }

            var helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();

            if (helpManager == null) {
                return;
            }

            IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.VerschlagwortungskniggeNewEditView");

            if (helpLink != null) {
                HelpObjectInfo info = new HelpObjectInfo(this.Controller.WorkItem);
                helpManager.HelpProvider.ExecuteHelpLink(info, helpLink);
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(VerschlagwortungskniggeCheckEditView));
            this.windowSmartPartInfo = new global::Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.btnSave = new global::System.Windows.Forms.Button();
            this.infoProvider = new global::Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanelContent = new global::System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel5 = new global::Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel4 = new global::Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel3 = new global::Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel2 = new global::Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtBeschreibung = new global::Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbBereich = new global::Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbOrdner = new global::Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbRegister = new global::Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.helpButton = new global::Torderel.Framework.Windows.Controls.HelpButton();
            this.bindingSourceBeschreibung = new global::System.Windows.Forms.BindingSource(this.components);
            this.errorProvider = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanelContent.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnCancel;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.Size = new global::System.Drawing.Size(370, 183);
            this.windowSmartPartInfo.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Beschreibung bereinigen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            this.btnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new global::System.Drawing.Point(264, 150);
            this.btnCancel.Margin = new global::System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new global::System.Drawing.Point(167, 150);
            this.btnSave.Margin = new global::System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new global::System.Drawing.Size(85, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "OK";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelContent
            // 
            this.tableLayoutPanelContent.ColumnCount = 7;
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel5, 1, 7);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel4, 1, 5);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel3, 1, 3);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel2, 1, 1);
            this.tableLayoutPanelContent.Controls.Add(this.txtBeschreibung, 3, 1);
            this.tableLayoutPanelContent.Controls.Add(this.cmbBereich, 3, 3);
            this.tableLayoutPanelContent.Controls.Add(this.cmbOrdner, 3, 5);
            this.tableLayoutPanelContent.Controls.Add(this.cmbRegister, 3, 7);
            this.tableLayoutPanelContent.Controls.Add(this.btnSave, 3, 9);
            this.tableLayoutPanelContent.Controls.Add(this.btnCancel, 5, 9);
            this.tableLayoutPanelContent.Controls.Add(this.helpButton, 1, 9);
            this.tableLayoutPanelContent.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelContent.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
            this.tableLayoutPanelContent.RowCount = 11;
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelContent.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelContent.Size = new global::System.Drawing.Size(365, 183);
            this.tableLayoutPanelContent.TabIndex = 0;
            // 
            // extendedLabel5
            // 
            this.extendedLabel5.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel5.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel5.Location = new global::System.Drawing.Point(13, 113);
            this.extendedLabel5.Name = "extendedLabel5";
            this.extendedLabel5.Size = new global::System.Drawing.Size(94, 19);
            this.extendedLabel5.TabIndex = 21;
            this.extendedLabel5.Text = "Register:";
            this.extendedLabel5.VerticalAlign = global::Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // extendedLabel4
            // 
            this.extendedLabel4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel4.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel4.Location = new global::System.Drawing.Point(13, 83);
            this.extendedLabel4.Name = "extendedLabel4";
            this.extendedLabel4.Size = new global::System.Drawing.Size(94, 19);
            this.extendedLabel4.TabIndex = 20;
            this.extendedLabel4.Text = "Ordner:";
            this.extendedLabel4.VerticalAlign = global::Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel3.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new global::System.Drawing.Point(13, 53);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new global::System.Drawing.Size(94, 19);
            this.extendedLabel3.TabIndex = 19;
            this.extendedLabel3.Text = "Bereich:";
            this.extendedLabel3.VerticalAlign = global::Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new global::System.Drawing.Point(13, 13);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new global::System.Drawing.Size(94, 19);
            this.extendedLabel2.TabIndex = 18;
            this.extendedLabel2.Text = "Beschreibung:";
            this.extendedLabel2.VerticalAlign = global::Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // txtBeschreibung
            // 
            this.txtBeschreibung.BackColor = global::System.Drawing.SystemColors.Control;
            this.txtBeschreibung.CaptionAlign = global::Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelContent.SetColumnSpan(this.txtBeschreibung, 3);
            this.txtBeschreibung.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.txtBeschreibung.Location = new global::System.Drawing.Point(123, 13);
            this.txtBeschreibung.MaxLength = 150;
            this.txtBeschreibung.MaxYear = 0;
            this.txtBeschreibung.Name = "txtBeschreibung";
            this.txtBeschreibung.ReadOnly = true;
            this.txtBeschreibung.Size = new global::System.Drawing.Size(223, 22);
            this.txtBeschreibung.TabIndex = 0;
            // 
            // cmbBereich
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbBereich, 3);
            this.cmbBereich.DisplayMember = null;
            this.cmbBereich.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.cmbBereich.Location = new global::System.Drawing.Point(123, 53);
            this.cmbBereich.MinimumSize = new global::System.Drawing.Size(50, 21);
            this.cmbBereich.Name = "cmbBereich";
            this.cmbBereich.OwnerWorkItem = null;
            this.cmbBereich.SelectedItem = null;
            this.cmbBereich.SelectedRow = null;
            this.cmbBereich.SelectedValue = null;
            this.cmbBereich.Size = new global::System.Drawing.Size(223, 21);
            this.cmbBereich.TabIndex = 2;
            this.cmbBereich.ValueMember = null;
            this.cmbBereich.SelectedValueChanged += new global::System.EventHandler(this.CmbBereichSelectedValueChanged);
            // 
            // cmbOrdner
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbOrdner, 3);
            this.cmbOrdner.DisplayMember = null;
            this.cmbOrdner.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.cmbOrdner.Enabled = false;
            this.cmbOrdner.Location = new global::System.Drawing.Point(123, 83);
            this.cmbOrdner.MinimumSize = new global::System.Drawing.Size(50, 21);
            this.cmbOrdner.Name = "cmbOrdner";
            this.cmbOrdner.OwnerWorkItem = null;
            this.cmbOrdner.SelectedItem = null;
            this.cmbOrdner.SelectedRow = null;
            this.cmbOrdner.SelectedValue = null;
            this.cmbOrdner.Size = new global::System.Drawing.Size(223, 21);
            this.cmbOrdner.TabIndex = 3;
            this.cmbOrdner.ValueMember = null;
            this.cmbOrdner.SelectedValueChanged += new global::System.EventHandler(this.CmbOrdnerSelectedValueChanged);
            // 
            // cmbRegister
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbRegister, 3);
            this.cmbRegister.DisplayMember = null;
            this.cmbRegister.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.cmbRegister.Enabled = false;
            this.cmbRegister.Location = new global::System.Drawing.Point(123, 113);
            this.cmbRegister.MinimumSize = new global::System.Drawing.Size(50, 21);
            this.cmbRegister.Name = "cmbRegister";
            this.cmbRegister.OwnerWorkItem = null;
            this.cmbRegister.SelectedItem = null;
            this.cmbRegister.SelectedRow = null;
            this.cmbRegister.SelectedValue = null;
            this.cmbRegister.Size = new global::System.Drawing.Size(223, 21);
            this.cmbRegister.TabIndex = 4;
            this.cmbRegister.ValueMember = null;
            this.cmbRegister.TextChanged += new global::System.EventHandler(this.CmbRegisterSelectedValueChanged);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.BackColor = global::System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((global::System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new global::System.Drawing.Point(10, 150);
            this.helpButton.Margin = new global::System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new global::System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 32;
            this.helpButton.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new global::System.EventHandler(this.HelpButtonClick);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = global::System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((global::System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            this.errorProvider.RightToLeft = true;
            // 
            // VerschlagwortungskniggeCheckEditView
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelContent);
            this.Name = "VerschlagwortungskniggeCheckEditView";
            this.Size = new global::System.Drawing.Size(365, 183);
            this.tableLayoutPanelContent.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
