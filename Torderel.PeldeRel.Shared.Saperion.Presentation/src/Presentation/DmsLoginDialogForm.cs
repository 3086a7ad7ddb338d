/*
 * Modal sign-in dialog that collects a user name and a password. OK and Cancel carry DialogResult
 * values and are set as AcceptButton and CancelButton, so Enter and Escape close the dialog with
 * the matching result, which the caller reads from ShowDialog. After an OK result the caller reads
 * UserName and Password, and it must do so before disposing the form, because both read the live
 * text box contents.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Presentation
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Form is de facto disposable")]
    public class DmsLoginDialogForm : Form
    {
        public DmsLoginDialogForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the user text box contents exactly as typed, untrimmed; an empty field yields an
        /// empty string, not null.
        /// </summary>
        internal string UserName
        {
            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Console.WriteLine(System.String)", Justification = "Getting the username is only used for debugging"),
             SuppressMessage("Microsoft.Performance", "CA1821:RemoveEmptyFinalizers", Justification = "Form is de facto disposable"),
             SuppressMessage("Microsoft.Security", "CA2114:MethodSecurityShouldBeAField", Justification = "Form is de facto disposable"),
             SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Form is de facto disposable"),
             SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Form is de facto disposable")]
            get { return this.textBoxUser.Text; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Form is de facto disposable")]
        internal SecureString Password
        {
            // Builds a SecureString one character at a time from the password box and returns a
            // copy of it. The temporary string is disposed when the using block ends, so the
            // caller owns the returned copy and is responsible for disposing it. An empty box
            // yields an empty SecureString, not null.
            get
            {
                using (var securePassword = new SecureString())
                {
                    foreach (var character in this.textBoxPassword.Text)
                    {
                        securePassword.AppendChar(character);
                    }

                    return securePassword.Copy();
                }
            }
        }

        /// <summary>
        /// By the time this handler runs, the button has already set the form's DialogResult to OK,
        /// so closing the form keeps that result for the caller.
        /// </summary>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Here the button has already set the result to Cancel, which leads the login service to
        /// clear its stored credentials.
        /// </summary>
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Form is de facto disposable")]
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-control components; the controls
            // themselves are disposed by base.Dispose.
            if (disposing && this.components != null)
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
            this.tableLayoutBackground = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutIconAndText = new System.Windows.Forms.TableLayoutPanel();
            this.pictureDmsIcon = new System.Windows.Forms.PictureBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutCredentials = new System.Windows.Forms.TableLayoutPanel();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.tableLayoutButtons = new System.Windows.Forms.TableLayoutPanel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutBackground.SuspendLayout();
            this.tableLayoutIconAndText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDmsIcon)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutCredentials.SuspendLayout();
            this.tableLayoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutBackground
            // 
            this.tableLayoutBackground.ColumnCount = 3;
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBackground.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.Controls.Add(this.tableLayoutIconAndText, 1, 1);
            this.tableLayoutBackground.Controls.Add(this.groupBox1, 1, 3);
            this.tableLayoutBackground.Controls.Add(this.tableLayoutButtons, 1, 4);
            this.tableLayoutBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutBackground.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutBackground.Name = "tableLayoutBackground";
            this.tableLayoutBackground.RowCount = 6;
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutBackground.Size = new System.Drawing.Size(334, 212);
            this.tableLayoutBackground.TabIndex = 0;
            // 
            // tableLayoutIconAndText
            // 
            this.tableLayoutIconAndText.ColumnCount = 3;
            this.tableLayoutIconAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutIconAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutIconAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutIconAndText.Controls.Add(this.pictureDmsIcon, 0, 0);
            this.tableLayoutIconAndText.Controls.Add(this.labelDescription, 2, 0);
            this.tableLayoutIconAndText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutIconAndText.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutIconAndText.Name = "tableLayoutIconAndText";
            this.tableLayoutIconAndText.RowCount = 1;
            this.tableLayoutIconAndText.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutIconAndText.Size = new System.Drawing.Size(318, 48);
            this.tableLayoutIconAndText.TabIndex = 0;
            // 
            // pictureDmsIcon
            // 
            this.pictureDmsIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureDmsIcon.Image = global::Torderel.PeldeRel.Shared.Saperion.Presentation.Properties.Resources.PI_Dokumentenmanagement_System_48x48;
            this.pictureDmsIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureDmsIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureDmsIcon.Name = "pictureDmsIcon";
            this.pictureDmsIcon.Size = new System.Drawing.Size(48, 48);
            this.pictureDmsIcon.TabIndex = 0;
            this.pictureDmsIcon.TabStop = false;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDescription.Location = new System.Drawing.Point(56, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(259, 48);
            this.labelDescription.TabIndex = 1;
            this.labelDescription.Text = "Um mit PELDEREL classic arbeiten zu können, müssen Sie sich am System anmelden." +
                "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutCredentials);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(8, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(318, 107);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutCredentials
            // 
            this.tableLayoutCredentials.ColumnCount = 5;
            this.tableLayoutCredentials.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutCredentials.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutCredentials.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutCredentials.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67F));
            this.tableLayoutCredentials.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutCredentials.Controls.Add(this.labelUser, 1, 0);
            this.tableLayoutCredentials.Controls.Add(this.textBoxUser, 3, 0);
            this.tableLayoutCredentials.Controls.Add(this.labelPassword, 1, 2);
            this.tableLayoutCredentials.Controls.Add(this.textBoxPassword, 3, 2);
            this.tableLayoutCredentials.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutCredentials.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutCredentials.Name = "tableLayoutCredentials";
            this.tableLayoutCredentials.RowCount = 4;
            this.tableLayoutCredentials.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutCredentials.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutCredentials.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutCredentials.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutCredentials.Size = new System.Drawing.Size(312, 88);
            this.tableLayoutCredentials.TabIndex = 0;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelUser.Location = new System.Drawing.Point(46, 0);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(52, 26);
            this.labelUser.TabIndex = 0;
            this.labelUser.Text = "Benutzer:";
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(109, 3);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(150, 20);
            this.textBoxUser.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelPassword.Location = new System.Drawing.Point(45, 36);
            this.labelPassword.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(53, 47);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Passwort:";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(109, 34);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '●';
            this.textBoxPassword.Size = new System.Drawing.Size(150, 20);
            this.textBoxPassword.TabIndex = 3;
            // 
            // tableLayoutButtons
            // 
            this.tableLayoutButtons.ColumnCount = 3;
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutButtons.Controls.Add(this.buttonOk, 0, 0);
            this.tableLayoutButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.tableLayoutButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutButtons.Location = new System.Drawing.Point(8, 180);
            this.tableLayoutButtons.Name = "tableLayoutButtons";
            this.tableLayoutButtons.RowCount = 1;
            this.tableLayoutButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutButtons.Size = new System.Drawing.Size(318, 24);
            this.tableLayoutButtons.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(0, 0);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "&OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClicked);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(85, 0);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);
            // 
            // DmsLoginDialogForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 212);
            this.Controls.Add(this.tableLayoutBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DmsLoginDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PELDEREL classic Anmeldung";
            this.tableLayoutBackground.ResumeLayout(false);
            this.tableLayoutIconAndText.ResumeLayout(false);
            this.tableLayoutIconAndText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDmsIcon)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutCredentials.ResumeLayout(false);
            this.tableLayoutCredentials.PerformLayout();
            this.tableLayoutButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutBackground;
        private System.Windows.Forms.TableLayoutPanel tableLayoutIconAndText;
        private System.Windows.Forms.PictureBox pictureDmsIcon;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutCredentials;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutButtons;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
