/*
 * Binds four checkboxes two-way to string settings in the "TORDEREL FuB" section of the
 * controller's settings collection. Each checkbox's Tag gives the key name, so a full key is the
 * section, a dot and the Tag, for example "TORDEREL FuB.PE-NoDialog". On load the settings are
 * read and any empty value is set to "True". Only then is each checkbox's Checked property bound
 * to that setting's Value, and ClearBindings removes the bindings again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torderel.Framework.Windows.Controls;

using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>
    /// The string given to SmartPartAttribute is not the full type name, because it leaves out the
    /// Allgemein namespace segment.
    /// </summary>
    [Framework.PresentationModel.SmartParts.SmartPartAttribute("PeldeRel.Configuration.Presentation.PfbView")]
	public class PfbView : PeldeRel.Configuration.Presentation.SettingsViewBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This is the header text in the 40-pixel top row of tableLayoutPanelMain.
		/// </summary>
		private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
		/// <summary>
		/// tableLayoutPanelMain has the header in row 0, a 10-pixel gap in row 1 and
		/// tableLayoutContent in row 2, which fills the remaining height.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
		/// <summary>
		/// InitializeComponent sets the Tag of each of these checkboxes to its setting key name.
		/// SetBindings calls Tag.ToString(), so a checkbox without a Tag makes it throw.
		/// </summary>
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeWithoutDialog;
		/// <summary>
		/// This checkbox's Tag is "PA-NoDialog", so it binds to "TORDEREL FuB.PA-NoDialog".
		/// </summary>
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPaWithoutDialog;
		/// <summary>
		/// This checkbox's Tag is "PA-ConfirmMessage". It appears in row 6, below chkPeSuccessInfo,
		/// even though it is declared first.
		/// </summary>
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPaSuccessInfo;
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkPeSuccessInfo;

		/// <summary>
		/// No setting is read here. Reading, defaulting and binding all wait for SetBindings, which
		/// OnLoad calls.
		/// </summary>
		public PfbView()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad runs before SetBindings, so whatever it does sees the checkboxes still
			// unbound.
			base.OnLoad(e);

			// By this point the constructor has run InitializeComponent, so the Tags that the keys
			// are built from are already set.
			SetBindings();
		}

		protected override void SetBindings()
		{
			// This is the key prefix. For example, the Tag "PE-ConfirmMessage" gives the lookup
			// key "TORDEREL FuB.PE-ConfirmMessage".
			var FubSettingsPath = "TORDEREL FuB";

			// Each setting is read before the collection below is indexed by the same key.
			Controller.ReadSetting(FubSettingsPath, this.chkPeWithoutDialog.Tag.ToString(), 0);
			Controller.ReadSetting(FubSettingsPath, this.chkPaWithoutDialog.Tag.ToString(), 0);
			Controller.ReadSetting(FubSettingsPath, this.chkPaSuccessInfo.Tag.ToString(), 0);
			Controller.ReadSetting(FubSettingsPath, this.chkPeSuccessInfo.Tag.ToString(), 0);

			// The default is written before the binding is added, so the checkbox starts from the
			// stored value. OnPropertyChanged writes each toggle back to Value at once, not only
			// when focus leaves the control.
			CheckIfIsNull(Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPeWithoutDialog.Tag].Value, FubSettingsPath, this.chkPeWithoutDialog.Tag.ToString());
			// Each CheckIfIsNull call and the binding after it build the same key string from the
			// same Tag. If they drifted apart, the default would be written to a setting other
			// than the bound one.
			this.chkPeWithoutDialog.DataBindings.Add("Checked", Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPeWithoutDialog.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);

			CheckIfIsNull(Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPaWithoutDialog.Tag].Value, FubSettingsPath, this.chkPaWithoutDialog.Tag.ToString());
			this.chkPaWithoutDialog.DataBindings.Add("Checked", Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPaWithoutDialog.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);

			CheckIfIsNull(Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPaSuccessInfo.Tag].Value, FubSettingsPath, this.chkPaSuccessInfo.Tag.ToString());
			this.chkPaSuccessInfo.DataBindings.Add("Checked", Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPaSuccessInfo.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);

			CheckIfIsNull(Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPeSuccessInfo.Tag].Value, FubSettingsPath, this.chkPeSuccessInfo.Tag.ToString());
			this.chkPeSuccessInfo.DataBindings.Add("Checked", Controller.DmsSettingsCollection[FubSettingsPath + "." + this.chkPeSuccessInfo.Tag], "Value", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		protected override void ClearBindings()
		{
			// Clearing all four lets SetBindings add them again, since Windows Forms rejects a
			// second binding on the same Checked property.
			this.chkPeWithoutDialog.DataBindings.Clear();
			this.chkPaWithoutDialog.DataBindings.Clear();
			this.chkPaSuccessInfo.DataBindings.Clear();
			this.chkPeSuccessInfo.DataBindings.Clear();
		}

		/// <summary>
		/// The value parameter is only tested. The write goes back through the collection, using
		/// section and tag joined with ".", so the caller's section and tag must name the setting
		/// whose value was passed.
		/// </summary>
		private void CheckIfIsNull(string value, string section, string tag)
		{
			// Null and "" both count as unset. Any other string, including "False", is kept, so
			// only a switch that was never stored defaults to on.
			if (string.IsNullOrEmpty(value))
			{
				// Boolean.TrueString is "True", so an unset switch is stored as checked before its
				// checkbox is bound to it.
				Controller.DmsSettingsCollection[section + "." + tag].Value = System.Boolean.TrueString;
			}
		}

		private void chkPeSuccessInfo_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void chkPaSuccessInfo_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void chkPaWithoutDialog_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void chkPeWithoutDialog_CheckedChanged(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null and only base.Dispose
			// releases anything here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The base class is disposed last, after this view's own container has been handled.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The checkboxes sit in rows 0, 2, 4 and 6 of tableLayoutContent: 23-pixel rows with
		/// 10-pixel spacer rows between them.
		/// </summary>
		private void InitializeComponent()
		{
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
            this.chkPeWithoutDialog = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPaWithoutDialog = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPeSuccessInfo = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkPaSuccessInfo = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(227)))), ((int)(((byte)(226)))));
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie Einstellungen für die Schnittstelle zu Post, Fristen und Bescheid" +
    "e vornehmen.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutContent, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // tableLayoutContent
            // 
            this.tableLayoutContent.ColumnCount = 3;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Controls.Add(this.chkPeWithoutDialog, 1, 0);
            this.tableLayoutContent.Controls.Add(this.chkPaWithoutDialog, 1, 2);
            this.tableLayoutContent.Controls.Add(this.chkPeSuccessInfo, 1, 4);
            this.tableLayoutContent.Controls.Add(this.chkPaSuccessInfo, 1, 6);
            this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutContent.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutContent.Name = "tableLayoutContent";
            this.tableLayoutContent.RowCount = 8;
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Size = new System.Drawing.Size(658, 493);
            this.tableLayoutContent.TabIndex = 1;
            // 
            // chkPeWithoutDialog
            // 
            this.chkPeWithoutDialog.AutoSize = true;
            this.chkPeWithoutDialog.Location = new System.Drawing.Point(13, 3);
            this.chkPeWithoutDialog.Name = "chkPeWithoutDialog";
            this.chkPeWithoutDialog.Size = new System.Drawing.Size(186, 17);
            this.chkPeWithoutDialog.TabIndex = 0;
            this.chkPeWithoutDialog.Tag = "PE-NoDialog";
            this.chkPeWithoutDialog.Text = "Posteingang ohne Dialog anlegen";
            this.chkPeWithoutDialog.UseVisualStyleBackColor = true;
            this.chkPeWithoutDialog.CheckedChanged += new System.EventHandler(this.chkPeWithoutDialog_CheckedChanged);
            // 
            // chkPaWithoutDialog
            // 
            this.chkPaWithoutDialog.AutoSize = true;
            this.chkPaWithoutDialog.Location = new System.Drawing.Point(13, 36);
            this.chkPaWithoutDialog.Name = "chkPaWithoutDialog";
            this.chkPaWithoutDialog.Size = new System.Drawing.Size(189, 17);
            this.chkPaWithoutDialog.TabIndex = 1;
            this.chkPaWithoutDialog.Tag = "PA-NoDialog";
            this.chkPaWithoutDialog.Text = "Postausgang ohne Dialog anlegen";
            this.chkPaWithoutDialog.UseVisualStyleBackColor = true;
            this.chkPaWithoutDialog.CheckedChanged += new System.EventHandler(this.chkPaWithoutDialog_CheckedChanged);
            // 
            // chkPeSuccessInfo
            // 
            this.chkPeSuccessInfo.AutoSize = true;
            this.chkPeSuccessInfo.Location = new System.Drawing.Point(13, 69);
            this.chkPeSuccessInfo.Name = "chkPeSuccessInfo";
            this.chkPeSuccessInfo.Size = new System.Drawing.Size(268, 17);
            this.chkPeSuccessInfo.TabIndex = 3;
            this.chkPeSuccessInfo.Tag = "PE-ConfirmMessage";
            this.chkPeSuccessInfo.Text = "Erfolgsmeldung nach Anlegen eines Posteinganges";
            this.chkPeSuccessInfo.UseVisualStyleBackColor = true;
            this.chkPeSuccessInfo.CheckedChanged += new System.EventHandler(this.chkPeSuccessInfo_CheckedChanged);
            // 
            // chkPaSuccessInfo
            // 
            this.chkPaSuccessInfo.AutoSize = true;
            this.chkPaSuccessInfo.Location = new System.Drawing.Point(13, 102);
            this.chkPaSuccessInfo.Name = "chkPaSuccessInfo";
            this.chkPaSuccessInfo.Size = new System.Drawing.Size(271, 17);
            this.chkPaSuccessInfo.TabIndex = 2;
            this.chkPaSuccessInfo.Tag = "PA-ConfirmMessage";
            this.chkPaSuccessInfo.Text = "Erfolgsmeldung nach Anlegen eines Postausganges";
            this.chkPaSuccessInfo.UseVisualStyleBackColor = true;
            this.chkPaSuccessInfo.CheckedChanged += new System.EventHandler(this.chkPaSuccessInfo_CheckedChanged);
            // 
            // PfbView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PfbView";
            this.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.tableLayoutContent.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
