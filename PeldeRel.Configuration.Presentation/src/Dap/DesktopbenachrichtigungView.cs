/*
 * Shows a static notice panel: a shaded introductory label on top, then a nested table with an
 * info icon and a bold heading in its first row and a long text block below. Everything is built
 * in InitializeComponent, with no load-time logic.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Dap
{
	[SmartPart("PeldeRel.Configuration.Presentation.DesktopbenachrichtigungView")]
	public class DesktopbenachrichtigungView : UserControl
	{
		private System.ComponentModel.IContainer components;

		private ExtendedLabel extendedLabel1;

		private TableLayoutPanel tableLayoutPanelMain;

		private TableLayoutPanel tableLayoutPanel1;

		private PictureBox pictureBoxInfo;

		private ExtendedLabel extendedLabel2;

		private ExtendedLabel extendedLabel3;

		public DesktopbenachrichtigungView()
		{
			InitializeComponent();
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
		/// The body text is read from this class's resources by key, so it is changed there rather
		/// than in this method.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DesktopbenachrichtigungView));
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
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
			this.extendedLabel1.Text = "  Hier können Sie die DMS Desktopbenachrichtigung konfigurieren.";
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
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel3, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel2, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxInfo, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 53);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 487);
			this.tableLayoutPanel1.TabIndex = 1;
			this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel3.Location = new System.Drawing.Point(48, 45);
			this.extendedLabel3.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLabel3.Name = "extendedLabel3";
			this.extendedLabel3.Size = new System.Drawing.Size(604, 442);
			this.extendedLabel3.TabIndex = 18;
			this.extendedLabel3.Text = componentResourceManager.GetString("extendedLabel3.Text");
			this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel2.Location = new System.Drawing.Point(48, 0);
			this.extendedLabel2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.Size = new System.Drawing.Size(604, 35);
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
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			base.Controls.Add(this.tableLayoutPanelMain);
			base.Name = "DesktopbenachrichtigungView";
			base.Size = new System.Drawing.Size(658, 543);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxInfo).EndInit();
			base.ResumeLayout(false);
		}
	}
}
