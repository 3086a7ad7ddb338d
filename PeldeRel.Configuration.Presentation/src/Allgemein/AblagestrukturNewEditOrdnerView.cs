/*
 * Hosts the create/edit dialog for a filing folder as a smart part: the injected controller
 * supplies the folder, the area list and the access lists, and OnLoad binds them to the controls.
 * The save and close buttons are wired to actions the controller's action host provides. After
 * binding, the window title is chosen from the bound folder name, and the host is told to re-read
 * the smart part info. The help button opens the help link only when the help file exists, and
 * otherwise shows a message.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using System.IO;
using System.Drawing;
using Torderel.PeldeRel.AppComponents.Interfaces.App;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;


namespace PeldeRel.Configuration.Presentation.Allgemein
{
  /// <summary>
  /// Usercontrol welches als Inhalt des Datenbereichs zum bearbeiten eines Ordnerleafs dient
  /// </summary>
  [SmartPart("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerView")]
  public class AblagestrukturNewEditOrdnerView : UserControl, ISmartPartInfoProvider
  {

    #region Felder

    /// <summary>
    /// Cached by the GridPresentation getter so the service lookup happens once per view.
    /// </summary>
    private IGridPresentation gridPresentation;

    #endregion

    #region Konstruktoren

    public AblagestrukturNewEditOrdnerView()
    {
      InitializeComponent();
    }

    #endregion

    #region Public-Properties

    [CreateNew]
    public AblagestrukturNewEditOrdnerController Controller { get; set; }

    public IGridPresentation GridPresentation
    {
      get
      {
        // Lazy lookup needs Controller and its WorkItem to be set already, so this must not be
        // read before injection; a null service result is not cached and causes a new lookup on
        // the next read.
        if (gridPresentation == null)
        {
          gridPresentation = Controller.WorkItem.Services.Get<IGridPresentation>();
        }
        return gridPresentation;
      }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Enthaelt nach Erstellung des Usercontrols die entsprechende Initialisierung
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      txtOrdnerBez.SetProperty("BackColor", Color.FromArgb(251, 250, 208));
      cmbBereich.BackColor = Color.FromArgb(251, 250, 208);

      // When no action source is registered under this name, the button simply stays unbound and
      // clicking it does nothing.
      IActionSource actionSourceSave = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerSaveChangesAction");
      if (actionSourceSave != null)
        actionSourceSave.AddNewActionTargetBinding(btnSpeichern, "Click");

      IActionSource actionSourceClose = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerCloseAction");
      if (actionSourceClose != null)
        actionSourceClose.AddNewActionTargetBinding(btnAbbrechen, "Click");

      // Data source and ValueMember are set before SetDataBindings runs, so the bound Bereich.ID
      // can be matched to an item; without them the SelectedValue binding has nothing to match
      // against.
      if (Controller.BereichCollection != null)
      {
        cmbBereich.DataSource = Controller.BereichCollection;
        cmbBereich.DisplayMember = "NameDms";
        cmbBereich.ValueMember = "ID";
        cmbBereich.SearchColumnsOption = SearchColumnsOption.DisplayedColumns;
        cmbBereich.SetSearchColumns(new string[] { "NameDms" });
        this.GridPresentation.FormatGridCombo(cmbBereich);
      }

      if (Controller.Zugriffsliste != null)
      {
        cmbZugriffsliste.DataSource = Controller.Zugriffsliste;
      }

      // With no folder, nothing is bound, the designer title stays and RefreshSmartPartInfo is not
      // raised.
      if (Controller.Ordner != null)
      {
        bindingSourceOrdner.DataSource = Controller.Ordner;

        SetDataBindings();


        //BereichsComboBox Enablen/Disablen
        if (Controller.Ordner.Bereich != null)
        {
          // The area is only changeable for a new folder: Id -1 or a null Name keeps it enabled.
          // For example, Id 7 with Name "Rechnungen" locks it, and Id 7 with a null Name leaves it
          // open. If Bereich is null, the designer default (enabled) stays.
          if (Controller.Ordner.Bereich.Id == -1)
          {
            cmbBereich.Enabled = true;
          }
          else if (Controller.Ordner.Name == null)
          {
            cmbBereich.Enabled = true;
          }
          else
          {
            cmbBereich.Enabled = false;
          }
        }


        // Reads the text that the Name binding has just filled in, so this must come after
        // SetDataBindings.
        if (string.IsNullOrEmpty(txtOrdnerBez.Text))
        {
          windowSmartPartInfo.Title = "Ordner anlegen";
        }
        else
        {
          windowSmartPartInfo.Title = "Ordner bearbeiten";
        }
        // The title was changed on windowSmartPartInfo, and raising this event lets the host pick
        // up the new title.
        FireRefreshSmartPartInfo();

        //Fokus auf Textfeld setzen, Wenn Combo-Box selectiert ist
        if (cmbBereich.SelectedValue != null)
        {
          txtOrdnerBez.Select();
        }

      }
    }


    private void SetDataBindings()
    {
      // OnPropertyChanged writes every keystroke or selection back to the folder at once, not only
      // on validation.
      txtOrdnerId.DataBindings.Add(new Binding("Text", bindingSourceOrdner, "ID", true, DataSourceUpdateMode.OnPropertyChanged));
      txtOrdnerBez.DataBindings.Add(new Binding("Text", bindingSourceOrdner, "Name", true, DataSourceUpdateMode.OnPropertyChanged));
      // The dotted path binds to the ID of the folder's nested Bereich object, which matches the
      // combo's ValueMember "ID".
      cmbBereich.DataBindings.Add(new Binding("SelectedValue", bindingSourceOrdner, "Bereich.ID", true, DataSourceUpdateMode.OnPropertyChanged));
      // Binds the whole access list object instead of a key, since cmbZugriffsliste has no
      // ValueMember.
      cmbZugriffsliste.DataBindings.Add(new Binding("SelectedItem", bindingSourceOrdner, "Zugriffsliste", true, DataSourceUpdateMode.OnPropertyChanged));
    }

    #endregion

    #region Public Methods

    public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
    {
      // infoProvider holds only windowSmartPartInfo, which makes the view a modal fixed dialog
      // with OK as the accept button and Abbrechen as the cancel button.
      return infoProvider.GetSmartPartInfo(smartPartInfoType);
    }

    private void FireRefreshSmartPartInfo()
    {
      // Copying the handler first keeps an unsubscribe between the null check and the call from
      // causing a null call.
      EventHandler handler = RefreshSmartPartInfo;
      if (handler != null) handler(this, EventArgs.Empty);
    }

    public event EventHandler RefreshSmartPartInfo;

    #endregion

    #region Ereignisbehandlungsroutinen

    private void HelpButtonClick(object sender, EventArgs e)
    {
      // When the help manager or the link is missing, the click does nothing; the message is shown
      // only when the file itself is absent.
      if (File.Exists(Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm"))
      {
        IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();

        if (helpManager != null)
        {
          IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.AblagestrukturNewEditOrdnerView");
          if (helpLink != null)
          {
            HelpObjectInfo helpOI = new HelpObjectInfo(Controller.WorkItem);
            helpManager.HelpProvider.ExecuteHelpLink(helpOI, helpLink);
          }
        }
      }
      else
      {
        Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
      }
    }

    #endregion

    #region Designer

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDialog;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtOrdnerBez;
    private Torderel.Framework.Windows.Controls.ExtendedTextBox txtOrdnerId;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblZugriffsliste;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblOrdnerBez;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblOrdnerId;
    private System.Windows.Forms.Button btnSpeichern;
    private System.Windows.Forms.Button btnAbbrechen;
    private Torderel.Framework.Windows.Controls.ExtendedLabel lblBereichsBezDDMA;
    private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
    private System.Windows.Forms.BindingSource bindingSourceOrdner;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbBereich;
    private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbZugriffsliste;
    private Torderel.Framework.Windows.Controls.HelpButton helpButton;
    private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The layout is a 7×12 grid in which 10-pixel spacer rows and columns surround 23-pixel
    /// content rows 1, 3, 5, 7 and 9. The fixed columns total 300 pixels, so at a width of 400 the
    /// percent column gets 100, and a control spanning columns 3 to 5 is 100+10+80 = 190 pixels
    /// wide, which matches the 190-pixel sizes.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AblagestrukturNewEditOrdnerView));
      this.tableLayoutPanelDialog = new System.Windows.Forms.TableLayoutPanel();
      this.txtOrdnerBez = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.txtOrdnerId = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
      this.lblZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.lblOrdnerBez = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.lblOrdnerId = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.btnSpeichern = new System.Windows.Forms.Button();
      this.btnAbbrechen = new System.Windows.Forms.Button();
      this.lblBereichsBezDDMA = new Torderel.Framework.Windows.Controls.ExtendedLabel();
      this.cmbBereich = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
      this.cmbZugriffsliste = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
      this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
      this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
      this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
      this.bindingSourceOrdner = new System.Windows.Forms.BindingSource(this.components);
      this.tableLayoutPanelDialog.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceOrdner)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanelDialog
      // 
      this.tableLayoutPanelDialog.ColumnCount = 7;
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanelDialog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.Controls.Add(this.txtOrdnerBez, 3, 5);
      this.tableLayoutPanelDialog.Controls.Add(this.txtOrdnerId, 3, 3);
      this.tableLayoutPanelDialog.Controls.Add(this.lblZugriffsliste, 1, 7);
      this.tableLayoutPanelDialog.Controls.Add(this.lblOrdnerBez, 1, 5);
      this.tableLayoutPanelDialog.Controls.Add(this.lblOrdnerId, 1, 3);
      this.tableLayoutPanelDialog.Controls.Add(this.btnSpeichern, 3, 9);
      this.tableLayoutPanelDialog.Controls.Add(this.btnAbbrechen, 5, 9);
      this.tableLayoutPanelDialog.Controls.Add(this.lblBereichsBezDDMA, 1, 1);
      this.tableLayoutPanelDialog.Controls.Add(this.cmbBereich, 3, 1);
      this.tableLayoutPanelDialog.Controls.Add(this.cmbZugriffsliste, 3, 7);
      this.tableLayoutPanelDialog.Controls.Add(this.helpButton, 1, 9);
      this.tableLayoutPanelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelDialog.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelDialog.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanelDialog.Name = "tableLayoutPanelDialog";
      this.tableLayoutPanelDialog.RowCount = 12;
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDialog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelDialog.Size = new System.Drawing.Size(400, 177);
      this.tableLayoutPanelDialog.TabIndex = 2;
      // 
      // txtOrdnerBez
      // 
      this.txtOrdnerBez.BackColor = System.Drawing.Color.FromArgb(251, 250, 208);
      this.txtOrdnerBez.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.tableLayoutPanelDialog.SetColumnSpan(this.txtOrdnerBez, 3);
      this.txtOrdnerBez.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtOrdnerBez.Location = new System.Drawing.Point(200, 76);
      this.txtOrdnerBez.Margin = new System.Windows.Forms.Padding(0);
      this.txtOrdnerBez.MaxLength = 60;
      this.txtOrdnerBez.Name = "txtOrdnerBez";
      this.txtOrdnerBez.Size = new System.Drawing.Size(190, 22);
      this.txtOrdnerBez.TabIndex = 3;
      // 
      // txtOrdnerId
      // 
      this.txtOrdnerId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
      this.txtOrdnerId.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
      this.tableLayoutPanelDialog.SetColumnSpan(this.txtOrdnerId, 3);
      this.txtOrdnerId.Enabled = false;
      this.txtOrdnerId.Location = new System.Drawing.Point(200, 43);
      this.txtOrdnerId.Margin = new System.Windows.Forms.Padding(0);
      this.txtOrdnerId.Name = "txtOrdnerId";
      this.txtOrdnerId.Size = new System.Drawing.Size(190, 22);
      this.txtOrdnerId.TabIndex = 2;
      // 
      // lblZugriffsliste
      // 
      this.lblZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblZugriffsliste.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblZugriffsliste.Location = new System.Drawing.Point(10, 109);
      this.lblZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
      this.lblZugriffsliste.Name = "lblZugriffsliste";
      this.lblZugriffsliste.Size = new System.Drawing.Size(180, 23);
      this.lblZugriffsliste.TabIndex = 3;
      this.lblZugriffsliste.Text = "Zugriffsliste:";
      this.lblZugriffsliste.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // lblOrdnerBez
      // 
      this.lblOrdnerBez.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblOrdnerBez.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblOrdnerBez.Location = new System.Drawing.Point(10, 76);
      this.lblOrdnerBez.Margin = new System.Windows.Forms.Padding(0);
      this.lblOrdnerBez.Name = "lblOrdnerBez";
      this.lblOrdnerBez.Size = new System.Drawing.Size(180, 23);
      this.lblOrdnerBez.TabIndex = 1;
      this.lblOrdnerBez.Text = "Ordner-Bezeichnung:";
      this.lblOrdnerBez.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // lblOrdnerId
      // 
      this.lblOrdnerId.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblOrdnerId.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblOrdnerId.Location = new System.Drawing.Point(10, 43);
      this.lblOrdnerId.Margin = new System.Windows.Forms.Padding(0);
      this.lblOrdnerId.Name = "lblOrdnerId";
      this.lblOrdnerId.Size = new System.Drawing.Size(180, 23);
      this.lblOrdnerId.TabIndex = 0;
      this.lblOrdnerId.Text = "Ordner-ID:";
      this.lblOrdnerId.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // btnSpeichern
      // 
      this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSpeichern.Location = new System.Drawing.Point(220, 142);
      this.btnSpeichern.Margin = new System.Windows.Forms.Padding(0);
      this.btnSpeichern.Name = "btnSpeichern";
      this.btnSpeichern.Size = new System.Drawing.Size(80, 23);
      this.btnSpeichern.TabIndex = 5;
      this.btnSpeichern.Text = "OK";
      this.btnSpeichern.UseVisualStyleBackColor = true;
      // 
      // btnAbbrechen
      // 
      this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAbbrechen.Location = new System.Drawing.Point(310, 142);
      this.btnAbbrechen.Margin = new System.Windows.Forms.Padding(0);
      this.btnAbbrechen.Name = "btnAbbrechen";
      this.btnAbbrechen.Size = new System.Drawing.Size(80, 23);
      this.btnAbbrechen.TabIndex = 6;
      this.btnAbbrechen.Text = "Abbrechen";
      this.btnAbbrechen.UseVisualStyleBackColor = true;
      // 
      // lblBereichsBezDDMA
      // 
      this.lblBereichsBezDDMA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblBereichsBezDDMA.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
      this.lblBereichsBezDDMA.Location = new System.Drawing.Point(10, 10);
      this.lblBereichsBezDDMA.Margin = new System.Windows.Forms.Padding(0);
      this.lblBereichsBezDDMA.Name = "lblBereichsBezDDMA";
      this.lblBereichsBezDDMA.Size = new System.Drawing.Size(180, 23);
      this.lblBereichsBezDDMA.TabIndex = 2;
      this.lblBereichsBezDDMA.Text = "Übergeordneter Bereich:";
      this.lblBereichsBezDDMA.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
      // 
      // cmbBereich
      // 
      this.tableLayoutPanelDialog.SetColumnSpan(this.cmbBereich, 3);
      this.cmbBereich.DisplayMember = null;
      this.cmbBereich.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmbBereich.Location = new System.Drawing.Point(200, 10);
      this.cmbBereich.Margin = new System.Windows.Forms.Padding(0);
      this.cmbBereich.MinimumSize = new System.Drawing.Size(50, 21);
      this.cmbBereich.Name = "cmbBereich";
      this.cmbBereich.OwnerWorkItem = null;
      this.cmbBereich.SelectedItem = null;
      this.cmbBereich.SelectedRow = null;
      this.cmbBereich.SelectedValue = null;
      this.cmbBereich.Size = new System.Drawing.Size(190, 21);
      this.cmbBereich.TabIndex = 1;
      this.cmbBereich.ValueMember = null;
      // 
      // cmbZugriffsliste
      // 
      this.tableLayoutPanelDialog.SetColumnSpan(this.cmbZugriffsliste, 3);
      this.cmbZugriffsliste.DisplayMember = null;
      this.cmbZugriffsliste.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmbZugriffsliste.Location = new System.Drawing.Point(200, 109);
      this.cmbZugriffsliste.Margin = new System.Windows.Forms.Padding(0);
      this.cmbZugriffsliste.MinimumSize = new System.Drawing.Size(50, 21);
      this.cmbZugriffsliste.Name = "cmbZugriffsliste";
      this.cmbZugriffsliste.OwnerWorkItem = null;
      this.cmbZugriffsliste.SelectedItem = null;
      this.cmbZugriffsliste.SelectedRow = null;
      this.cmbZugriffsliste.SelectedValue = null;
      this.cmbZugriffsliste.Size = new System.Drawing.Size(190, 21);
      this.cmbZugriffsliste.TabIndex = 4;
      this.cmbZugriffsliste.ValueMember = null;
      // 
      // helpButton
      // 
      this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.helpButton.BackColor = System.Drawing.Color.Transparent;
      this.helpButton.HelpManager = null;
      this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
      this.helpButton.Location = new System.Drawing.Point(10, 142);
      this.helpButton.Margin = new System.Windows.Forms.Padding(0);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new System.Drawing.Size(24, 23);
      this.helpButton.TabIndex = 7;
      this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.helpButton.UseVisualStyleBackColor = false;
      this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
      // 
      // windowSmartPartInfo
      // 
      this.windowSmartPartInfo.AcceptButton = this.btnSpeichern;
      this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.windowSmartPartInfo.CancelButton = this.btnAbbrechen;
      this.windowSmartPartInfo.Description = "";
      this.windowSmartPartInfo.MaximizeBox = false;
      this.windowSmartPartInfo.MinimizeBox = false;
      this.windowSmartPartInfo.Modal = true;
      this.windowSmartPartInfo.ShowIcon = false;
      this.windowSmartPartInfo.ShowInTaskbar = false;
      this.windowSmartPartInfo.Size = new System.Drawing.Size(400, 177);
      this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.windowSmartPartInfo.Title = "Erfassen/Bearbeiten - Ordner";
      // 
      // infoProvider
      // 
      this.infoProvider.Items.Add(this.windowSmartPartInfo);
      // 
      // AblagestrukturNewEditOrdnerView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
      this.Controls.Add(this.tableLayoutPanelDialog);
      this.Name = "AblagestrukturNewEditOrdnerView";
      this.Size = new System.Drawing.Size(400, 177);
      this.tableLayoutPanelDialog.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceOrdner)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
