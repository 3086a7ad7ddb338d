using System.Windows.Forms;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.Notification.Presentation
{
	partial class MetaInfoView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
			this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.lblOffice = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.lstOffice = new Torderel.Framework.Windows.Controls.ExtendedGrid();
			this.lstUser = new Torderel.Framework.Windows.Controls.ExtendedGrid();
			this.SuspendLayout();
			// 
			// windowSmartPartInfo
			// 
			this.windowSmartPartInfo.AcceptButton = null;
			this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.windowSmartPartInfo.CancelButton = null;
			this.windowSmartPartInfo.Description = "";
			this.windowSmartPartInfo.MaximumSize = new System.Nullable<System.Drawing.Size>(new System.Drawing.Size(660, 380));
			this.windowSmartPartInfo.MinimumSize = new System.Nullable<System.Drawing.Size>(new System.Drawing.Size(660, 380));
			this.windowSmartPartInfo.Size = new System.Nullable<System.Drawing.Size>(new System.Drawing.Size(660, 380));
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.windowSmartPartInfo.Title = "";
			// 
			// SmartPartInfoProvider
			// 
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			// 
			// lblOffice
			// 
			this.lblOffice.AutoSize = true;
			this.lblOffice.Location = new System.Drawing.Point(16, 19);
			this.lblOffice.Name = "lblOffice";
			this.lblOffice.Size = new System.Drawing.Size(44, 13);
			this.lblOffice.TabIndex = 3;
			this.lblOffice.Text = "Kanzlei:";
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(16, 187);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(52, 13);
			this.lblUser.TabIndex = 4;
			this.lblUser.Text = "Benutzer:";
			// 
			// lstOffice
			// 
			this.lstOffice.ActiveCell = null;
			this.lstOffice.ActiveRow = null;
			this.lstOffice.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.DotNetDefault;
			this.lstOffice.BodyContextMenuKey = null;
			this.lstOffice.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.OnStart;
			this.lstOffice.CommandBarHost = null;
			this.lstOffice.DefaultSettingsContextKey = null;
			this.lstOffice.DeferredCalculationsEnabled = false;
			this.lstOffice.GotoSearchStrategy = null;
			this.lstOffice.GridSettingsChanged = false;
			this.lstOffice.GroupByRowContextMenuKey = null;
			this.lstOffice.HeaderContextMenuKey = null;
			this.lstOffice.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
			this.lstOffice.Key = null;
			this.lstOffice.Location = new System.Drawing.Point(19, 35);
			this.lstOffice.Name = "lstOffice";
			this.lstOffice.NoDataPrompt = "Keine Daten vorhanden";
			this.lstOffice.OwnerWorkItem = null;
			this.lstOffice.PrintTorderelIcon = false;
			this.lstOffice.PrintFooter = false;
			this.lstOffice.PrintHeader = false;
			this.lstOffice.PrintOrientationLandscape = false;
			this.lstOffice.ResetColumnCaption = true;
			this.lstOffice.SelectedValue = null;
			this.lstOffice.SimpleSearchProvider = null;
			this.lstOffice.Size = new System.Drawing.Size(563, 132);
			this.lstOffice.TabIndex = 5;
			this.lstOffice.UniversalLayoutGridSettings = null;
			this.lstOffice.UniversalLayoutGridSettingsContext = null;
			this.lstOffice.UseCalcManager = false;
			this.lstOffice.UseDefaultColors = true;
			this.lstOffice.ValueMember = null;
			this.lstOffice.DoubleClickSelectedRow += new System.EventHandler<Torderel.Framework.Windows.Controls.DoubleClickEventArgs>(this.lstOffice_DoubleClickSelectedRow);
			// 
			// lstUser
			// 
			this.lstUser.ActiveCell = null;
			this.lstUser.ActiveRow = null;
			this.lstUser.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.DotNetDefault;
			this.lstUser.BodyContextMenuKey = null;
			this.lstUser.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.OnStart;
			this.lstUser.CommandBarHost = null;
			this.lstUser.DefaultSettingsContextKey = null;
			this.lstUser.DeferredCalculationsEnabled = false;
			this.lstUser.GotoSearchStrategy = null;
			this.lstUser.GridSettingsChanged = false;
			this.lstUser.GroupByRowContextMenuKey = null;
			this.lstUser.HeaderContextMenuKey = null;
			this.lstUser.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
			this.lstUser.Key = null;
			this.lstUser.Location = new System.Drawing.Point(19, 203);
			this.lstUser.Name = "lstUser";
			this.lstUser.NoDataPrompt = "Keine Daten vorhanden";
			this.lstUser.OwnerWorkItem = null;
			this.lstUser.PrintTorderelIcon = false;
			this.lstUser.PrintFooter = false;
			this.lstUser.PrintHeader = false;
			this.lstUser.PrintOrientationLandscape = false;
			this.lstUser.ResetColumnCaption = true;
			this.lstUser.SelectedValue = null;
			this.lstUser.SimpleSearchProvider = null;
			this.lstUser.Size = new System.Drawing.Size(563, 132);
			this.lstUser.TabIndex = 6;
			this.lstUser.UniversalLayoutGridSettings = null;
			this.lstUser.UniversalLayoutGridSettingsContext = null;
			this.lstUser.UseCalcManager = false;
			this.lstUser.UseDefaultColors = true;
			this.lstUser.ValueMember = null;
			this.lstUser.DoubleClickSelectedRow += new System.EventHandler<Torderel.Framework.Windows.Controls.DoubleClickEventArgs>(this.lstUser_DoubleClickSelectedRow);
			// 
			// MetaInfoView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lstUser);
			this.Controls.Add(this.lstOffice);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.lblOffice);
			this.Name = "MetaInfoView";
			this.Size = new System.Drawing.Size(660, 380);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private WindowSmartPartInfo windowSmartPartInfo;
		private Label lblOffice;
		private Label lblUser;
		private ExtendedGrid lstOffice;
		private ExtendedGrid lstUser;
		private SmartPartInfoProvider infoProvider;
	}
}
