/*
 * Shows a settings panel that holds only a shaded introductory label in the top row of a three-row
 * table. The 10-pixel spacer row and the fill row below it stay empty, and the class has no logic
 * beyond construction and disposal.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Dap
{
	[SmartPart("PeldeRel.Configuration.Presentation.ArbeitsplatzIntegrationView")]
	public class ArbeitsplatzIntegrationView : UserControl
	{
		private System.ComponentModel.IContainer components;

		private ExtendedLabel extendedLabel1;

		private TableLayoutPanel tableLayoutPanelMain;

		public ArbeitsplatzIntegrationView()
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

		private void InitializeComponent()
		{
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelMain.SuspendLayout();
			base.SuspendLayout();
			this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
			this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(660, 40);
			this.extendedLabel1.TabIndex = 0;
			this.extendedLabel1.Text = "Hier können Sie die Arbeitsplatz Integration von TORDEREL DMS classic anpassen.";
			this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
			this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 3;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40f));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(660, 545);
			this.tableLayoutPanelMain.TabIndex = 1;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
			base.Controls.Add(this.tableLayoutPanelMain);
			base.Name = "ArbeitsplatzIntegrationView";
			base.Size = new System.Drawing.Size(660, 545);
			this.tableLayoutPanelMain.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
