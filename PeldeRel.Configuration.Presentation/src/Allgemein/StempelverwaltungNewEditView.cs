/*
 * Lets the user create or edit the stamp held by the controller. Name, picture path, text, font,
 * size, colour and validity are bound straight to Controller.Stempel, while the toggle buttons and
 * check boxes are turned into the coded TextForm and Skaliert numbers. OnLoad fills the font and
 * validity lists, adds the bindings, then either applies defaults for a new stamp or restores the
 * saved format, with _startMode stopping that restore from writing TextForm back. After that,
 * handlers keep the text preview, the packed colour value and the window height in step with the
 * user's choices. The admin flag decides whether the per-user section stays visible. Saving runs
 * through an action source bound to the save button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Presentation.Allgemein.Stempelverwaltung;
using Torderel.Framework;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Controls;
using DpiDrawUtil = Torderel.Framework.Windows.Forms.DpiDrawUtil;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
  [SmartPart("PeldeRel.Configuration.Presentation.StempelverwaltungNewEditView")]
  public partial class StempelverwaltungNewEditView : UserControl, ISmartPartInfoProvider
  {
    /// <summary>
    /// True while OnLoad restores the format toggles, so SetValueOfTextFormat writes nothing. It
    /// turns false only at the end of the restore block.
    /// </summary>
    private bool _startMode;
    /// <summary>
    /// Taken once in OnLoad from the access service; it decides whether choosing
    /// "Benutzerspezifisch" grows the window or collapses the validity rows.
    /// </summary>
    private bool _adminMode;

    public StempelverwaltungNewEditView()
    {
      // Must run before SetDpiIcons, because that method assigns images to buttons this call
      // creates.
      InitializeComponent();

      this.SetDpiIcons();
    }

    /// <summary>
    /// Replaces the designer's fixed 16x16 images on the help and picture-select buttons with
    /// versions scaled for the current DPI.
    /// </summary>
    private void SetDpiIcons()
    {
      this.btnHelp.Image          = DpiDrawUtil.GetScaledImageFromIcon(ResourcesConfiguration.FI_Hilfe_ImageIcon);
      this.btnOrdnerAuswahl.Image = DpiDrawUtil.GetScaledImageFromIcon(ResourcesConfiguration.FI_Auswahldialog_ImageIcon);
    }

    /// <summary>
    /// Filled through the [CreateNew] attribute. OnLoad and almost every handler read Stempel and
    /// WorkItem through it, so it must be set before the control loads.
    /// </summary>
    [CreateNew]
    public StempelverwaltungNewEditController Controller { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      this._startMode = true;
      this._adminMode = Controller.WorkItem.Services.Get<ISaperionAccessController>().IsCurrentUserMemberOfAdminGroup();
      // The save logic lives in this named action. If no source is registered under that name, the
      // save button gets no target here.
      var actionCombi = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.StempelverwaltungSaveEntryAction");
      if(actionCombi != null)
        actionCombi.AddNewActionTargetBinding(btnSpeichern, "Click");

      // Must come before the bindings: the font list holds the FontFamily items the font handler
      // casts, and the validity list sets up the Key/Value members that the SelectedValue binding
      // below relies on.
      this.BindCombos();

      IStempel stempel = Controller.Stempel;

      //binden als neue Datenquelle setzen verursacht, dass Textgröße und Schriftart nicht identifiziert werden können
      this.cmbSchriftart.SelectedItemChanged -= this.CmbSchriftartSelectedItemChanged;
      // The font combo's change handler is detached only for the moment this binding is added, so
      // any change raised while binding is ignored. Later user picks still update the preview.
      cmbSchriftart.DataBindings.Add("Text", Controller.Stempel, "Schriftart", true, DataSourceUpdateMode.OnPropertyChanged);
      this.cmbSchriftart.SelectedItemChanged += this.CmbSchriftartSelectedItemChanged;
      cmbTextgroesse.DataBindings.Add("SelectedItem", Controller.Stempel, "Textgroesse", true, DataSourceUpdateMode.OnPropertyChanged);
      txtText.DataBindings.Add("Text", Controller.Stempel, "Text", true, DataSourceUpdateMode.OnPropertyChanged);
      txtName.DataBindings.Add("Text", Controller.Stempel, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
      txtPfad.DataBindings.Add("Text", Controller.Stempel, "Pfad", true, DataSourceUpdateMode.OnPropertyChanged);
      btnTextfarbe.DataBindings.Add("Tag", Controller.Stempel, "Textfarbe", true, DataSourceUpdateMode.OnPropertyChanged);
      // Formatting is off here, so SelectedValue passes the raw int Key from BindCombos (0 or 1)
      // straight into Gueltigkeit.
      cmbGueltigkeit.DataBindings.Add("SelectedValue", Controller.Stempel, "Gueltigkeit", false, DataSourceUpdateMode.OnPropertyChanged);

      // An empty Guid marks a new stamp. Checking chkSkaliert here goes through its still-attached
      // handler, which sets Skaliert to 1 because the aspect box is unchecked at that point.
      if(Controller.Stempel.Guid == Guid.Empty)
      {
        this.windowSmartPartInfo.Title = "Stempel anlegen";
        cmbSchriftart.SelectedText     = "Arial";
        cmbTextgroesse.SelectedItem    = "8";
        chkSkaliert.Checked            = true;
      }
      else
      {
        this.windowSmartPartInfo.Title = "Stempel bearbeiten";
        cmbTextgroesse.SelectedItem    = Controller.Stempel.Textgroesse.ToString();
      }

      if(stempel != null)
      {
        //Stempelbild anzeigen lassen
        if(!string.IsNullOrEmpty(txtPfad.Text) && File.Exists(this.txtPfad.Text))
          this.pictureBox.Image = Image.FromFile(txtPfad.Text);

        //Textformat auslösen
        if(stempel.TextForm == 1 || stempel.TextForm == 3 || stempel.TextForm == 5 || stempel.TextForm == 7)
          btnFett.Checked = true;
        // Together with the bold test above, these tests read TextForm as a bit set: 1 bold, 2
        // italic, 4 underline. For example, 6 checks italic and underline. _startMode stops the
        // toggle handlers from writing the value back while it is restored.
        if(stempel.TextForm == 2 || stempel.TextForm == 3 || stempel.TextForm == 6 || stempel.TextForm == 7)
          btnKursiv.Checked = true;
        if(stempel.TextForm == 4 || stempel.TextForm == 5 || stempel.TextForm == 6 || stempel.TextForm == 7)
          btnUnterstrichen.Checked = true;

        //Skalierung des Bildes auslösen
        if(stempel.Skaliert == 1 || stempel.Skaliert == 5)
        {
          // Skaliert 1 or 5 means scaled, and 5 or 7 means keep the aspect ratio: 5 checks both
          // boxes, 7 only the aspect box. The handlers are detached during the restore so the
          // stored value is not rewritten.
          chkSkaliert.CheckedChanged -= this.ChkSkaliertCheckedChanged;
          chkSkaliert.Checked = true;
          chkSkaliert.CheckedChanged += this.ChkSkaliertCheckedChanged;
        }

        if(stempel.Skaliert == 5 || stempel.Skaliert == 7)
        {
          chkGroessenverhaeltnis.CheckedChanged -= this.ChkGroessenverhaeltnisCheckedChanged;
          chkGroessenverhaeltnis.Checked = true;
          chkGroessenverhaeltnis.CheckedChanged += this.ChkGroessenverhaeltnisCheckedChanged;
        }

        //ColorCode
        var colorCode    = stempel.Textfarbe;
        // The stored colour keeps red in bits 0–7, green in 8–15 and blue in 16–23. For example,
        // 33023 (0x0080FF) gives R 255, G 128, B 0.
        var blueColorInt = (byte)((colorCode >> 16) & 0xFF);
        var greenColor   = (byte)((colorCode >> 8) & 0xFF);
        var redColor     = (byte)((colorCode) & 0xFF);
        btnTextfarbe.Tag = colorCode;
        // Setting BackColor raises BtnTextfarbeBackColorChanged, which colours the preview and
        // packs the colour back into Tag with the same layout as above.
        btnTextfarbe.BackColor = Color.FromArgb(redColor, greenColor, blueColorInt);

        this._startMode = false;
      }
    }

    #region ISmartPartInfoProvider Members-

    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      // The call is passed to infoProvider, which the designer fills with windowSmartPartInfo, so
      // the title and size set in this class reach the hosting window.
      return infoProvider.GetSmartPartInfo(smartPartInfoType);
    }

    /// <summary>
    /// Refresh the Smart Part Information.
    /// </summary>
    private void FireRefreshSmartPartInfo()
    {
      if(this.RefreshSmartPartInfo != null)
        this.RefreshSmartPartInfo(this, EventArgs.Empty);
    }

    /// <summary>
    /// Is fired when the SmartPart info has to be updated again.
    /// </summary>
    public event EventHandler RefreshSmartPartInfo;

    #endregion-

    /// <summary>
    /// Button Schriftfarbe;
    /// </summary>
    private void BtnTextfarbeClick(object sender, EventArgs e)
    {
      // With FullOpen off, the dialog opens with only the basic palette. If the user cancels, the
      // colour stays as it was.
      this.colorDialog.FullOpen = false;

      if(this.colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        // This assignment is the only path by which a picked colour reaches the preview and Tag,
        // through the BackColorChanged handler.
        btnTextfarbe.BackColor = this.colorDialog.Color;
      }
    }

    /// <summary>
    /// ComboBox mit Daten
    /// </summary>
    private void BindCombos()
    {
      using(FontCollection col = new InstalledFontCollection())
      {
        // Items are FontFamily objects, not strings, because CmbSchriftartSelectedItemChanged
        // casts SelectedItem back to FontFamily. DisplayMember shows each family's Name.
        foreach(var f in col.Families)
        {
          //Es werden nicht alle Systemfonts angezeigt
          if(f.IsStyleAvailable(FontStyle.Regular))
            cmbSchriftart.Items.Add(f);
        }

        cmbSchriftart.DisplayMember = "Name";
      }

      // Key 0 is office-wide and key 1 per user. The key is what gets stored, and
      // TxtTextSizeChanged tests it for 1.
      IList<KeyValuePair<int, string>> gueltigkeit = new List<KeyValuePair<int, string>>();
      gueltigkeit.Add(new KeyValuePair<int, string>(0, "Kanzleiweit"));
      gueltigkeit.Add(new KeyValuePair<int, string>(1, "Benutzerspezifisch"));

      cmbGueltigkeit.DataSource    = gueltigkeit;
      cmbGueltigkeit.DisplayMember = "Value";
      cmbGueltigkeit.ValueMember   = "Key";
    }

    /// <summary>
    /// Ordnerauswahl-Dialog zur Auswahl des Bildes.
    /// </summary>
    private void BtnOrdnerAuswahlClick(object sender, EventArgs e)
    {
      using(OpenFileDialog openf = new OpenFileDialog())
      {
        {
          openf.Multiselect  = false;
          // Offers only .bmp or .wmf files, one file at a time. The chosen name goes into txtPfad,
          // whose binding copies it into Stempel.Pfad.
          openf.Filter = "Bitmap (*.bmp)|*.bmp|Windows Metafile (*.wmf)|*.wmf";
          openf.InitialDirectory = "L:\\";

          if(openf.ShowDialog(this) == DialogResult.OK)
          {
            this.txtPfad.Text = openf.FileName;
            //Zeigt die Datei als Kontrollanzeige an
            var oldImage = this.pictureBox.Image;
            using(var loaded = Image.FromFile(this.txtPfad.Text))
              this.pictureBox.Image = new Bitmap(loaded);
            if(oldImage != null)
              oldImage.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Je nach Auswahl muss die Tabelle unterschiedlich reagieren
    /// </summary>
    private void CmbGueltigkeitSelectedItemChanged(object sender, EventArgs e)
    {
      // When nothing valid is selected, the default pair has Key 0, so that case takes the
      // office-wide branch.
      var selectedValue = cmbGueltigkeit.SelectedItem is KeyValuePair<int, string>
                            ? (KeyValuePair<int, string>)cmbGueltigkeit.SelectedItem
                            : default(KeyValuePair<int, string>);

      if(selectedValue.Key == 0)
      {
        // Office-wide collapses the user workspace row (17) and its spacer (18) and shrinks the
        // window by their current heights. With the designer's 255 + 5, a 630-high control asks
        // for 370. A repeat call finds both rows at 0 and does not shrink the window further.
        int height = (int)this.tableLayoutPanel1.RowStyles[17].Height + (int)this.tableLayoutPanel1.RowStyles[18].Height;
        this.windowSmartPartInfo.Size = new Size(this.Width, this.Height - height);

        this.tableLayoutPanel1.RowStyles[17].Height = 0;
        this.tableLayoutPanel1.RowStyles[18].Height = 0;
      }
      else
      {
        if(_adminMode == true)
        {
          // Admins get the workspace rows back at 260 + 10, and the window grows by the same 270.
          this.tableLayoutPanel1.RowStyles[17].Height = 260;
          this.tableLayoutPanel1.RowStyles[18].Height = 10;
          this.windowSmartPartInfo.Size = new Size(this.Width, this.Height + 270);
        }
        else
        {
          // Non-admins lose the validity row, its spacer and the workspace rows. The window
          // shrinks by their summed heights, and the validity label and combo are hidden.
          int height = (int)this.tableLayoutPanel1.RowStyles[15].Height + (int)this.tableLayoutPanel1.RowStyles[16].Height +
                       (int)this.tableLayoutPanel1.RowStyles[17].Height + (int)this.tableLayoutPanel1.RowStyles[18].Height;
          this.windowSmartPartInfo.Size = new Size(this.Width, this.Height - height);

          cmbGueltigkeit.Visible        = false;
          extendedLabel9.Visible        = false;
          tableLayoutPanel1.RowStyles[15].Height = 0;
          tableLayoutPanel1.RowStyles[16].Height = 0;
          tableLayoutPanel1.RowStyles[17].Height = 0;
          tableLayoutPanel1.RowStyles[18].Height = 0;
          tableLayoutPanel1.RowStyles[20].Height = 0;
        }
      }
    }

    /// <summary>
    /// Löst den Text in der Vorschau fett aus!
    /// </summary>
    private void BtnFettCheckedChanged(object sender, EventArgs e)
    {
      // OR adds Bold and AND-NOT removes only Bold, so italic and underline already on the preview
      // font are kept. The same pattern is used for italic and underline below.
      if(btnFett.Checked == true)
        txtText.Font = new Font(txtText.Font, txtText.Font.Style | FontStyle.Bold);
      else
        txtText.Font = new Font(txtText.Font, txtText.Font.Style & ~FontStyle.Bold);

      SetValueOfTextFormat(); // fett
    }

    /// <summary>
    /// Löst den Text kursiv in der Vorschau aus!
    /// </summary>
    private void BtnKursivCheckedChanged(object sender, EventArgs e)
    {
      if(btnKursiv.Checked == true)
        txtText.Font = new Font(txtText.Font, txtText.Font.Style | FontStyle.Italic);
      else
        txtText.Font = new Font(txtText.Font, txtText.Font.Style & ~FontStyle.Italic);

      SetValueOfTextFormat(); //kursiv
    }

    /// <summary>
    /// Löst den Text unterstrichen in der Vorschau aus!
    /// </summary>
    private void BtnUnterstrichenCheckedChanged(object sender, EventArgs e)
    {
      if(btnUnterstrichen.Checked == true)
        txtText.Font = new Font(txtText.Font, txtText.Font.Style | FontStyle.Underline);
      else
        txtText.Font = new Font(txtText.Font, txtText.Font.Style & ~FontStyle.Underline);

      SetValueOfTextFormat(); //unterstrichen
    }

    /// <summary>
    /// Ergebnisvariable für Darstellung des Textformats wird bestimmt!
    /// </summary>
    private void SetValueOfTextFormat()
    {
      // Writes the sum bold 1 + italic 2 + underline 4 into TextForm; each of the eight
      // combinations matches exactly one test. For example, bold plus underline gives 5.
      if(this._startMode == false)
      {
        if(btnFett.Checked == false && btnKursiv.Checked == false && btnUnterstrichen.Checked == false)
          Controller.Stempel.TextForm = 0;

        if(btnFett.Checked == true && btnKursiv.Checked == false && btnUnterstrichen.Checked == false)
          Controller.Stempel.TextForm = 1;

        if(btnFett.Checked == false && btnKursiv.Checked == true && btnUnterstrichen.Checked == false)
          Controller.Stempel.TextForm = 2;

        if(btnFett.Checked == false && btnKursiv.Checked == false && btnUnterstrichen.Checked == true)
          Controller.Stempel.TextForm = 4;

        if(btnFett.Checked == true && btnKursiv.Checked == true && btnUnterstrichen.Checked == false)
          Controller.Stempel.TextForm = 3;

        if(btnFett.Checked == true && btnKursiv.Checked == true && btnUnterstrichen.Checked == true)
          Controller.Stempel.TextForm = 7;

        if(btnFett.Checked == false && btnKursiv.Checked == true && btnUnterstrichen.Checked == true)
          Controller.Stempel.TextForm = 6;

        if(btnFett.Checked == true && btnKursiv.Checked == false && btnUnterstrichen.Checked == true)
          Controller.Stempel.TextForm = 5;
      }
    }

    /// <summary>
    /// Ändert die Schriftart in der Textvorschau
    /// </summary>
    private void CmbSchriftartSelectedItemChanged(object sender, EventArgs e)
    {
      int size;

      // If the size combo's text is not a whole number, the preview falls back to 10 pt. The
      // current font style is always carried over.
      if(int.TryParse(cmbTextgroesse.SelectedItem.ToString(), out size))
      {
        if(cmbSchriftart?.SelectedItem != null)
          txtText.Font = new Font((FontFamily)cmbSchriftart.SelectedItem, size, txtText.Font.Style);
      }
      else
      {
        if(cmbSchriftart?.SelectedItem != null)
          txtText.Font = new Font((FontFamily)cmbSchriftart.SelectedItem, 10.0f, txtText.Font.Style);
      }
    }

    /// <summary>
    /// Ändert die Schriftgröße in der Textvorschau
    /// </summary>
    private void CmbTextgroesseSelectedItemChanged(object sender, EventArgs e)
    {
      // float.Parse accepts the listed sizes, all of which are whole numbers.
      txtText.Font = new Font(txtText.Font.FontFamily, float.Parse(cmbTextgroesse.SelectedItem.ToString()), txtText.Font.Style);
    }

    /// <summary>
    /// Vergrößert die Form sobald mehrzeilige Texteingaben eingegeben werden
    /// </summary>
    private void TxtTextSizeChanged(object sender, EventArgs e)
    {
      // delta is how far the text box has grown past its 25-pixel single-line height. For example,
      // a height of 47 gives 22, so a per-user admin window becomes 638 + 22 = 660.
      int delta = this.txtText.Height - 25;
      if(cmbGueltigkeit.SelectedValue != null && int.Parse(cmbGueltigkeit.SelectedValue.ToString()) == 1)
      {
        if(this._adminMode == true)
          this.windowSmartPartInfo.Size = new Size(this.Width, 638 + delta);
        else
          this.windowSmartPartInfo.Size = new Size(this.Width, 335 + delta);
      }
      else
      {
        if(this._adminMode == true)
          this.windowSmartPartInfo.Size = new Size(this.Width, 371 + delta);
        else
          this.windowSmartPartInfo.Size = new Size(this.Width, 360 + delta);
      }
    }

    /// <summary>
    /// Aufgrund zu langer Textumbrüche wird bei Bedarf ein Tooltip angezeigt.
    /// </summary>
    private void TxtTextTextChanged(object sender, EventArgs e)
    {
      // Mirrors the full text into the tooltip, so wrapped text stays readable.
      this.txtText.ToolTip = this.txtText.Text;
    }

    /// <summary>
    /// Ändert die Schriftfarbe, wenn es verändert wurde, also die Funktion fire auslöst
    /// </summary>
    private void BtnTextfarbeBackColorChanged(object sender, EventArgs e)
    {
      txtText.TextForeColor = btnTextfarbe.BackColor;

      var blueI      = btnTextfarbe.BackColor.B;
      var greenI     = btnTextfarbe.BackColor.G;
      var redI       = btnTextfarbe.BackColor.R;
      // Packs the colour as blue << 16 + green << 8 + red. For example, R 255, G 128, B 0 gives
      // 32768 + 255 = 33023. Tag is bound to Textfarbe in OnLoad.
      var colorValue = (blueI << 16) + (greenI << 8) + redI;
      btnTextfarbe.Tag = colorValue;
    }

    private void ChkSkaliertCheckedChanged(object sender, EventArgs e)
    {
      // When checked: 5 if the aspect box is also checked, otherwise 1.
      // When unchecked: 7 if the aspect box is checked, otherwise 0.
      if(chkSkaliert.Checked == true)
      {
        if(chkGroessenverhaeltnis.Checked == true)
        {
          Controller.Stempel.Skaliert = 5;
        }
        else
        {
          Controller.Stempel.Skaliert = 1;
        }
      }
      else
      {
        Controller.Stempel.Skaliert = chkGroessenverhaeltnis.Checked ? 7 : 0;
      }
    }

    private void ChkGroessenverhaeltnisCheckedChanged(object sender, EventArgs e)
    {
      // When checked: 5 if scaling is also on, otherwise 7. When unchecked: 1 if scaling is on, otherwise 0.
      if(chkGroessenverhaeltnis.Checked == true)
      {
        if(chkSkaliert.Checked == true)
        {
          Controller.Stempel.Skaliert = 5;
        }
        else
        {
          Controller.Stempel.Skaliert = 7;
        }
      }
      else
      {
        Controller.Stempel.Skaliert = chkSkaliert.Checked ? 1 : 0;
      }
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      // Opens the help page only when the help file exists under the program directory. Otherwise
      // it shows message DMS90030. A missing help manager or link ends the call quietly.
      if(File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir +
                     @"\KonfigTool\DMSKONFIG.chm"))
      {
        IHelpManager helpProvider = this.Controller.WorkItem.Services.Get<IHelpManager>();
        if(helpProvider != null)
        {
          IHelpLink link = helpProvider.GetHelpLink("HelpLink.PeldeRel.Configuration.Stempelverwaltung");
          if(link != null)
          {
            HelpObjectInfo item = new HelpObjectInfo(this.Controller.WorkItem);
            helpProvider.HelpProvider.ExecuteHelpLink(item, link);
          }
        }
      }
      else
      {
        this.Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
      }
    }
  }
}
