/*
 * Shows a panel saying office integration is unavailable. It has an info icon, a bold heading and
 * two text blocks, each with a help link that opens in the default browser. InitializeComponent
 * lays out every block. OnLoad then collapses the first block when a supported word processor
 * version is registered, and the second when the current user is an administrator.
 */
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Presentation.OfficeIntegration;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Dap
{
	/// <summary>
	/// Builds the controls in the constructor, then on load checks the registry for the word
	/// processor's current version and asks the access controller service whether the user is an
	/// administrator, hiding the notices that do not apply. The object builder fills Controller
	/// through CreateNew, and it must be set before OnLoad runs. Each link handler passes a fixed
	/// address to Process.Start.
	/// </summary>
	[SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationNotSupportedView")]
	public class OfficeIntegrationNotSupportedView : UserControl
	{
		private System.ComponentModel.IContainer components;

		private ExtendedLabel extendedLabel1;

		private TableLayoutPanel tableLayoutPanelMain;

		private TableLayoutPanel tableLayoutPanel1;

		private PictureBox pictureBoxInfo;

		private ExtendedLabel extendedLabel2;

		private ExtendedLabel extendedLabel3;

		private ExtendedLinkLabel extendedLinkLabel1;

		private ExtendedLabel extendedLabel4;

		private ExtendedLinkLabel extendedLinkLabel2;

		/// <summary>
		/// Must be set before the control loads, because OnLoad gets the access controller from
		/// this controller's work item services.
		/// </summary>
		[CreateNew]
		public OfficeIntegrationStandardController Controller { get; set; }

		public OfficeIntegrationNotSupportedView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting a row's height to 0 and hiding its controls collapses the row, so the rows below
		/// move up without a gap. Rows 2 and 3 hold the version notice and its link; rows 4 and 5
		/// hold the admin notice and its link.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (IsOfficeVersionSupported())
			{
				tableLayoutPanel1.RowStyles[2].Height = 0f;
				tableLayoutPanel1.RowStyles[3].Height = 0f;
				extendedLabel3.Visible = false;
				extendedLinkLabel1.Visible = false;
			}
			// This check is independent of the version check, so both notices can be hidden, which
			// leaves only the icon and heading rows.
			if (Controller.WorkItem.Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfAdminGroup())
			{
				tableLayoutPanel1.RowStyles[4].Height = 0f;
				tableLayoutPanel1.RowStyles[5].Height = 0f;
				extendedLabel4.Visible = false;
				extendedLinkLabel2.Visible = false;
			}
		}

		private void extendedLinkLabel1_LinkClicked(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor.example/info-db/1080014");
		}

		private void extendedLinkLabel2_LinkClicked(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor.example/info-db/1046305");
		}

		/// <summary>
		/// Reads the default value of the CurVer key and splits it on dots. For
		/// "Word.Application.16" there are three parts and 16 &gt; 12, so the result is true. A
		/// missing key makes GetValue return null, and the ToString call then lands in the
		/// NullReferenceException handler. A missing value returns the empty default, which gives
		/// one part and false.
		/// </summary>
		private bool IsOfficeVersionSupported()
		{
			string root = "HKEY_CLASSES_ROOT";
			string name = "Word.Application\\CurVer";
			try
			{
				// Registry.GetValue takes the hive name as the first part of the full key path,
				// and an empty value name selects the key's default value.
				string[] versionParts = Registry.GetValue(root + "\\" + name, string.Empty, string.Empty).ToString().Split('.');
				int majorVersion;
				if (versionParts.Length == 3 && int.TryParse(versionParts[2], out majorVersion) && majorVersion > 12)
				{
					return true;
				}
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (SecurityException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
			catch (NullReferenceException)
			{
				return false;
			}
		}

		/// <summary>
		/// The container is disposed only when disposing is true and the container is non-null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cell coordinates are given as column, then row. The notices sit in column 2 at rows 2 to
		/// 5, which match the RowStyles indices that OnLoad sets to zero, so reordering rows here
		/// needs the same change in OnLoad. Layout stays suspended while the children are added and
		/// is resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationNotSupportedView));
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
			this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLinkLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
			this.extendedLinkLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxInfo).BeginInit();
			this.SuspendLayout();
			this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
			this.extendedLabel1.TabIndex = 0;
			this.extendedLabel1.Text = "  Hier können Sie die Office Integration von DMS classic konfigurieren.";
			this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
			this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 3;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40f));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
			this.tableLayoutPanelMain.TabIndex = 1;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10f));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel4, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel2, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxInfo, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel3, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.extendedLinkLabel1, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.extendedLinkLabel2, 2, 5);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 50);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(658, 493);
			this.tableLayoutPanel1.TabIndex = 1;
			this.extendedLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel4.Location = new System.Drawing.Point(48, 103);
			this.extendedLabel4.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLabel4.Name = "extendedLabel4";
			this.extendedLabel4.Size = new System.Drawing.Size(610, 130);
			this.extendedLabel4.TabIndex = 20;
			this.extendedLabel4.Text = componentResourceManager.GetString("extendedLabel4.Text");
			this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel2.Location = new System.Drawing.Point(48, 3);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.Size = new System.Drawing.Size(607, 29);
			this.extendedLabel2.TabIndex = 17;
			this.extendedLabel2.Text = "Hinweis";
			this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			this.pictureBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxInfo.Image = global::PeldeRel.Configuration.Presentation.ResourcesConfiguration.SI_Information_32x32;
			this.pictureBoxInfo.Location = new System.Drawing.Point(3, 0);
			this.pictureBoxInfo.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.pictureBoxInfo.Name = "pictureBoxInfo";
			this.pictureBoxInfo.Size = new System.Drawing.Size(32, 35);
			this.pictureBoxInfo.TabIndex = 16;
			this.pictureBoxInfo.TabStop = false;
			this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel3.Location = new System.Drawing.Point(48, 43);
			this.extendedLabel3.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLabel3.Name = "extendedLabel3";
			this.extendedLabel3.Size = new System.Drawing.Size(610, 30);
			this.extendedLabel3.TabIndex = 18;
			this.extendedLabel3.Text = componentResourceManager.GetString("extendedLabel3.Text");
			this.extendedLinkLabel1.HintContent = null;
			this.extendedLinkLabel1.Location = new System.Drawing.Point(48, 73);
			this.extendedLinkLabel1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLinkLabel1.Name = "extendedLinkLabel1";
			this.extendedLinkLabel1.Size = new System.Drawing.Size(191, 13);
			this.extendedLinkLabel1.TabIndex = 19;
			this.extendedLinkLabel1.TextContent = "http://www.vendor.example/info-db/1080014";
			this.extendedLinkLabel1.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.extendedLinkLabel1.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLinkLabel1.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLinkLabel1.LinkClicked += new System.EventHandler(extendedLinkLabel1_LinkClicked);
			this.extendedLinkLabel2.HintContent = null;
			this.extendedLinkLabel2.Location = new System.Drawing.Point(48, 233);
			this.extendedLinkLabel2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLinkLabel2.Name = "extendedLinkLabel2";
			this.extendedLinkLabel2.Size = new System.Drawing.Size(191, 13);
			this.extendedLinkLabel2.TabIndex = 21;
			this.extendedLinkLabel2.TextContent = "http://www.vendor.example/info-db/1046305";
			this.extendedLinkLabel2.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.extendedLinkLabel2.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLinkLabel2.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLinkLabel2.LinkClicked += new System.EventHandler(extendedLinkLabel2_LinkClicked);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			base.Controls.Add(this.tableLayoutPanelMain);
			base.Name = "OfficeIntegrationNotSupportedView";
			base.Size = new System.Drawing.Size(658, 543);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxInfo).EndInit();
			base.ResumeLayout(false);
		}
	}
}
