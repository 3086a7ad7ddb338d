using Framework = Torderel.Framework;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>View for entering a new document status.</summary>
    [Torderel.Framework.PresentationModel.SmartParts.SmartPartAttribute("PeldeRel.Configuration.Presentation.BelegstatusNewEntryView")]
    public partial class BelegstatusNewEntryView : System.Windows.Forms.UserControl, Torderel.Framework.PresentationModel.SmartParts.ISmartPartInfoProvider
    {
        /// <summary>
        /// Source of the data binding
        /// </summary>
        private readonly System.Windows.Forms.BindingSource bindingSource = new System.Windows.Forms.BindingSource();
    #region KonstruktorDestruktor

        /// <summary>
        /// Default constructor for the view.
        /// </summary>
        public BelegstatusNewEntryView()
        {
            this.InitializeComponent();
        }
    #endregion

    #region ObjectBuilder stuff

        /// <summary>Controller</summary>
        [Torderel.Framework.ObjectBuilder.CreateNew]
        public BelegstatusNewEntryController Controller { get; set; }
    #endregion

    #region Data-Binding

        /// <summary>When the view is loaded, bind the actions and create the data binding</summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            Torderel.Framework.ActionModel.IActionSource actionSource1;
            actionSource1 = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusNewEntrySaveAction");
            if (null != actionSource1)
            {
                actionSource1.AddNewActionTargetBinding(btnOk, "Click");
            }

            Torderel.Framework.ActionModel.IActionSource actionSource3;
            actionSource3 = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusNewEntryCloseAction");
            if (null != actionSource3)
            {
                actionSource3.AddNewActionTargetBinding(this.btnAbbrechen, "Click");
            }

            this.bindingSource.DataSource = this.Controller.Belegstatus;

            this.SetDataBindings();
        }

        /// <summary>Add DataBinding to controls</summary>
        private void SetDataBindings()
        {
            this.txtBelegstatus.DataBindings.Add(
                new System.Windows.Forms.Binding(
                "Text", this.bindingSource, "StatusBez", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        }
    #endregion

        /// <summary>Get info type</summary>
        /// <param name="smartPartInfoType">Info type</param>
        /// <returns>Info object</returns>
        public Torderel.Framework.PresentationModel.SmartParts.ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>Refresh info</summary>
        public event System.EventHandler RefreshSmartPartInfo;

        /// <summary>When Return is pressed while OK is enabled, execute controller action to save the value</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">KeyEventArgs</param>
        private void TxtBelegstatusKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return && this.btnOk.Enabled)
            {
                Torderel.Framework.ActionModel.IActionSource actionSource;
                actionSource = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusNewEntrySaveAction");
                if (null != actionSource)
                {
                    actionSource.Execute();
                }
            }
        }

        /// <summary>OK disabled when textfield is empty</summary>
        /// <param name="sender">UI-Element causing the event</param>
        /// <param name="e">EventArgs</param>
        private void TxtBelegstatusTextChanged(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtBelegstatus.Text.Replace(" ", string.Empty)))
            {
                this.btnOk.Enabled = true;
            }
            else
            {
                this.btnOk.Enabled = false;
            }
        }

        /// <summary>Invoke</summary>
        protected virtual void OnRefreshSmartPartInfo()
        {
            this.RefreshSmartPartInfo?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>Invoke workaround</summary>
        private void FireRefreshSmartPartInfo()
        {
            System.EventHandler temp = RefreshSmartPartInfo;
            if (temp != null)
            {
                temp(this, System.EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Designer part of <see cref="BelegstatusNewEntryView"/>
    /// </summary>
    partial class BelegstatusNewEntryView
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.txtBelegstatus = new Framework.Windows.Controls.ExtendedTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider1 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.smartPartInfoProvider2 = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.bindingSourceBereich = new System.Windows.Forms.BindingSource(this.components);
            this.markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
            this.tableLayoutPanelDialog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBereich)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            this.tableLayoutPanelDialog.ColumnCount = 7;
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 211F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.Controls.Add(this.lblName, 1, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 5, 3);
            this.tableLayoutPanelDialog.Controls.Add(this.txtBelegstatus, 2, 1);
            this.tableLayoutPanelDialog.Controls.Add(this.btnOk, 2, 3);
            this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
            this.tableLayoutPanelDialog.RowCount = 6;
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelDialog.Size = new System.Drawing.Size(400, 78);
            this.tableLayoutPanelDialog.TabIndex = 4;
            // 
            // lblName
            // 
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lblName.Location = new System.Drawing.Point(10, 10);
            this.lblName.Margin = new System.Windows.Forms.Padding(0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(211, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Neuer Belegstatus: (max. 20 Zeichen)";
            this.lblName.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(310, 43);
            this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.markerProvider1.SetNoteLinkText(this.btnAbbrechen, "");
            this.markerProvider1.SetNoteText(this.btnAbbrechen, "");
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // txtBelegstatus
            // 
            this.txtBelegstatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.txtBelegstatus.CaptionAlign = Framework.Windows.Controls.CaptionAlignment.Center;
            this.tableLayoutPanelDialog.SetColumnSpan(this.txtBelegstatus, 4);
            this.txtBelegstatus.Location = new System.Drawing.Point(221, 10);
            this.markerProvider1.SetMandatory(this.txtBelegstatus, true);
            this.txtBelegstatus.Margin = new System.Windows.Forms.Padding(0);
            this.txtBelegstatus.MaxLength = 20;
            this.txtBelegstatus.Name = "txtBelegstatus";
            this.markerProvider1.SetNoteLinkText(this.txtBelegstatus, "");
            this.markerProvider1.SetNoteText(this.txtBelegstatus, "");
            this.txtBelegstatus.Size = new System.Drawing.Size(169, 22);
            this.txtBelegstatus.TabIndex = 1;
            this.txtBelegstatus.TextChanged += new System.EventHandler(this.TxtBelegstatusTextChanged);
            this.txtBelegstatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtBelegstatusKeyDown);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelDialog.SetColumnSpan(this.btnOk, 2);
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(221, 43);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.markerProvider1.SetNoteLinkText(this.btnOk, "");
            this.markerProvider1.SetNoteText(this.btnOk, "");
            this.btnOk.Size = new System.Drawing.Size(79, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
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
            this.windowSmartPartInfo.Size = new System.Drawing.Size(400, 78);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.windowSmartPartInfo.Title = "Neuen Belegstatus anlegen";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // markerProvider1
            // 
            this.markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            // 
            // BelegstatusNewEntryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelDialog);
            this.Name = "BelegstatusNewEntryView";
            this.Size = new System.Drawing.Size(400, 78);
            this.tableLayoutPanelDialog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBereich)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtBelegstatus;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnAbbrechen;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider1;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider smartPartInfoProvider2;
        private System.Windows.Forms.BindingSource bindingSourceBereich;
        private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
