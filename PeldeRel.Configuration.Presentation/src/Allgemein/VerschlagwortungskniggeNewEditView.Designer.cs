namespace PeldeRel.Configuration.Presentation.Allgemein
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;
    using System.Drawing;
    using Torderel.Framework;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.Aop;
    using Torderel.Framework.Security;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.WorkItemModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.UIElementProviders.Service;
    using Torderel.Framework.PresentationModel.Help;
    using Torderel.Framework.PresentationModel.Services;
    using Torderel.Framework.Windows.Forms;
    using Torderel.Framework.Windows.Controls;
    
    partial class VerschlagwortungskniggeNewEditView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager spf = new System.ComponentModel.ComponentResourceManager(typeof(VerschlagwortungskniggeNewEditView));
			this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.tableLayoutPanelContent = new System.Windows.Forms.TableLayoutPanel();
			this.extendedLabel9 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel8 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel7 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel6 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel5 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.txtBeschreibung = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
			this.cmbBereich = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbOrdner = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbRegister = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.chkPeVorbelegen = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
			this.cmbPeDokuart = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbAbsender = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.chkPaVorbelegen = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
			this.cmbPaDokuart = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.cmbEmpfaenger = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.chkHandakte = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
			this.extendedLabel10 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.txtErgaenzung = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
			this.lnkAddFormatregel = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
			this.btnShowFelder = new System.Windows.Forms.Button();
			this.cmbFormatregel = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.txtFormatregel = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
			this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
			this.bindingSourceBeschreibung = new System.Windows.Forms.BindingSource(this.components);
			this.tableLayoutPanelContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).BeginInit();
			this.SuspendLayout();
			// 
			// windowSmartPartInfo
			// 
			this.windowSmartPartInfo.AcceptButton = null;
			this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.windowSmartPartInfo.CancelButton = this.btnCancel;
			this.windowSmartPartInfo.Description = "";
			this.windowSmartPartInfo.MaximizeBox = false;
			this.windowSmartPartInfo.MinimizeBox = false;
			this.windowSmartPartInfo.Modal = true;
			this.windowSmartPartInfo.ShowIcon = false;
			this.windowSmartPartInfo.Size = new System.Nullable<System.Drawing.Size>(new System.Drawing.Size(365, 580));
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.windowSmartPartInfo.Title = "Beschreibung anlegen/bearbeiten";
			// 
			// infoProvider
			// 
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(264, 547);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(167, 547);
			this.btnSave.Margin = new System.Windows.Forms.Padding(0);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(85, 23);
			this.btnSave.TabIndex = 15;
			this.btnSave.Text = "OK";
			this.btnSave.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelContent
			// 
			this.tableLayoutPanelContent.ColumnCount = 7;
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
			this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel9, 1, 21);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel8, 1, 19);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel7, 1, 15);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel6, 1, 13);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel5, 1, 9);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel4, 1, 7);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel3, 1, 5);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel2, 1, 1);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel1, 1, 25);
			this.tableLayoutPanelContent.Controls.Add(this.txtBeschreibung, 3, 1);
			this.tableLayoutPanelContent.Controls.Add(this.cmbBereich, 3, 5);
			this.tableLayoutPanelContent.Controls.Add(this.cmbOrdner, 3, 7);
			this.tableLayoutPanelContent.Controls.Add(this.cmbRegister, 3, 9);
			this.tableLayoutPanelContent.Controls.Add(this.chkPeVorbelegen, 3, 11);
			this.tableLayoutPanelContent.Controls.Add(this.cmbPeDokuart, 3, 13);
			this.tableLayoutPanelContent.Controls.Add(this.cmbAbsender, 3, 15);
			this.tableLayoutPanelContent.Controls.Add(this.chkPaVorbelegen, 3, 17);
			this.tableLayoutPanelContent.Controls.Add(this.cmbPaDokuart, 3, 19);
			this.tableLayoutPanelContent.Controls.Add(this.cmbEmpfaenger, 3, 21);
			this.tableLayoutPanelContent.Controls.Add(this.chkHandakte, 3, 23);
			this.tableLayoutPanelContent.Controls.Add(this.extendedLabel10, 1, 3);
			this.tableLayoutPanelContent.Controls.Add(this.txtErgaenzung, 3, 3);
			this.tableLayoutPanelContent.Controls.Add(this.lnkAddFormatregel, 3, 25);
			this.tableLayoutPanelContent.Controls.Add(this.btnSave, 3, 32);
			this.tableLayoutPanelContent.Controls.Add(this.btnCancel, 5, 32);
			this.tableLayoutPanelContent.Controls.Add(this.btnShowFelder, 3, 29);
			this.tableLayoutPanelContent.Controls.Add(this.cmbFormatregel, 3, 31);
			this.tableLayoutPanelContent.Controls.Add(this.txtFormatregel, 3, 27);
			this.tableLayoutPanelContent.Controls.Add(this.helpButton, 1, 32);
			this.tableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
			this.tableLayoutPanelContent.RowCount = 34;
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanelContent.Size = new System.Drawing.Size(365, 580);
			this.tableLayoutPanelContent.TabIndex = 0;
			// 
			// extendedLabel9
			// 
			this.extendedLabel9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel9.Location = new System.Drawing.Point(13, 351);
			this.extendedLabel9.Name = "extendedLabel9";
			this.extendedLabel9.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel9.TabIndex = 25;
			this.extendedLabel9.Text = "Empfänger:";
			this.extendedLabel9.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel8
			// 
			this.extendedLabel8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel8.Location = new System.Drawing.Point(13, 321);
			this.extendedLabel8.Name = "extendedLabel8";
			this.extendedLabel8.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel8.TabIndex = 24;
			this.extendedLabel8.Text = "PA-Dokumentart:";
			this.extendedLabel8.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel7
			// 
			this.extendedLabel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel7.Location = new System.Drawing.Point(13, 252);
			this.extendedLabel7.Name = "extendedLabel7";
			this.extendedLabel7.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel7.TabIndex = 23;
			this.extendedLabel7.Text = "Absender:";
			this.extendedLabel7.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel6
			// 
			this.extendedLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel6.Location = new System.Drawing.Point(13, 222);
			this.extendedLabel6.Name = "extendedLabel6";
			this.extendedLabel6.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel6.TabIndex = 22;
			this.extendedLabel6.Text = "PE-Dokumentart:";
			this.extendedLabel6.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel5
			// 
			this.extendedLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel5.Location = new System.Drawing.Point(13, 153);
			this.extendedLabel5.Name = "extendedLabel5";
			this.extendedLabel5.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel5.TabIndex = 21;
			this.extendedLabel5.Text = "Register:";
			this.extendedLabel5.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel4
			// 
			this.extendedLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel4.Location = new System.Drawing.Point(13, 123);
			this.extendedLabel4.Name = "extendedLabel4";
			this.extendedLabel4.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel4.TabIndex = 20;
			this.extendedLabel4.Text = "Ordner:";
			this.extendedLabel4.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel3
			// 
			this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel3.Location = new System.Drawing.Point(13, 93);
			this.extendedLabel3.Name = "extendedLabel3";
			this.extendedLabel3.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel3.TabIndex = 19;
			this.extendedLabel3.Text = "Bereich:";
			this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel2
			// 
			this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel2.Location = new System.Drawing.Point(13, 13);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel2.TabIndex = 18;
			this.extendedLabel2.Text = "Beschreibung:";
			this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// extendedLabel1
			// 
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel1.Location = new System.Drawing.Point(13, 431);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel1.TabIndex = 13;
			this.extendedLabel1.Text = "Formatregel:";
			this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.BackColor = System.Drawing.SystemColors.Control;
			this.txtBeschreibung.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
			this.tableLayoutPanelContent.SetColumnSpan(this.txtBeschreibung, 3);
			this.txtBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtBeschreibung.Location = new System.Drawing.Point(123, 13);
			this.txtBeschreibung.MaxLength = 150;
			this.txtBeschreibung.MaxYear = 0;
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.Size = new System.Drawing.Size(223, 22);
			this.txtBeschreibung.TabIndex = 0;
			// 
			// cmbBereich
			// 
			this.cmbBereich.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbBereich, 3);
			this.cmbBereich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbBereich.Location = new System.Drawing.Point(123, 93);
			this.cmbBereich.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbBereich.Name = "cmbBereich";
			this.cmbBereich.OwnerWorkItem = null;
			this.cmbBereich.SelectedItem = null;
			this.cmbBereich.SelectedRow = null;
			this.cmbBereich.SelectedValue = null;
			this.cmbBereich.Size = new System.Drawing.Size(223, 21);
			this.cmbBereich.TabIndex = 2;
			this.cmbBereich.ValueMember = null;
			this.cmbBereich.SelectedValueChanged += new System.EventHandler(this.CmbBereichSelectedValueChanged);
			// 
			// cmbOrdner
			// 
			this.cmbOrdner.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbOrdner, 3);
			this.cmbOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbOrdner.Enabled = false;
			this.cmbOrdner.Location = new System.Drawing.Point(123, 123);
			this.cmbOrdner.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbOrdner.Name = "cmbOrdner";
			this.cmbOrdner.OwnerWorkItem = null;
			this.cmbOrdner.SelectedItem = null;
			this.cmbOrdner.SelectedRow = null;
			this.cmbOrdner.SelectedValue = null;
			this.cmbOrdner.Size = new System.Drawing.Size(223, 21);
			this.cmbOrdner.TabIndex = 3;
			this.cmbOrdner.ValueMember = null;
			this.cmbOrdner.SelectedValueChanged += new System.EventHandler(this.CmbOrdnerSelectedValueChanged);
			// 
			// cmbRegister
			// 
			this.cmbRegister.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbRegister, 3);
			this.cmbRegister.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbRegister.Enabled = false;
			this.cmbRegister.Location = new System.Drawing.Point(123, 153);
			this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbRegister.Name = "cmbRegister";
			this.cmbRegister.OwnerWorkItem = null;
			this.cmbRegister.SelectedItem = null;
			this.cmbRegister.SelectedRow = null;
			this.cmbRegister.SelectedValue = null;
			this.cmbRegister.Size = new System.Drawing.Size(223, 21);
			this.cmbRegister.TabIndex = 4;
			this.cmbRegister.ValueMember = null;
			this.cmbRegister.SelectedValueChanged += new System.EventHandler(this.CmbRegisterSelectedValueChanged);
			// 
			// chkPeVorbelegen
			// 
			this.chkPeVorbelegen.AutoSize = true;
			this.tableLayoutPanelContent.SetColumnSpan(this.chkPeVorbelegen, 3);
			this.chkPeVorbelegen.Location = new System.Drawing.Point(123, 193);
			this.chkPeVorbelegen.Name = "chkPeVorbelegen";
			this.chkPeVorbelegen.Size = new System.Drawing.Size(141, 17);
			this.chkPeVorbelegen.TabIndex = 5;
			this.chkPeVorbelegen.Text = "Posteingang vorbelegen";
			this.chkPeVorbelegen.UseVisualStyleBackColor = true;
			this.chkPeVorbelegen.CheckStateChanged += new System.EventHandler(this.ChkPeVorbelegenCheckStateChanged);
			// 
			// cmbPeDokuart
			// 
			this.cmbPeDokuart.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbPeDokuart, 3);
			this.cmbPeDokuart.DisplayMember = null;
			this.cmbPeDokuart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbPeDokuart.Location = new System.Drawing.Point(123, 222);
			this.cmbPeDokuart.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbPeDokuart.Name = "cmbPeDokuart";
			this.cmbPeDokuart.OwnerWorkItem = null;
			this.cmbPeDokuart.SelectedItem = null;
			this.cmbPeDokuart.SelectedRow = null;
			this.cmbPeDokuart.SelectedValue = null;
			this.cmbPeDokuart.Size = new System.Drawing.Size(223, 21);
			this.cmbPeDokuart.TabIndex = 6;
			this.cmbPeDokuart.ValueMember = null;
			this.cmbPeDokuart.SelectedValueChanged += new System.EventHandler(this.CmbPeDokuartSelectedValueChanged);
			// 
			// cmbAbsender
			// 
			this.cmbAbsender.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbAbsender, 3);
			this.cmbAbsender.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbAbsender.Location = new System.Drawing.Point(123, 252);
			this.cmbAbsender.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbAbsender.Name = "cmbAbsender";
			this.cmbAbsender.OwnerWorkItem = null;
			this.cmbAbsender.SelectedItem = null;
			this.cmbAbsender.SelectedRow = null;
			this.cmbAbsender.SelectedValue = null;
			this.cmbAbsender.Size = new System.Drawing.Size(223, 21);
			this.cmbAbsender.TabIndex = 7;
			this.cmbAbsender.ValueMember = null;
			// 
			// chkPaVorbelegen
			// 
			this.chkPaVorbelegen.AutoSize = true;
			this.tableLayoutPanelContent.SetColumnSpan(this.chkPaVorbelegen, 3);
			this.chkPaVorbelegen.Location = new System.Drawing.Point(123, 292);
			this.chkPaVorbelegen.Name = "chkPaVorbelegen";
			this.chkPaVorbelegen.Size = new System.Drawing.Size(144, 17);
			this.chkPaVorbelegen.TabIndex = 8;
			this.chkPaVorbelegen.Text = "Postausgang vorbelegen";
			this.chkPaVorbelegen.UseVisualStyleBackColor = true;
			this.chkPaVorbelegen.CheckStateChanged += new System.EventHandler(this.ChkPaVorbelegenCheckStateChanged);
			// 
			// cmbPaDokuart
			// 
			this.cmbPaDokuart.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbPaDokuart, 3);
			this.cmbPaDokuart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbPaDokuart.Location = new System.Drawing.Point(123, 321);
			this.cmbPaDokuart.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbPaDokuart.Name = "cmbPaDokuart";
			this.cmbPaDokuart.OwnerWorkItem = null;
			this.cmbPaDokuart.SelectedItem = null;
			this.cmbPaDokuart.SelectedRow = null;
			this.cmbPaDokuart.SelectedValue = null;
			this.cmbPaDokuart.Size = new System.Drawing.Size(223, 21);
			this.cmbPaDokuart.TabIndex = 9;
			this.cmbPaDokuart.ValueMember = null;
			this.cmbPaDokuart.SelectedValueChanged += new System.EventHandler(this.CmbPaDokuartSelectedValueChanged);
			// 
			// cmbEmpfaenger
			// 
			this.cmbEmpfaenger.DisplayMember = null;
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbEmpfaenger, 3);
			this.cmbEmpfaenger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbEmpfaenger.Location = new System.Drawing.Point(123, 351);
			this.cmbEmpfaenger.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbEmpfaenger.Name = "cmbEmpfaenger";
			this.cmbEmpfaenger.OwnerWorkItem = null;
			this.cmbEmpfaenger.SelectedItem = null;
			this.cmbEmpfaenger.SelectedRow = null;
			this.cmbEmpfaenger.SelectedValue = null;
			this.cmbEmpfaenger.Size = new System.Drawing.Size(223, 21);
			this.cmbEmpfaenger.TabIndex = 10;
			this.cmbEmpfaenger.ValueMember = null;
			// 
			// chkHandakte
			// 
			this.chkHandakte.AutoSize = true;
			this.tableLayoutPanelContent.SetColumnSpan(this.chkHandakte, 3);
			this.chkHandakte.Location = new System.Drawing.Point(123, 391);
			this.chkHandakte.Name = "chkHandakte";
			this.chkHandakte.Size = new System.Drawing.Size(73, 17);
			this.chkHandakte.TabIndex = 11;
			this.chkHandakte.Text = "Handakte";
			this.chkHandakte.ThreeState = true;
			this.chkHandakte.UseVisualStyleBackColor = true;
			this.chkHandakte.CheckedChanged += new System.EventHandler(this.ChkHandakteCheckedChanged);
			// 
			// extendedLabel10
			// 
			this.extendedLabel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.extendedLabel10.Location = new System.Drawing.Point(13, 53);
			this.extendedLabel10.Name = "extendedLabel10";
			this.extendedLabel10.Size = new System.Drawing.Size(94, 19);
			this.extendedLabel10.TabIndex = 26;
			this.extendedLabel10.Text = "Ergänzung:";
			this.extendedLabel10.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			// 
			// txtErgaenzung
			// 
			this.txtErgaenzung.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
			this.tableLayoutPanelContent.SetColumnSpan(this.txtErgaenzung, 3);
			this.txtErgaenzung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtErgaenzung.Location = new System.Drawing.Point(123, 53);
			this.txtErgaenzung.MaxLength = 250;
			this.txtErgaenzung.MaxYear = 0;
			this.txtErgaenzung.Name = "txtErgaenzung";
			this.txtErgaenzung.Size = new System.Drawing.Size(223, 22);
			this.txtErgaenzung.TabIndex = 1;
			// 
			// lnkAddFormatregel
			// 
			this.tableLayoutPanelContent.SetColumnSpan(this.lnkAddFormatregel, 3);
			this.lnkAddFormatregel.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
			this.lnkAddFormatregel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lnkAddFormatregel.HintContent = null;
			this.lnkAddFormatregel.Location = new System.Drawing.Point(120, 428);
			this.lnkAddFormatregel.Margin = new System.Windows.Forms.Padding(0);
			this.lnkAddFormatregel.Name = "lnkAddFormatregel";
			this.lnkAddFormatregel.Size = new System.Drawing.Size(229, 25);
			this.lnkAddFormatregel.TabIndex = 29;
			this.lnkAddFormatregel.TextContent = "Formatregel anlegen";
			this.lnkAddFormatregel.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkAddFormatregel.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lnkAddFormatregel.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
			this.lnkAddFormatregel.UseDefaultImageContent = true;
			this.lnkAddFormatregel.LinkClicked += new System.EventHandler(this.LnkAddFormatregelLinkClicked);
			// 
			// btnShowFelder
			// 
			this.tableLayoutPanelContent.SetColumnSpan(this.btnShowFelder, 3);
			this.btnShowFelder.Location = new System.Drawing.Point(120, 487);
			this.btnShowFelder.Margin = new System.Windows.Forms.Padding(0);
			this.btnShowFelder.Name = "btnShowFelder";
			this.btnShowFelder.Size = new System.Drawing.Size(229, 23);
			this.btnShowFelder.TabIndex = 13;
			this.btnShowFelder.Text = "Verfügbare Felder anzeigen";
			this.btnShowFelder.UseVisualStyleBackColor = true;
			this.btnShowFelder.Click += new System.EventHandler(this.BtnShowFelderClick);
			// 
			// cmbFormatregel
			// 
			this.cmbFormatregel.DisplayMember = null;
			this.cmbFormatregel.InputPrompt = "<bestehende Formatregel übernehmen>";
			this.tableLayoutPanelContent.SetColumnSpan(this.cmbFormatregel, 3);
			this.cmbFormatregel.Location = new System.Drawing.Point(123, 520);
			this.cmbFormatregel.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbFormatregel.Name = "cmbFormatregel";
			this.cmbFormatregel.OwnerWorkItem = null;
			this.cmbFormatregel.SelectedItem = null;
			this.cmbFormatregel.SelectedRow = null;
			this.cmbFormatregel.SelectedValue = null;
			this.cmbFormatregel.Size = new System.Drawing.Size(223, 21);
			this.cmbFormatregel.TabIndex = 14;
			this.cmbFormatregel.ValueMember = null;
			this.cmbFormatregel.SelectedValueChanged += new System.EventHandler(this.CmbFormatregelSelectedValueChanged);
			// 
			// txtFormatregel
			// 
			this.txtFormatregel.AllowDrop = true;
			this.txtFormatregel.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
			this.tableLayoutPanelContent.SetColumnSpan(this.txtFormatregel, 3);
			this.txtFormatregel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtFormatregel.Location = new System.Drawing.Point(123, 460);
			this.txtFormatregel.MaxLength = 254;
			this.txtFormatregel.MaxYear = 0;
			this.txtFormatregel.Name = "txtFormatregel";
			this.txtFormatregel.Size = new System.Drawing.Size(223, 22);
			this.txtFormatregel.TabIndex = 30;
			this.txtFormatregel.DragDrop += new System.Windows.Forms.DragEventHandler(this.TxtFormatregelDragDrop);
			this.txtFormatregel.DragEnter += new System.Windows.Forms.DragEventHandler(this.TxtFormatregelDragEnter);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.helpButton.BackColor = System.Drawing.Color.Transparent;
			this.helpButton.HelpManager = null;
			this.helpButton.Image = ((System.Drawing.Image)(spf.GetObject("helpButton.Image")));
			this.helpButton.Location = new System.Drawing.Point(10, 547);
			this.helpButton.Margin = new System.Windows.Forms.Padding(0);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(24, 23);
			this.helpButton.TabIndex = 32;
			this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
			// 
			// VerschlagwortungskniggeNewEditView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
			this.Controls.Add(this.tableLayoutPanelContent);
			this.Name = "VerschlagwortungskniggeNewEditView";
			this.Size = new System.Drawing.Size(365, 580);
			this.tableLayoutPanelContent.ResumeLayout(false);
			this.tableLayoutPanelContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).EndInit();
			this.ResumeLayout(false);

		}

		private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContent;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
		private Torderel.Framework.Windows.Controls.ExtendedTextBox txtErgaenzung;
		private Torderel.Framework.Windows.Controls.ExtendedTextBox txtBeschreibung;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbBereich;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbOrdner;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbRegister;
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeVorbelegen;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPeDokuart;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbAbsender;
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPaVorbelegen;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPaDokuart;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbEmpfaenger;
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkHandakte;
		private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbFormatregel;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel10;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel9;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel8;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel7;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel6;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel5;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.BindingSource bindingSourceBeschreibung;
		private System.Windows.Forms.Button btnShowFelder;
		private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddFormatregel;
		private Torderel.Framework.Windows.Controls.ExtendedTextBox txtFormatregel;
		private Torderel.Framework.Windows.Controls.HelpButton helpButton;
		private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
