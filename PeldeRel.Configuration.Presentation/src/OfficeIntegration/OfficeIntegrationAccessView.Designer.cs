namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Torderel.Framework;
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.Windows.Controls.ComplexControls;
	using Torderel.Framework.Windows.Controls.ExtenderProviders;
	using Torderel.Framework.Windows.Controls.ExtendedControls;
	using Torderel.Framework.Windows.Forms;

	using Torderel.PeldeRel.AppComponents.Interfaces;

	[SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationAccessView")]
	public class OfficeIntegrationAccessView : UserControl, ISmartPartInfoProvider
	{
		private IContainer components;
		
		[CreateNew]
		public OfficeIntegrationAccessController Controller { get; set; }

		public OfficeIntegrationAccessView()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			var actionSourceHost = Controller.ActionSourceHost;
			if (actionSourceHost == null)
				return;

			var saveAccessActionSource = actionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationSaveAccess");
			if(saveAccessActionSource != null)
				saveAccessActionSource.AddNewActionTargetBinding(btnOk, "Click");
			
			var cancelAccessActionSource = actionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationCancelAccess");
			if (cancelAccessActionSource != null)
				cancelAccessActionSource.AddNewActionTargetBinding(btnCancel, "Click");
		}

		#region SmartPartInfoProvider

		private SmartPartInfoProvider infoProvider;

		#region Events
		public event EventHandler RefreshSmartPartInfo;

		#endregion

		#region Methods

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
		}

		protected virtual void OnRefreshSmartPartInfo()
		{
			if (this.RefreshSmartPartInfo != null)
			{
				this.RefreshSmartPartInfo(this, EventArgs.Empty);
			}
		}

		#endregion	

		#endregion SmartPartInfoProvider

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Erstellt vom Windows-Formulardesigner

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grpUsers = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.grpGroups = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.deckWorkspaceAccessGroups = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.deckWorkspaceAccessUsers = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Benutzerzugriff";
            // 
            // infoProvider.Items
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Controls.Add(this.grpUsers, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.grpGroups, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.deckWorkspaceAccessGroups, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.deckWorkspaceAccessUsers, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 2, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(685, 522);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // grpUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.grpUsers, 3);
            this.grpUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpUsers.Location = new System.Drawing.Point(13, 246);
            this.grpUsers.Name = "grpUsers";
            this.grpUsers.Size = new System.Drawing.Size(664, 19);
            this.grpUsers.TabIndex = 7;
            this.grpUsers.Text = "Benutzer";
            // 
            // grpGroups
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.grpGroups, 3);
            this.grpGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGroups.Location = new System.Drawing.Point(13, 13);
            this.grpGroups.Name = "grpGroups";
            this.grpGroups.Size = new System.Drawing.Size(664, 19);
            this.grpGroups.TabIndex = 6;
            this.grpGroups.Text = "Gruppen";
            // 
            // deckWorkspaceAccessGroups
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.deckWorkspaceAccessGroups, 3);
            this.deckWorkspaceAccessGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceAccessGroups.Location = new System.Drawing.Point(10, 35);
            this.deckWorkspaceAccessGroups.Margin = new System.Windows.Forms.Padding(0);
            this.deckWorkspaceAccessGroups.Name = "deckWorkspaceAccessGroups";
            this.deckWorkspaceAccessGroups.Size = new System.Drawing.Size(670, 208);
            this.deckWorkspaceAccessGroups.TabIndex = 0;
            this.deckWorkspaceAccessGroups.TabStop = false;
            this.deckWorkspaceAccessGroups.Text = "deckWorkspace1";
            this.deckWorkspaceAccessGroups.WorkItem = null;
            this.deckWorkspaceAccessGroups.WorkspaceManager = null;
            // 
            // deckWorkspaceAccessUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.deckWorkspaceAccessUsers, 3);
            this.deckWorkspaceAccessUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceAccessUsers.Location = new System.Drawing.Point(10, 268);
            this.deckWorkspaceAccessUsers.Margin = new System.Windows.Forms.Padding(0);
            this.deckWorkspaceAccessUsers.Name = "deckWorkspaceAccessUsers";
            this.deckWorkspaceAccessUsers.Size = new System.Drawing.Size(670, 208);
            this.deckWorkspaceAccessUsers.TabIndex = 1;
            this.deckWorkspaceAccessUsers.TabStop = false;
            this.deckWorkspaceAccessUsers.Text = "deckWorkspace1";
            this.deckWorkspaceAccessUsers.WorkItem = null;
            this.deckWorkspaceAccessUsers.WorkspaceManager = null;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(598, 486);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(515, 486);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // OfficeIntegrationAccessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OfficeIntegrationAccessView";
            this.Size = new System.Drawing.Size(685, 522);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceAccessGroups;
		private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceAccessUsers;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpUsers;
		private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpGroups;
		#endregion
	}
}
