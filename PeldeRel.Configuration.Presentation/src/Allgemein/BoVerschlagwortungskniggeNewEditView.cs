/*
 * Edits one description record: lists supplied by the controller fill the combo boxes, and the
 * controller's BeschreibungNewEditData is bound to the controls through a single BindingSource.
 * The Controller setter must run before OnLoad, because OnLoad, GridPresentation and every handler
 * read the controller. OnLoad wires the save and close actions, fills the combos, binds the data,
 * picks the window title and raises RefreshSmartPartInfo. After that, the area and folder change
 * handlers keep the area → folder → register chain in step by swapping the dependent combo's list
 * and writing names and IDs back into the data object. The format rule can be typed, dropped in,
 * built from the field list window or copied from an existing rule.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    using PeldeRel.Configuration.Interface;
    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Business.ARP;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.Messages;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel.Help;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows.Controls;
    using Torderel.Framework.Windows.Forms;

    /// <summary>
    /// View für das Anlegen/Bearbeiten von BO-Beschreibungen
    /// </summary>
    [SmartPartAttribute("PeldeRel.Configuration.Presentation.BOVerschlagwortungskniggeNewEditView")]
    public class BoVerschlagwortungskniggeNewEditView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Die GridPresentation
        /// </summary>
        private IGridPresentation gridPresentation;

        /// <summary>
        /// Der BoVerschlagwortungskniggeNewEditController
        /// </summary>
        private BoVerschlagwortungskniggeNewEditController controller;

        /// <summary>
        /// Der VerschlagwortungskniggerFelderliste
        /// </summary>
        private VerschlagwortungskniggerFelderliste verschlagwortungskniggerFelderliste;

        private System.ComponentModel.IContainer components;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContent;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtErgaenzung;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtBeschreibung;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbBereich;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbOrdner;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbRegister;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbMandant;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbPrioritaet;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbDokumentenstatus;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbErlediger;
        private Torderel.Framework.Windows.Controls.ExtendedGridComboBox cmbFormatregel;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel10;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel9;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel8;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel7;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel6;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel5;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// This is the single binding source for all field bindings; OnLoad sets its DataSource to
        /// the controller's data object before any binding is added, so the bound property names
        /// resolve against that object.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceBeschreibung;
        private System.Windows.Forms.Button btnShowFelder;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddFormatregel;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtFormatregel;
        private Torderel.Framework.Windows.Controls.HelpButton helpButton;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceUsers;
        /// <summary>
        /// Holds windowSmartPartInfo, and GetSmartPartInfo delegates to it, so title changes made
        /// on windowSmartPartInfo reach the host through this provider.
        /// </summary>
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoVerschlagwortungskniggeNewEditView"/> class.
        /// </summary>
        public BoVerschlagwortungskniggeNewEditView()
        {
            // Only creates controls and wires event handlers; nothing here reads the controller,
            // which is assigned after construction.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the GridPresentation.
        /// </summary>
        public IGridPresentation GridPresentation
        {
            get
            {
                // Looked up once and cached; the first access needs Controller and its WorkItem to
                // be set, which is why it is only used from OnLoad and the selection handlers.
                if (this.gridPresentation == null)
                {
                    this.gridPresentation = this.Controller.WorkItem.Services.Get<IGridPresentation>();
                }

                return this.gridPresentation;
            }
        }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [CreateNew]
        public BoVerschlagwortungskniggeNewEditController Controller
        {
            get
            {
                return this.controller;
            }

            set
            {
                this.controller = value;
                // Subscribing here makes ControllerPropertyChanged run on every controller
                // property change; assigning null throws at this line.
                this.controller.PropertyChanged += this.ControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Die ControllerPropertyChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs for any property name, not just Formatregel; the copy into the text box keeps
            // the editor in step when the controller replaces the rule, and the text box's own
            // binding writes the same value back.
            if (this.Controller.BeschreibungNewEditData != null)
            {
                this.txtFormatregel.Text = this.Controller.BeschreibungNewEditData.Formatregel;
            }
        }

        /// <summary>
        /// Bei Laden des Formulars
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base call raises the Load event before the actions, lists and bindings below are
            // set up.
            base.OnLoad(e);

            /*
             * Action registrieren
             */
            IActionSource saveAction = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction");
            // The action sources are looked up by name; if one is missing, its button gets no
            // click behaviour, because the view wires no click handler of its own to Save or
            // Cancel.
            if (saveAction != null)
            {
                saveAction.AddNewActionTargetBinding(this.btnSave, "Click");
            }

            IActionSource closeAction = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditCloseAction");
            if (closeAction != null)
            {
                closeAction.AddNewActionTargetBinding(this.btnCancel, "Click");
            }

            /*
             * Comboboxen mit Daten füllen
             */
            // Bereiche
            if (this.Controller.BereichCollection != null)
            {
                this.cmbBereich.DisplayMember = "NameDms";
                this.cmbBereich.ValueMember = "ID";
                // Adds a null at index 0 of the controller's own list, not of a copy, so the area
                // combo offers an empty first choice; the area change handler treats empty text as
                // clearing the whole chain.
                this.Controller.BereichCollection.Insert(0, null);
                // DataSource is assigned after DisplayMember and ValueMember; if this raises
                // SelectedValueChanged, the area handler can already run here, which is why that
                // handler checks for missing data first.
                this.cmbBereich.DataSource = this.Controller.BereichCollection;
                this.cmbBereich.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbBereich.SetSearchColumns(new[] { "NameDms" });
                this.GridPresentation.FormatGridCombo(this.cmbBereich);
            }

            // DMS-Benutzer
            if (this.Controller.DmsUsers != null)
            {
                this.cmbErlediger.DisplayMember = "Langname";
                // ValueMember and DisplayMember are both Langname, so the bound ErledigungBez
                // receives the long name string, not an ID; priority, client and status below
                // follow the same pattern with their own text columns.
                this.cmbErlediger.ValueMember = "Langname";
                this.cmbErlediger.DataSource = this.Controller.DmsUsers;
                this.cmbErlediger.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbErlediger.SetSearchColumns(new string[] { "Langname" });
                this.GridPresentation.FormatGridCombo(this.cmbErlediger);
            }

            // Prioritäten
            if (this.Controller.BoPrioritaetData != null)
            {
                this.cmbPrioritaet.DisplayMember = "PrioBez";
                this.cmbPrioritaet.ValueMember = "PrioBez";
                this.cmbPrioritaet.DataSource = this.Controller.BoPrioritaetData;
                this.cmbPrioritaet.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbPrioritaet.SetSearchColumns(new string[] { "PrioBez" });
                this.GridPresentation.FormatGridCombo(this.cmbPrioritaet);
            }

            // Mandanten
            if (this.Controller.BoBeschreibungMandantData != null)
            {
                this.cmbMandant.DisplayMember = "MandantBez";
                this.cmbMandant.ValueMember = "MandantBez";
                this.cmbMandant.DataSource = this.Controller.BoBeschreibungMandantData;
                this.cmbMandant.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbMandant.SetSearchColumns(new string[] { "MandantBez" });
                this.GridPresentation.FormatGridCombo(this.cmbMandant);
            }

            // Dokumentenstatus
            if (this.Controller.BoBeschreibungDokuStatusData != null)
            {
                this.cmbDokumentenstatus.DisplayMember = "DokuStatusBez";
                this.cmbDokumentenstatus.ValueMember = "DokuStatusBez";
                this.cmbDokumentenstatus.DataSource = this.Controller.BoBeschreibungDokuStatusData;
                this.cmbDokumentenstatus.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbDokumentenstatus.SetSearchColumns(new string[] { "DokuStatusBez" });
                this.GridPresentation.FormatGridCombo(this.cmbDokumentenstatus);
            }

            // Formatregeln
            if (this.Controller.Formatregeln != null)
            {
                // No DisplayMember or ValueMember is set; CmbFormatregelSelectedValueChanged only
                // accepts items that are strings, and searching uses the "Value" column.
                this.cmbFormatregel.DataSource = this.Controller.Formatregeln;
                this.cmbFormatregel.SearchColumnsOption = SearchColumnsOption.SearchAll;
                this.cmbFormatregel.SetSearchColumns(new string[] { "Value" });
            }

            /*
             * Daten an das Formular binden
             */
            if (this.Controller.BeschreibungNewEditData != null)
            {
                // The data source must be set before SetDataBindings, because each binding is
                // resolved against this object when it is added.
                this.bindingSourceBeschreibung.DataSource = this.Controller.BeschreibungNewEditData;
                // An empty rule puts the link in "create" mode with the editor and field button
                // disabled; otherwise it offers "delete". LnkAddFormatregelLinkClicked switches on
                // these exact link texts, so both places must use the same strings.
                if (string.IsNullOrEmpty(this.Controller.BeschreibungNewEditData.Formatregel))
                {
                    this.lnkAddFormatregel.Text = "Formatregel anlegen";
                    this.lnkAddFormatregel.DefaultImageType = DefaultImageType.CrossOver;
                    this.lnkAddFormatregel.UseDefaultImageContent = true;
                    this.txtFormatregel.Enabled = false;
                    this.btnShowFelder.Enabled = false;
                }
                else
                {
                    this.lnkAddFormatregel.Text = "Formatregel löschen";
                    this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Cancel;
                    this.lnkAddFormatregel.UseDefaultImageContent = true;
                    this.txtFormatregel.Enabled = true;
                    this.btnShowFelder.Enabled = true;
                }

                // Runs once per load; adding a second binding for the same control property
                // throws, so calling it again would need the existing bindings cleared first.
                this.SetDataBindings();

                // Checked after binding so the text box already shows BetreffExt; an existing
                // record with an empty subject therefore gets the "create" title too.
                if (string.IsNullOrEmpty(this.txtBeschreibung.Text))
                {
                    this.windowSmartPartInfo.Title = "Beschreibung anlegen";
                }
                else
                {
                    this.windowSmartPartInfo.Title = "Beschreibung bearbeiten";
                }

                // Makes the host re-read the smart part info so the title set above is shown.
                this.FireRefreshSmartPartInfo();
            }
        }

        /// <summary>
        /// Liefert die SmartPartInfo zu den Abhängigkeiten
        /// </summary>
        /// <param name="smartPartInfoType">smartPartInfoType</param>
        /// <returns>Gibt das ISmartPartInfo zurück</returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// RefreshSmartPartInfo-Event
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        /// <summary>
        /// Setzt die Binding Information
        /// </summary>
        private void SetDataBindings()
        {
            // ComboBox
            this.cmbBereich.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "ArpBereichId", true, DataSourceUpdateMode.OnPropertyChanged);
            // Each combo binding has formatting enabled and updates OnPropertyChanged, so a new
            // selection is written into the data object at once, not on validation. Bindings for
            // folder and register are not added here; the cascade handlers add them once those
            // combos have lists.
            this.cmbMandant.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "MandantBez", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbPrioritaet.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "PrioBez", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbErlediger.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "ErledigungBez", true, DataSourceUpdateMode.OnPropertyChanged);

            // TextBox
            this.txtErgaenzung.DataBindings.Add("Text", bindingSourceBeschreibung, "WiBez", true, DataSourceUpdateMode.OnPropertyChanged);
            this.txtFormatregel.DataBindings.Add("Text", bindingSourceBeschreibung, "Formatregel", true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbDokumentenstatus.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "DokuStatusBez", true, DataSourceUpdateMode.OnPropertyChanged);
            // Uses the default update mode, so BetreffExt is only updated when the text box
            // validates, unlike the other bindings here.
            this.txtBeschreibung.DataBindings.Add("Text", bindingSourceBeschreibung, "BetreffExt", true);

            // Repeats the search setup OnLoad already applied to the priority and assignee combos.
            this.cmbPrioritaet.SearchColumnsOption = SearchColumnsOption.SearchAll;
            this.cmbPrioritaet.SetSearchColumns(new[] { "PrioBez" });
            this.cmbErlediger.SearchColumnsOption = SearchColumnsOption.SearchAll;
            this.cmbErlediger.SetSearchColumns(new[] { "Langname" });

            // Benutzerdefinierter Betreff ist dann bearbeitbar, wenn es ein neuer ist, ODER wenn bereits einer am BO-Objekt vorhanden ist
            if (this.Controller.BeschreibungNewEditData.IsNew || this.Controller.BeschreibungNewEditData.BetreffExt != null)
            {
                // A new record, or one whose BetreffExt is non-null (an empty string counts), gets
                // an editable subject marked by a background colour; any other record has the box
                // disabled.
                this.txtBeschreibung.SetProperty("BackColor", Color.FromArgb(251, 250, 208));
            }
            else
            {
                this.txtBeschreibung.Enabled = false;
            }
        }

        /// <summary>
        /// Füllung der Combobox "Register" abhängig von der Auswahl der Combobox "Ordner".
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CmbOrdnerSelectedValueChanged(object sender, EventArgs e)
        {
            // DataSource holen
            var ordnerCollection = this.cmbOrdner.DataSource as IList<IArpOrdner>;

            // The folder's display text is copied into the data before any check, so an emptied
            // combo stores an empty name.
            this.Controller.BeschreibungNewEditData.ArpOrdnerBez = this.cmbOrdner.Text;

            // Empty folder text empties and disables the register combo, but leaves ArpRegisterId,
            // ArpRegisterBez and the register binding as they are; the code below then finds no
            // match.
            if (string.IsNullOrEmpty(this.cmbOrdner.Text))
            {
                // Register entleeren
                this.cmbRegister.DataSource = null;

                // Register inaktiv setzen
                this.cmbRegister.Enabled = false;
            }

            // The cast yields null when the folder combo has no list (for example after the area
            // was cleared), and nothing further happens then.
            if (ordnerCollection != null)
            {
                if (this.cmbOrdner.SelectedValue != null)
                {
                    // Compares as strings. When the selection equals the ArpOrdnerId already
                    // stored, as during the initial binding (stored 12, selected 12 → "12" ==
                    // "12"), the register list is shown and the stored register is kept. Any other
                    // selection is a user change, and the branch below resets the register.
                    if (this.Controller.BeschreibungNewEditData.ArpOrdnerId.ToString() == this.cmbOrdner.SelectedValue.ToString())
                    {
                        // vorhandene Ordner durchsuchen
                        foreach (var ord in ordnerCollection)
                        {
                            // Null entries, such as the empty first entry, are skipped.
                            if (this.cmbOrdner.SelectedValue != null && ord != null)
                            {
                                // Gefundener Ordner
                                if (ord.Id.ToString(CultureInfo.InvariantCulture) == this.cmbOrdner.SelectedValue.ToString() && ord.Register != null)
                                {
                                    // Falls ein leerer part vorhanden ist ebenfalls in die New-Collection übernehmen. ComboBox muss auch mit einem leeren Eintrag starten
                                    if (ord.Register.Count > 0 && ord.Register[0] != null)
                                    {
                                        // The blank is only prepended when the first item is not
                                        // already null, so selecting the same folder again does
                                        // not stack blanks; an empty register list gets no blank.
                                        // The folder's own list is changed in place.
                                        ord.Register.Insert(0, null);
                                    }

                                    // Register aktiv setzen
                                    this.cmbRegister.Enabled = true;

                                    // Register in der Regquery mit den vorhandenen Registern füllen
                                    this.cmbRegister.DataSource = ord.Register;
                                    this.cmbRegister.DisplayMember = "Name";
                                    this.cmbRegister.ValueMember = "ID";
                                    this.cmbRegister.SearchColumnsOption = SearchColumnsOption.SearchAll;
                                    this.cmbRegister.SetSearchColumns(new[] { "Name" });
                                    this.GridPresentation.FormatGridCombo(this.cmbRegister);

                                    // A binding is added only when none exists; a second binding
                                    // on SelectedValue would throw, and the existing one already
                                    // points at ArpRegisterId.
                                    if (this.cmbRegister.DataBindings.Count == 0)
                                    {
                                        this.cmbRegister.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "ArpRegisterId", true, DataSourceUpdateMode.OnPropertyChanged);
                                    }

                                    // Die zugehörige ErID ins Objekt übernehmen (in den Daten wird sie als Nullable[int] geführt)
                                    this.Controller.BeschreibungNewEditData.ArpOrdnerId = int.Parse(this.cmbOrdner.SelectedValue.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // vorhandene Ordner durchsuchen
                        foreach (var ord in ordnerCollection)
                        {
                            if (this.cmbOrdner.SelectedValue != null && ord != null)
                            {
                                // Gefundener Ordner
                                if (ord.Id.ToString(CultureInfo.InvariantCulture) == this.cmbOrdner.SelectedValue.ToString() && ord.Register != null)
                                {
                                    // Falls ein leerer part vorhanden ist ebenfalls in die New-Collection übernehmen. ComboBox muss auch mit einem leeren Eintrag starten
                                    if (ord.Register.Count > 0 && ord.Register[0] != null)
                                    {
                                        ord.Register.Insert(0, null);
                                    }

                                    // A different folder invalidates the old register, so its name
                                    // and ID are reset before the new list is shown.
                                    this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
                                    this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;

                                    // Register aktiv setzen
                                    this.cmbRegister.Enabled = true;

                                    // binding löschen
                                    this.cmbRegister.DataBindings.Clear();

                                    // Register in der Regquery mit den vorhandenen Registern füllen
                                    this.cmbRegister.DataSource = ord.Register;
                                    this.cmbRegister.DisplayMember = "Name";
                                    this.cmbRegister.ValueMember = "ID";
                                    this.cmbRegister.SearchColumnsOption = SearchColumnsOption.SearchAll;
                                    this.cmbRegister.SetSearchColumns(new[] { "Name" });
                                    this.GridPresentation.FormatGridCombo(this.cmbRegister);

                                    // binding erneuern, wenn Daten vorhanden
                                    if (this.cmbRegister.DataBindings.Count == 0)
                                    {
                                        // The clear just before this means the count is always
                                        // zero here, so the binding is rebuilt against the new
                                        // list and the ArpRegisterId of 0 set above.
                                        this.cmbRegister.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "ArpRegisterId", true, DataSourceUpdateMode.OnPropertyChanged);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Füllung der Combobox "Ordner" abhängig von der Auswahl der Combobox "Bereich"
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CmbBereichSelectedValueChanged(object sender, EventArgs e)
        {
            // The handler can run while no controller or data object is available yet, such as
            // when the area list is first assigned in OnLoad; it then changes nothing.
            if (this.Controller?.BeschreibungNewEditData == null || this.cmbBereich == null
                || this.cmbOrdner == null || this.cmbRegister == null)
            {
                return;
            }

            // DataSource holen
            var bereichCollection = this.cmbBereich.DataSource as IList<IArpBereich>;

            // The text is copied first; the reset below then overwrites it with null when nothing
            // real is chosen.
            this.Controller.BeschreibungNewEditData.ArpBereichBez = this.cmbBereich.Text;

            // Empty text or the "<Keine Angabe>" entry resets the whole chain: area, folder and
            // register are cleared in the data (names null, IDs 0), and both dependent combos are
            // emptied and disabled. Each combo's bindings are cleared before its DataSource is set
            // to null, so emptying the list cannot push a value through the old binding.
            if (string.IsNullOrEmpty(this.cmbBereich.Text) || this.cmbBereich.Text == "<Keine Angabe>")
            {
                this.Controller.BeschreibungNewEditData.ArpBereichBez = null;
                this.Controller.BeschreibungNewEditData.ArpBereichId = 0;

                // Ordner entleeren
                this.cmbOrdner.DataBindings.Clear();
                this.cmbOrdner.DataSource = null;

                // Ordner inaktiv setzen
                this.cmbOrdner.Enabled = false;

                // Ordner im Controller deaktivieren
                this.Controller.BeschreibungNewEditData.ArpOrdnerBez = null;
                this.Controller.BeschreibungNewEditData.ArpOrdnerId = 0;

                // Register entleeren
                this.cmbRegister.DataBindings.Clear();
                this.cmbRegister.DataSource = null;

                // Register inaktiv setzen
                this.cmbRegister.Enabled = false;

                // Register im Controller deaktivieren
                this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
                this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;
            }

            // The search still runs after a reset, but with no matching selection it fills
            // nothing.
            if (bereichCollection != null)
            {
                // vorhandene Bereiche durchsuchen
                foreach (var ber in bereichCollection)
                {
                    if (this.cmbBereich.SelectedValue != null && ber != null)
                    {
                        // Gefundene Bereich
                        if (ber.Id.ToString(CultureInfo.InvariantCulture) == this.cmbBereich.SelectedValue.ToString() && ber.Ordner != null)
                        {
                            // Falls ein leerer part vorhanden ist ebenfalls in die New-Collection übernehmen. ComboBox muss auch mit einem leeren Eintrag starten
                            if (ber.Ordner.Count > 0 && ber.Ordner[0] != null)
                            {
                                // Prepends one blank to the area's folder list in place, unless it
                                // already starts with null, so the folder combo starts with an
                                // empty entry.
                                ber.Ordner.Insert(0, null);
                            }

                            // Ordner aktiv setzen
                            this.cmbOrdner.Enabled = true;

                            // Bestehende Ordner in der Combobox mit den Daten füllen
                            this.cmbOrdner.DataSource = ber.Ordner;
                            this.cmbOrdner.DisplayMember = "Name";
                            this.cmbOrdner.ValueMember = "ID";
                            this.cmbOrdner.SearchColumnsOption = SearchColumnsOption.SearchAll;
                            this.cmbOrdner.SetSearchColumns(new[] { "Name" });
                            // The null-conditional has no effect here: the GridPresentation getter
                            // reads Controller itself and throws if Controller is null.
                            this.GridPresentation?.FormatGridCombo(this.cmbOrdner);

                            // binding setzen, wenn noch keines vorhanden
                            if (this.cmbOrdner.DataBindings.Count == 0)
                            {
                                this.cmbOrdner.DataBindings.Add("SelectedValue", bindingSourceBeschreibung, "ArpOrdnerId", true, DataSourceUpdateMode.OnPropertyChanged);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cmbs the register selected value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void CmbRegisterSelectedValueChanged(object sender, EventArgs e)
        {
            // Only the register's display name is stored here; its ID reaches the data through the
            // ArpRegisterId binding. Unlike the area handler, there is no null check on the
            // controller or its data.
            this.Controller.BeschreibungNewEditData.ArpRegisterBez = this.cmbRegister.Text;
        }

        /// <summary>
        /// Die CmbFormatregelSelectedValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CmbFormatregelSelectedValueChanged(object sender, EventArgs e)
        {
            // Die in der ComboBox markierte Formatregel in das Textfeld für neue Formatregeln übernehmen
            if (this.cmbFormatregel.SelectedItem is string formatregel)
            {
                // Only string items are copied; null or non-string selections leave the editor
                // unchanged. The text box binding then writes the copied rule into Formatregel.
                this.txtFormatregel.Text = formatregel;
            }
        }

        /// <summary>
        /// Die TxtFormatregelDragEnter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TxtFormatregelDragEnter(object sender, DragEventArgs e)
        {
            // Every drag over the rule editor is offered as a copy, whatever its data format; the
            // drop handler reads text only.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Die TxtFormatregelDragDrop
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TxtFormatregelDragDrop(object sender, DragEventArgs e)
        {
            // The dropped text is appended at the end, not at the caret, followed by a "+"
            // separator: "Kunde+" plus a drop of "Datum" gives "Kunde+Datum+". With no text data,
            // only "+" is added.
            this.txtFormatregel.Text = this.txtFormatregel.Text.Insert(this.txtFormatregel.Text.Length, e.Data.GetData(DataFormats.Text) + "+");
        }

        /// <summary>
        /// Die BtnShowFelderClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BtnShowFelderClick(object sender, EventArgs e)
        {
            IList<Field> fields = this.Controller.Fields;

            // Disabled while the field list window is open so only one exists; the Closing handler
            // enables the button again.
            this.btnShowFelder.Enabled = false;

            // The window receives the rule text box itself, so it can work on the editor directly.
            this.verschlagwortungskniggerFelderliste = new VerschlagwortungskniggerFelderliste(fields, this.Controller.WorkItem, this.txtFormatregel);
            this.verschlagwortungskniggerFelderliste.Closing += this.VerschlagwortungskniggerFelderlisteClosing;

            // Shown non-modally and owned by this view, so the dialog stays usable while the list
            // is open.
            this.verschlagwortungskniggerFelderliste.Show(this);
        }

        /// <summary>
        /// Die VerschlagwortungskniggerFelderlisteClosing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void VerschlagwortungskniggerFelderlisteClosing(object sender, CancelEventArgs e)
        {
            this.btnShowFelder.Enabled = true;
        }

        /// <summary>
        /// Formatregel anlegen bzw. löschen
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void LnkAddFormatregelLinkClicked(object sender, EventArgs e)
        {
            // The create/delete state is held only in the link's text and is told apart by
            // comparing this exact string.
            if (this.lnkAddFormatregel.Text == "Formatregel anlegen")
            {
                this.lnkAddFormatregel.Text = "Formatregel löschen";
                this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Cancel;
                this.lnkAddFormatregel.UseDefaultImageContent = true;

                this.txtFormatregel.Enabled = true;
                this.btnShowFelder.Enabled = true;
            }
            else
            {
                this.lnkAddFormatregel.Text = "Formatregel anlegen";
                this.lnkAddFormatregel.DefaultImageType = DefaultImageType.CrossOver;
                this.lnkAddFormatregel.UseDefaultImageContent = true;

                this.txtFormatregel.Enabled = false;
                this.btnShowFelder.Enabled = false;
                // Clearing the text also empties Formatregel through the binding, which is how a
                // rule is removed from the record.
                this.txtFormatregel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Fires the RefreshSmartPartInfo event.
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            // Copied to a local first, so a handler removed between the check and the call does
            // not cause a null call.
            EventHandler handler = this.RefreshSmartPartInfo;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Die HelpButtonClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void HelpButtonClick(object sender, EventArgs e)
        {
            // Prüfen, ob die Hilfedatei vorhanden ist
            if (File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\KonfigTool\\DMSKONFIG.chm"))
            {
                // This branch runs only when the help file exists under the program folder's
                // KonfigTool directory; a missing help manager or help link then does nothing.
                var helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
                if (helpManager != null)
                {
                    var helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.VerschlagwortungskniggeNewEditView");

                    if (helpLink != null)
                    {
                        var helpInfo = new HelpObjectInfo(this.Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(helpInfo, helpLink);
                    }
                }
            }
            else
            {
                // When the help file is missing, the message manager shows message DMS90030
                // instead.
                var messageManager = this.Controller.WorkItem.Services.Get<IMessageManager>();
                messageManager.Show("DMS90030");
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the binding source created in InitializeComponent, so disposing it
            // also releases that.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialisiert die Komponenten und setzt die nötigen Einstellungen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoVerschlagwortungskniggeNewEditView));
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.tableLayoutPanelContent = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel9 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel8 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel7 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel6 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel5 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtBeschreibung = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.cmbBereich = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbOrdner = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbRegister = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbMandant = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbPrioritaet = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbDokumentenstatus = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.cmbErlediger = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.extendedLabel10 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtErgaenzung = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lnkAddFormatregel = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.btnShowFelder = new System.Windows.Forms.Button();
            this.txtFormatregel = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.helpButton = new Torderel.Framework.Windows.Controls.HelpButton();
            this.deckWorkspaceUsers = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.cmbFormatregel = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
            this.bindingSourceBeschreibung = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).BeginInit();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.windowSmartPartInfo.CancelButton = this.btnCancel;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MaximizeBox = false;
            this.windowSmartPartInfo.MinimizeBox = false;
            this.windowSmartPartInfo.Modal = true;
            this.windowSmartPartInfo.ShowIcon = false;
            this.windowSmartPartInfo.Size = new System.Drawing.Size(421, 697);
            this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.windowSmartPartInfo.Title = "Beschreibung anlegen/bearbeiten";
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(322, 655);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(225, 655);
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "OK";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelContent
            // 
            this.tableLayoutPanelContent.ColumnCount = 7;
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel9, 1, 13);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel8, 1, 11);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel7, 1, 15);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel6, 1, 17);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel5, 1, 9);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel4, 1, 7);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel3, 1, 5);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel2, 1, 1);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel1, 1, 21);
            this.tableLayoutPanelContent.Controls.Add(this.txtBeschreibung, 3, 1);
            this.tableLayoutPanelContent.Controls.Add(this.cmbBereich, 3, 5);
            this.tableLayoutPanelContent.Controls.Add(this.cmbOrdner, 3, 7);
            this.tableLayoutPanelContent.Controls.Add(this.cmbRegister, 3, 9);
            this.tableLayoutPanelContent.Controls.Add(this.cmbMandant, 3, 17);
            this.tableLayoutPanelContent.Controls.Add(this.cmbPrioritaet, 3, 15);
            this.tableLayoutPanelContent.Controls.Add(this.cmbDokumentenstatus, 3, 11);
            this.tableLayoutPanelContent.Controls.Add(this.cmbErlediger, 3, 13);
            this.tableLayoutPanelContent.Controls.Add(this.extendedLabel10, 1, 3);
            this.tableLayoutPanelContent.Controls.Add(this.txtErgaenzung, 3, 3);
            this.tableLayoutPanelContent.Controls.Add(this.lnkAddFormatregel, 3, 21);
            this.tableLayoutPanelContent.Controls.Add(this.btnSave, 3, 29);
            this.tableLayoutPanelContent.Controls.Add(this.btnCancel, 5, 29);
            this.tableLayoutPanelContent.Controls.Add(this.btnShowFelder, 3, 25);
            this.tableLayoutPanelContent.Controls.Add(this.txtFormatregel, 3, 23);
            this.tableLayoutPanelContent.Controls.Add(this.helpButton, 1, 29);
            this.tableLayoutPanelContent.Controls.Add(this.deckWorkspaceUsers, 1, 19);
            this.tableLayoutPanelContent.Controls.Add(this.cmbFormatregel, 3, 27);
            this.tableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
            this.tableLayoutPanelContent.RowCount = 31;
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelContent.Size = new System.Drawing.Size(421, 697);
            this.tableLayoutPanelContent.TabIndex = 0;
            // 
            // extendedLabel9
            // 
            this.extendedLabel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel9.Location = new System.Drawing.Point(13, 209);
            this.extendedLabel9.Name = "extendedLabel9";
            this.extendedLabel9.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel9.TabIndex = 25;
            this.extendedLabel9.Text = "Erlediger:";
            this.extendedLabel9.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel8
            // 
            this.extendedLabel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel8.Location = new System.Drawing.Point(13, 174);
            this.extendedLabel8.Name = "extendedLabel8";
            this.extendedLabel8.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel8.TabIndex = 24;
            this.extendedLabel8.Text = "Dokumentenstatus:";
            this.extendedLabel8.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel7
            // 
            this.extendedLabel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel7.Location = new System.Drawing.Point(13, 244);
            this.extendedLabel7.Name = "extendedLabel7";
            this.extendedLabel7.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel7.TabIndex = 23;
            this.extendedLabel7.Text = "Priorität:";
            this.extendedLabel7.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel6
            // 
            this.extendedLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel6.Location = new System.Drawing.Point(13, 279);
            this.extendedLabel6.Name = "extendedLabel6";
            this.extendedLabel6.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel6.TabIndex = 22;
            this.extendedLabel6.Text = "Mandant:";
            this.extendedLabel6.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel5
            // 
            this.extendedLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel5.Location = new System.Drawing.Point(13, 139);
            this.extendedLabel5.Name = "extendedLabel5";
            this.extendedLabel5.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel5.TabIndex = 21;
            this.extendedLabel5.Text = "Register:";
            this.extendedLabel5.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel4
            // 
            this.extendedLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel4.Location = new System.Drawing.Point(13, 109);
            this.extendedLabel4.Name = "extendedLabel4";
            this.extendedLabel4.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel4.TabIndex = 20;
            this.extendedLabel4.Text = "Ordner:";
            this.extendedLabel4.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new System.Drawing.Point(13, 79);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel3.TabIndex = 19;
            this.extendedLabel3.Text = "Bereich:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new System.Drawing.Point(13, 13);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel2.TabIndex = 18;
            this.extendedLabel2.Text = "Beschreibung:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(13, 534);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel1.TabIndex = 13;
            this.extendedLabel1.Text = "Formatregel:";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtBeschreibung
            // 
            this.txtBeschreibung.BackColor = System.Drawing.SystemColors.Control;
            this.txtBeschreibung.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelContent.SetColumnSpan(this.txtBeschreibung, 3);
            this.txtBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBeschreibung.Location = new System.Drawing.Point(130, 10);
            this.txtBeschreibung.Margin = new System.Windows.Forms.Padding(0);
            this.txtBeschreibung.MaxLength = 150;
            this.txtBeschreibung.MaxYear = 0;
            this.txtBeschreibung.Name = "txtBeschreibung";
            this.txtBeschreibung.Size = new System.Drawing.Size(277, 22);
            this.txtBeschreibung.TabIndex = 0;
            // 
            // cmbBereich
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbBereich, 3);
            this.cmbBereich.DisplayMember = null;
            this.cmbBereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbBereich.Location = new System.Drawing.Point(133, 79);
            this.cmbBereich.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbBereich.Name = "cmbBereich";
            this.cmbBereich.OwnerWorkItem = null;
            this.cmbBereich.SelectedItem = null;
            this.cmbBereich.SelectedRow = null;
            this.cmbBereich.SelectedValue = null;
            this.cmbBereich.Size = new System.Drawing.Size(271, 21);
            this.cmbBereich.TabIndex = 2;
            this.cmbBereich.ValueMember = null;
            this.cmbBereich.SelectedValueChanged += new System.EventHandler(this.CmbBereichSelectedValueChanged);
            // 
            // cmbOrdner
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbOrdner, 3);
            this.cmbOrdner.DisplayMember = null;
            this.cmbOrdner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbOrdner.Enabled = false;
            this.cmbOrdner.Location = new System.Drawing.Point(133, 109);
            this.cmbOrdner.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbOrdner.Name = "cmbOrdner";
            this.cmbOrdner.OwnerWorkItem = null;
            this.cmbOrdner.SelectedItem = null;
            this.cmbOrdner.SelectedRow = null;
            this.cmbOrdner.SelectedValue = null;
            this.cmbOrdner.Size = new System.Drawing.Size(271, 21);
            this.cmbOrdner.TabIndex = 3;
            this.cmbOrdner.ValueMember = null;
            this.cmbOrdner.SelectedValueChanged += new System.EventHandler(this.CmbOrdnerSelectedValueChanged);
            // 
            // cmbRegister
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbRegister, 3);
            this.cmbRegister.DisplayMember = null;
            this.cmbRegister.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbRegister.Enabled = false;
            this.cmbRegister.Location = new System.Drawing.Point(133, 139);
            this.cmbRegister.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbRegister.Name = "cmbRegister";
            this.cmbRegister.OwnerWorkItem = null;
            this.cmbRegister.SelectedItem = null;
            this.cmbRegister.SelectedRow = null;
            this.cmbRegister.SelectedValue = null;
            this.cmbRegister.Size = new System.Drawing.Size(271, 21);
            this.cmbRegister.TabIndex = 4;
            this.cmbRegister.ValueMember = null;
            this.cmbRegister.SelectedValueChanged += new System.EventHandler(this.CmbRegisterSelectedValueChanged);
            // 
            // cmbMandant
            // 
            this.cmbMandant.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbMandant, 3);
            this.cmbMandant.DisplayMember = null;
            this.cmbMandant.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbMandant.Location = new System.Drawing.Point(133, 279);
            this.cmbMandant.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbMandant.Name = "cmbMandant";
            this.cmbMandant.OwnerWorkItem = null;
            this.cmbMandant.SelectedItem = null;
            this.cmbMandant.SelectedRow = null;
            this.cmbMandant.SelectedValue = null;
            this.cmbMandant.Size = new System.Drawing.Size(271, 21);
            this.cmbMandant.TabIndex = 8;
            this.cmbMandant.ValueMember = null;
            // 
            // cmbPrioritaet
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbPrioritaet, 3);
            this.cmbPrioritaet.DisplayMember = null;
            this.cmbPrioritaet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbPrioritaet.Location = new System.Drawing.Point(133, 244);
            this.cmbPrioritaet.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbPrioritaet.Name = "cmbPrioritaet";
            this.cmbPrioritaet.OwnerWorkItem = null;
            this.cmbPrioritaet.SelectedItem = null;
            this.cmbPrioritaet.SelectedRow = null;
            this.cmbPrioritaet.SelectedValue = null;
            this.cmbPrioritaet.Size = new System.Drawing.Size(271, 21);
            this.cmbPrioritaet.TabIndex = 7;
            this.cmbPrioritaet.ValueMember = null;
            // 
            // cmbDokumentenstatus
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbDokumentenstatus, 3);
            this.cmbDokumentenstatus.DisplayMember = null;
            this.cmbDokumentenstatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbDokumentenstatus.Location = new System.Drawing.Point(133, 174);
            this.cmbDokumentenstatus.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbDokumentenstatus.Name = "cmbDokumentenstatus";
            this.cmbDokumentenstatus.OwnerWorkItem = null;
            this.cmbDokumentenstatus.SelectedItem = null;
            this.cmbDokumentenstatus.SelectedRow = null;
            this.cmbDokumentenstatus.SelectedValue = null;
            this.cmbDokumentenstatus.Size = new System.Drawing.Size(271, 21);
            this.cmbDokumentenstatus.TabIndex = 5;
            this.cmbDokumentenstatus.ValueMember = null;
            // 
            // cmbErlediger
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbErlediger, 3);
            this.cmbErlediger.DisplayMember = null;
            this.cmbErlediger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbErlediger.Location = new System.Drawing.Point(133, 209);
            this.cmbErlediger.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbErlediger.Name = "cmbErlediger";
            this.cmbErlediger.OwnerWorkItem = null;
            this.cmbErlediger.SelectedItem = null;
            this.cmbErlediger.SelectedRow = null;
            this.cmbErlediger.SelectedValue = null;
            this.cmbErlediger.Size = new System.Drawing.Size(271, 21);
            this.cmbErlediger.TabIndex = 6;
            this.cmbErlediger.ValueMember = null;
            // 
            // extendedLabel10
            // 
            this.extendedLabel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel10.Location = new System.Drawing.Point(13, 46);
            this.extendedLabel10.Name = "extendedLabel10";
            this.extendedLabel10.Size = new System.Drawing.Size(104, 19);
            this.extendedLabel10.TabIndex = 26;
            this.extendedLabel10.Text = "Ergänzung:";
            this.extendedLabel10.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtErgaenzung
            // 
            this.txtErgaenzung.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelContent.SetColumnSpan(this.txtErgaenzung, 3);
            this.txtErgaenzung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtErgaenzung.Location = new System.Drawing.Point(130, 43);
            this.txtErgaenzung.Margin = new System.Windows.Forms.Padding(0);
            this.txtErgaenzung.MaxLength = 250;
            this.txtErgaenzung.MaxYear = 0;
            this.txtErgaenzung.Name = "txtErgaenzung";
            this.txtErgaenzung.Size = new System.Drawing.Size(277, 22);
            this.txtErgaenzung.TabIndex = 1;
            // 
            // lnkAddFormatregel
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.lnkAddFormatregel, 3);
            this.lnkAddFormatregel.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.CrossOver;
            this.lnkAddFormatregel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkAddFormatregel.HintContent = null;
            this.lnkAddFormatregel.Location = new System.Drawing.Point(130, 531);
            this.lnkAddFormatregel.Margin = new System.Windows.Forms.Padding(0);
            this.lnkAddFormatregel.Name = "lnkAddFormatregel";
            this.lnkAddFormatregel.Size = new System.Drawing.Size(277, 25);
            this.lnkAddFormatregel.TabIndex = 10;
            this.lnkAddFormatregel.TextContent = "Formatregel anlegen";
            this.lnkAddFormatregel.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddFormatregel.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddFormatregel.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddFormatregel.UseDefaultImageContent = true;
            this.lnkAddFormatregel.LinkClicked += new System.EventHandler(this.LnkAddFormatregelLinkClicked);
            // 
            // btnShowFelder
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.btnShowFelder, 3);
            this.btnShowFelder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowFelder.Location = new System.Drawing.Point(130, 590);
            this.btnShowFelder.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowFelder.Name = "btnShowFelder";
            this.btnShowFelder.Size = new System.Drawing.Size(277, 25);
            this.btnShowFelder.TabIndex = 12;
            this.btnShowFelder.Text = "Verfügbare Felder anzeigen";
            this.btnShowFelder.UseVisualStyleBackColor = true;
            this.btnShowFelder.Click += new System.EventHandler(this.BtnShowFelderClick);
            // 
            // txtFormatregel
            // 
            this.txtFormatregel.AllowDrop = true;
            this.txtFormatregel.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.tableLayoutPanelContent.SetColumnSpan(this.txtFormatregel, 3);
            this.txtFormatregel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFormatregel.Location = new System.Drawing.Point(130, 560);
            this.txtFormatregel.Margin = new System.Windows.Forms.Padding(0);
            this.txtFormatregel.MaxLength = 254;
            this.txtFormatregel.MaxYear = 0;
            this.txtFormatregel.Name = "txtFormatregel";
            this.txtFormatregel.Size = new System.Drawing.Size(277, 22);
            this.txtFormatregel.TabIndex = 11;
            this.txtFormatregel.DragDrop += new System.Windows.Forms.DragEventHandler(this.TxtFormatregelDragDrop);
            this.txtFormatregel.DragEnter += new System.Windows.Forms.DragEventHandler(this.TxtFormatregelDragEnter);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.HelpManager = null;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.Location = new System.Drawing.Point(10, 657);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 23);
            this.helpButton.TabIndex = 14;
            this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
            // 
            // deckWorkspaceUsers
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.deckWorkspaceUsers, 5);
            this.deckWorkspaceUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceUsers.Location = new System.Drawing.Point(10, 311);
            this.deckWorkspaceUsers.Margin = new System.Windows.Forms.Padding(0);
            this.deckWorkspaceUsers.Name = "deckWorkspaceUsers";
            this.deckWorkspaceUsers.Size = new System.Drawing.Size(397, 210);
            this.deckWorkspaceUsers.TabIndex = 9;
            this.deckWorkspaceUsers.TabStop = false;
            this.deckWorkspaceUsers.Text = "deckWorkspace1";
            this.deckWorkspaceUsers.WorkItem = null;
            this.deckWorkspaceUsers.WorkspaceManager = null;
            // 
            // cmbFormatregel
            // 
            this.tableLayoutPanelContent.SetColumnSpan(this.cmbFormatregel, 3);
            this.cmbFormatregel.DisplayMember = null;
            this.cmbFormatregel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFormatregel.InputPrompt = "<bestehende Formatregel übernehmen>";
            this.cmbFormatregel.Location = new System.Drawing.Point(133, 623);
            this.cmbFormatregel.MinimumSize = new System.Drawing.Size(50, 21);
            this.cmbFormatregel.Name = "cmbFormatregel";
            this.cmbFormatregel.OwnerWorkItem = null;
            this.cmbFormatregel.SelectedItem = null;
            this.cmbFormatregel.SelectedRow = null;
            this.cmbFormatregel.SelectedValue = null;
            this.cmbFormatregel.Size = new System.Drawing.Size(271, 21);
            this.cmbFormatregel.TabIndex = 13;
            this.cmbFormatregel.ValueMember = null;
            this.cmbFormatregel.SelectedValueChanged += new System.EventHandler(this.CmbFormatregelSelectedValueChanged);
            // 
            // BoVerschlagwortungskniggeNewEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanelContent);
            this.Name = "BoVerschlagwortungskniggeNewEditView";
            this.Size = new System.Drawing.Size(421, 697);
            this.tableLayoutPanelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceBeschreibung)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
