namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    partial class AttachmentSelectionDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentSelectionDialog));
            this.tableLayoutBackground = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxMail = new System.Windows.Forms.PictureBox();
            this.labelLine1 = new System.Windows.Forms.Label();
            this.labelItemSubject = new System.Windows.Forms.Label();
            this.listViewAttachments = new System.Windows.Forms.ListView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutActionButtons = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonDeselectAll = new System.Windows.Forms.Button();
            this.tableLayoutBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMail)).BeginInit();
            this.tableLayoutActionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutBackground
            // 
            this.tableLayoutBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.tableLayoutBackground.ColumnCount = 8;
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.Controls.Add(this.pictureBoxMail, 1, 1);
            this.tableLayoutBackground.Controls.Add(this.labelLine1, 3, 1);
            this.tableLayoutBackground.Controls.Add(this.labelItemSubject, 3, 3);
            this.tableLayoutBackground.Controls.Add(this.listViewAttachments, 1, 5);
            this.tableLayoutBackground.Controls.Add(this.buttonOk, 4, 9);
            this.tableLayoutBackground.Controls.Add(this.buttonCancel, 6, 9);
            this.tableLayoutBackground.Controls.Add(this.tableLayoutActionButtons, 1, 7);
            this.tableLayoutBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutBackground.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutBackground.Name = "tableLayoutBackground";
            this.tableLayoutBackground.RowCount = 11;
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutBackground.Size = new System.Drawing.Size(484, 362);
            this.tableLayoutBackground.TabIndex = 0;
            // 
            // pictureBoxMail
            // 
            this.pictureBoxMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxMail.Image = global::Torderel.PeldeRel.OI.UseCases.Presentation.Properties.Resources.FI_Brief_48x48;
            this.pictureBoxMail.Location = new System.Drawing.Point(11, 11);
            this.pictureBoxMail.Margin = new System.Windows.Forms.Padding(1);
            this.pictureBoxMail.Name = "pictureBoxMail";
            this.tableLayoutBackground.SetRowSpan(this.pictureBoxMail, 3);
            this.pictureBoxMail.Size = new System.Drawing.Size(48, 63);
            this.pictureBoxMail.TabIndex = 0;
            this.pictureBoxMail.TabStop = false;
            // 
            // labelLine1
            // 
            this.labelLine1.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.labelLine1, 4);
            this.labelLine1.Location = new System.Drawing.Point(70, 12);
            this.labelLine1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.Size = new System.Drawing.Size(348, 26);
            this.labelLine1.TabIndex = 1;
            this.labelLine1.Text = "Bitte wählen Sie die zu archivierenden Anhänge des aktuellen Microsoft Outlook-Obj" +
                "ekts:";
            // 
            // labelItemSubject
            // 
            this.labelItemSubject.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.labelItemSubject, 4);
            this.labelItemSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelItemSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelItemSubject.Location = new System.Drawing.Point(73, 45);
            this.labelItemSubject.Name = "labelItemSubject";
            this.labelItemSubject.Size = new System.Drawing.Size(398, 30);
            this.labelItemSubject.TabIndex = 2;
            this.labelItemSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listViewAttachments
            // 
            this.listViewAttachments.CheckBoxes = true;
            this.tableLayoutBackground.SetColumnSpan(this.listViewAttachments, 6);
            this.listViewAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAttachments.FullRowSelect = true;
            this.listViewAttachments.Location = new System.Drawing.Point(10, 80);
            this.listViewAttachments.Margin = new System.Windows.Forms.Padding(0);
            this.listViewAttachments.MultiSelect = false;
            this.listViewAttachments.Name = "listViewAttachments";
            this.listViewAttachments.Size = new System.Drawing.Size(464, 204);
            this.listViewAttachments.TabIndex = 3;
            this.listViewAttachments.UseCompatibleStateImageBehavior = false;
            this.listViewAttachments.View = System.Windows.Forms.View.List;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(264, 329);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(100, 23);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClicked);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(374, 329);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);
            // 
            // tableLayoutActionButtons
            // 
            this.tableLayoutActionButtons.ColumnCount = 4;
            this.tableLayoutBackground.SetColumnSpan(this.tableLayoutActionButtons, 6);
            this.tableLayoutActionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutActionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutActionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutActionButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutActionButtons.Controls.Add(this.buttonSelectAll, 0, 0);
            this.tableLayoutActionButtons.Controls.Add(this.buttonDeselectAll, 2, 0);
            this.tableLayoutActionButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutActionButtons.Location = new System.Drawing.Point(10, 294);
            this.tableLayoutActionButtons.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutActionButtons.Name = "tableLayoutActionButtons";
            this.tableLayoutActionButtons.RowCount = 1;
            this.tableLayoutActionButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutActionButtons.Size = new System.Drawing.Size(464, 25);
            this.tableLayoutActionButtons.TabIndex = 6;
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Enabled = false;
            this.buttonSelectAll.Image = global::Torderel.PeldeRel.OI.UseCases.Presentation.Properties.Resources.FI_Check_Ok_16x16;
            this.buttonSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSelectAll.Location = new System.Drawing.Point(0, 0);
            this.buttonSelectAll.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(200, 24);
            this.buttonSelectAll.TabIndex = 4;
            this.buttonSelectAll.Text = "Alle Anhänge auswählen";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.OnButtonSelectAllClicked);
            // 
            // buttonDeselectAll
            // 
            this.buttonDeselectAll.Enabled = false;
            this.buttonDeselectAll.Image = global::Torderel.PeldeRel.OI.UseCases.Presentation.Properties.Resources.FI_Check_offen_16x16;
            this.buttonDeselectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeselectAll.Location = new System.Drawing.Point(206, 0);
            this.buttonDeselectAll.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.Size = new System.Drawing.Size(200, 24);
            this.buttonDeselectAll.TabIndex = 5;
            this.buttonDeselectAll.Text = "Alle Anhänge abwählen";
            this.buttonDeselectAll.UseVisualStyleBackColor = true;
            this.buttonDeselectAll.Click += new System.EventHandler(this.OnButtonDeselectAllClicked);
            // 
            // AttachmentSelectionDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.tableLayoutBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttachmentSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auswahl der Anhänge...";
            this.tableLayoutBackground.ResumeLayout(false);
            this.tableLayoutBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMail)).EndInit();
            this.tableLayoutActionButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutBackground;
        private System.Windows.Forms.PictureBox pictureBoxMail;
        private System.Windows.Forms.Label labelLine1;
        private System.Windows.Forms.Label labelItemSubject;
        private System.Windows.Forms.ListView listViewAttachments;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutActionButtons;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonDeselectAll;
    }
}
