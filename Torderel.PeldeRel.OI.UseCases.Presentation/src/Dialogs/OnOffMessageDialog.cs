/*
 * Shows a modal warning over the Office application's window and reports whether the user asked to
 * stop seeing it. ShowWarning optionally hides the opt-out box, then ShowOiMessageDialog sets the
 * warning icon, resolves the text by matching the key case-insensitively against the static
 * properties of Resources, and prefixes the formatted message number. It then blocks in ShowDialog
 * until OK or the window is closed, and copies the box state into ShouldMessageBeTurnedOff.
 * Callers should read that property only after ShowWarning returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.OI.UseCases.Presentation.Properties;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
  /// <summary>
  /// OnOffMessageDialog
  /// </summary>
  public class OnOffMessageDialog : Form
  {
    /// <summary>
    /// Used only when the resource lookup throws a non-system exception; the message id is appended
    /// on a new line.
    /// </summary>
    private const string DefaultMessageText = "Bei der Ermittlung des Meldungstextes ist ein Fehler aufgetreten";

    private IContainer components;
    private TableLayoutPanel tableLayoutBackground;
    private Button buttonOk;
    private TableLayoutPanel tableLayoutWhiteBackground;
    private PictureBox pictureBoxMessageType;
    private Label labelMessageText;
    private CheckBox checkBoxSwitchOffMessage;

    /// <summary>
    /// Initializes a new instance of the <see cref="OnOffMessageDialog"/> class.
    /// </summary>
    public OnOffMessageDialog()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Written only after the dialog has closed; with the box hidden and disabled the user cannot
    /// tick it.
    /// </summary>
    internal bool ShouldMessageBeTurnedOff { get; set; }

    /// <summary>
    /// Shows the warning.
    /// </summary>
    /// <param name="messageId">The message identifier.</param>
    /// <param name="messageNumber">The message number.</param>
    /// <param name="hideSwitch">If set to <c>true</c> [hide switch].</param>
    internal void ShowWarning(string messageId, int messageNumber, bool hideSwitch = true)
    {
      if (messageId == null)
      {
        throw new ArgumentNullException("messageId", "NO messageId given!");
      }

      // Because hideSwitch defaults to true, the opt-out box appears only when a caller passes
      // false.
      if (hideSwitch)
      {
        this.checkBoxSwitchOffMessage.Enabled = false;
        this.checkBoxSwitchOffMessage.Visible = false;
      }

      this.ShowOiMessageDialog(messageId, messageNumber, Resources.SI_Warnung_Middle);
    }

    #region Private Members

    #region Methods

    /// <summary>
    /// Shows the warning.
    /// </summary>
    /// <param name="messageId">
    /// The message identifier.
    /// </param>
    /// <param name="messageNumber">
    /// The message number.
    /// </param>
    /// <param name="image">
    /// The image.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// NO messageId given
    /// or
    /// NO image given
    /// </exception>
    [SuppressMessage(
      "Microsoft.Design",
      "CA1062:Validate arguments of public methods",
      MessageId = "1",
      Justification = "ArgumentNullException wurde wegen FxCop und TFS-Regressionstest Fehler hinzugefügt")]
    private void ShowOiMessageDialog(string messageId, int messageNumber, Bitmap image)
    {
      if (messageId == null)
      {
        throw new ArgumentNullException("messageId", "NO messageId given!");
      }

      if (image == null)
      {
        throw new ArgumentNullException("image", "NO image given!");
      }

      this.pictureBoxMessageType.Image = image;
      var messageText = this.GetTextFromMessageId(messageId);
      // The number and two line breaks go in front of the text. If no resource matched, the lookup
      // returns null, the ?. yields null, and the label shows neither text nor number.
      this.labelMessageText.Text = messageText?.Insert(0, OiUiGlobals.Messages.MakeMessageNumber(messageNumber) + "\n\n");
      // The parent window object is disposed only after ShowDialog returns, so it outlives the
      // modal loop.
      using (var parent = OfficeApplicationDialogParent.GetWindowParent())
      {
        this.ShowDialog(parent);
      }

      // A closed modal form is not disposed, so the checkbox can still be read here.
      this.ShouldMessageBeTurnedOff = this.checkBoxSwitchOffMessage.Checked;
    }

    /// <summary>
    /// Gets the text from message identifier.
    /// </summary>
    /// <param name="messageId">the message Id</param>
    /// <returns>the requested message text</returns>
    private string GetTextFromMessageId(string messageId)
    {
      string requestedText = null;

      if (messageId == null)
      {
        throw new ArgumentNullException("messageId", "NO messageId given!");
      }

      try
      {
        // SingleOrDefault throws if two properties differ only in case; that exception lands in
        // the catch below.
        PropertyInfo foundProperty =
          typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(
            property => string.Equals(property.Name, messageId, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();

        if (foundProperty != null)
        {
          // The properties are static, hence the null target; a non-string value becomes null.
          requestedText = foundProperty.GetValue(null, null) as string;
          // Resource strings carry a literal backslash-n, which becomes a real line break, so
          // "A\nB" prints as two lines.
          requestedText = requestedText?.Replace("\\n", "\n");
        }
      }
      catch (Exception ex)
      {
        // system exceptions should not be suppressed
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          // The bare throw keeps the original stack trace.
          throw;
        }

        // For the key X this yields the default text, a line break, then "MessageId: X".
        requestedText = OnOffMessageDialog.DefaultMessageText + "\n" + "MessageId: " +
                        messageId;
      }

      return requestedText;
    }
    #endregion
    #endregion
    /// <summary>
    /// Called when [button ok clicked].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnButtonOkClicked(object sender, EventArgs e)
    {
      // Closing ends the modal ShowDialog call, which hands control back to ShowOiMessageDialog.
      this.Close();
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    // ReSharper disable once MemberCanBeMadeStatic.Local
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(OnOffMessageDialog));
      this.tableLayoutBackground = new TableLayoutPanel();
      this.buttonOk = new Button();
      this.tableLayoutWhiteBackground = new TableLayoutPanel();
      this.pictureBoxMessageType = new PictureBox();
      this.labelMessageText = new Label();
      this.checkBoxSwitchOffMessage = new CheckBox();
      this.tableLayoutBackground.SuspendLayout();
      this.tableLayoutWhiteBackground.SuspendLayout();
      ((ISupportInitialize)(this.pictureBoxMessageType)).BeginInit();
      this.SuspendLayout();
      //
      // tableLayoutBackground
      //
      this.tableLayoutBackground.BackColor = Color.FromArgb(243, 242, 239);
      this.tableLayoutBackground.ColumnCount = 7;
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
      this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.Controls.Add(this.buttonOk, 5, 3);
      this.tableLayoutBackground.Controls.Add(this.tableLayoutWhiteBackground, 0, 0);
      this.tableLayoutBackground.Dock = DockStyle.Fill;
      this.tableLayoutBackground.Location = new Point(0, 0);
      this.tableLayoutBackground.Name = "tableLayoutBackground";
      this.tableLayoutBackground.RowCount = 5;
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle());
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutBackground.Size = new Size(484, 282);
      this.tableLayoutBackground.TabIndex = 0;
      //
      // buttonOk
      //
      this.buttonOk.Location = new Point(374, 249);
      this.buttonOk.Margin = new Padding(0);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new Size(100, 23);
      this.buttonOk.TabIndex = 3;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += this.OnButtonOkClicked;
      //
      // tableLayoutWhiteBackground
      //
      this.tableLayoutWhiteBackground.BackColor = SystemColors.ControlLightLight;
      this.tableLayoutWhiteBackground.ColumnCount = 5;
      this.tableLayoutBackground.SetColumnSpan(this.tableLayoutWhiteBackground, 7);
      this.tableLayoutWhiteBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 34F));
      this.tableLayoutWhiteBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutWhiteBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.Controls.Add(this.pictureBoxMessageType, 1, 1);
      this.tableLayoutWhiteBackground.Controls.Add(this.labelMessageText, 3, 1);
      this.tableLayoutWhiteBackground.Controls.Add(this.checkBoxSwitchOffMessage, 3, 5);
      this.tableLayoutWhiteBackground.Dock = DockStyle.Fill;
      this.tableLayoutWhiteBackground.Location = new Point(0, 0);
      this.tableLayoutWhiteBackground.Margin = new Padding(0);
      this.tableLayoutWhiteBackground.Name = "tableLayoutWhiteBackground";
      this.tableLayoutWhiteBackground.RowCount = 7;
      this.tableLayoutBackground.SetRowSpan(this.tableLayoutWhiteBackground, 2);
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle());
      this.tableLayoutWhiteBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutWhiteBackground.Size = new Size(484, 239);
      this.tableLayoutWhiteBackground.TabIndex = 4;
      //
      // pictureBoxMessageType
      //
      this.pictureBoxMessageType.Dock = DockStyle.Fill;
      this.pictureBoxMessageType.Location = new Point(11, 11);
      this.pictureBoxMessageType.Margin = new Padding(1);
      this.pictureBoxMessageType.Name = "pictureBoxMessageType";
      this.pictureBoxMessageType.Size = new Size(32, 32);
      this.pictureBoxMessageType.TabIndex = 0;
      this.pictureBoxMessageType.TabStop = false;
      //
      // labelMessageText
      //
      this.labelMessageText.AutoSize = true;
      this.labelMessageText.Dock = DockStyle.Fill;
      this.labelMessageText.Location = new Point(57, 10);
      this.labelMessageText.Name = "labelMessageText";
      this.tableLayoutWhiteBackground.SetRowSpan(this.labelMessageText, 3);
      this.labelMessageText.Size = new Size(414, 186);
      this.labelMessageText.TabIndex = 1;
      this.labelMessageText.Text = "label1";
      //
      // checkBoxSwitchOffMessage
      //
      this.checkBoxSwitchOffMessage.AutoSize = true;
      this.checkBoxSwitchOffMessage.Location = new Point(57, 209);
      this.checkBoxSwitchOffMessage.Name = "checkBoxSwitchOffMessage";
      this.checkBoxSwitchOffMessage.Size = new Size(193, 17);
      this.checkBoxSwitchOffMessage.TabIndex = 2;
      this.checkBoxSwitchOffMessage.Text = "diese Meldung nicht mehr anzeigen";
      this.checkBoxSwitchOffMessage.UseVisualStyleBackColor = true;
      //
      // OnOffMessageDialog
      //
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(484, 282);
      this.Controls.Add(this.tableLayoutBackground);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OnOffMessageDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "PELDEREL classic Office-Integration";
      this.tableLayoutBackground.ResumeLayout(false);
      this.tableLayoutWhiteBackground.ResumeLayout(false);
      this.tableLayoutWhiteBackground.PerformLayout();
      ((ISupportInitialize)(this.pictureBoxMessageType)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
