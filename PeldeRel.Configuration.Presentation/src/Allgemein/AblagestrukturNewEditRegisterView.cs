/*
 * A Windows Forms user control that edits the controller's register, binding its ID, name, area,
 * folder and access list through one binding source. When it loads, it fills the area and
 * access-list combo boxes from the controller and binds the OK and cancel buttons to actions that
 * the controller's action host provides. Picking an area swaps the folder combo box over to that
 * area's folders, and the folder binding is added only the first time this happens. The Controller
 * property must be set before OnLoad runs, because OnLoad, GridPresentation and the help handler
 * all use its work item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.Interface;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Messages;
using System.IO;
using System.Collections.Generic;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>
    /// register erfassen/bearbeiten
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterView")]
    public partial class AblagestrukturNewEditRegisterView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Caches the grid presentation service, which is fetched from the controller's work item
        /// the first time GridPresentation is read.
        /// </summary>
        private IGridPresentation gridPresentation;

        /// <summary>
        /// register erfassen/bearbeiten
        /// </summary>
        public AblagestrukturNewEditRegisterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controller für die Registeranlage
        /// </summary>
        [CreateNew]
        public AblagestrukturNewEditRegisterController Controller { get; set; }

        /// <summary>
        /// Gridpresentation für das Griddesign
        /// </summary>
        public IGridPresentation GridPresentation
        {
            get
            {
                if (gridPresentation == null)
                {
                    // Controller must already be set here, or reading GridPresentation throws.
                    gridPresentation = Controller.WorkItem.Services.Get<IGridPresentation>();
                }
                return gridPresentation;
            }
        }
        #region EditModeSyncActions

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //Gelbe hintergrundfarbe für Plichtfelder
            txtRegisterBez.SetProperty("BackColor", Color.FromArgb(251, 250, 208));
            cmbBereich.BackColor = Color.FromArgb(251, 250, 208);
            cmbOrdner.BackColor = Color.FromArgb(251, 250, 208);

            IActionSource saveActionSource;
            saveActionSource = Controller.ActionSourceHost.GetActionSource(@"PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterSaveChangesAction");
            // If the host has no action by this name, the button gets no click binding.
            saveActionSource?.AddNewActionTargetBinding(btnSpeichern, "Click");

            IActionSource cancelActionSource;
            cancelActionSource = Controller.ActionSourceHost.GetActionSource(@"PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterCloseAction");
            cancelActionSource?.AddNewActionTargetBinding(btnAbbrechen, "Click");

            // Bereich in Combobox laden
            if (Controller.BereichCollection != null)
            {
                //Damit Binding der neuen Ordner im Controller stattfindet (Textbox) muss der SelectedValueChanged Event Handler entfernt werden
                cmbBereich.SelectedValueChanged -= CmbBereichSelectedValueChanged;

                // The handler is detached while the list is assigned and formatted, so this setup
                // cannot run the folder reload.
                cmbBereich.DataSource = Controller.BereichCollection;
                cmbBereich.DisplayMember = @"NameDms";
                // CmbBereichSelectedValueChanged matches this ID value against each area's Id by
                // comparing them as strings.
                cmbBereich.ValueMember = @"ID";
                cmbBereich.SearchColumnsOption = SearchColumnsOption.DisplayMember;
                cmbBereich.SetSearchColumns("NameDms");
                //Griddesign
                GridPresentation.FormatGridCombo(cmbBereich);

                //Event Handler wieder hinzufügen
                cmbBereich.SelectedValueChanged += CmbBereichSelectedValueChanged;
            }

            if (Controller.Zugriffsliste != null)
            {
                // Zugriffsliste in Combobox laden
                cmbZugriffsliste.DataSource = Controller.Zugriffsliste;
            }

            //register auslesen
            if (Controller.Register != null)
            {
                // The binding source must hold the register before SetDataBindings runs, because
                // every binding there points at it.
                bindingSourceRegister.DataSource = Controller.Register;
                //DataBindings
                SetDataBindings();
                //Bei  Bereich bei Editieren und Erfassen
                if (Controller.Register.Ordner.Id == -1)
                {
                    // Both pickers are locked only when the folder Id is not -1 and the register
                    // already has a name. For example, Id 5 with Name "Rechnungen" disables them,
                    // while Id 5 with a null name leaves them enabled.
                    cmbBereich.Enabled = true;
                    cmbOrdner.Enabled = true;
                }
                else
                {
                    if (Controller.Register.Name == null)
                    {
                        cmbBereich.Enabled = true;
                        cmbOrdner.Enabled = true;
                    }
                    else
                    {
                        cmbBereich.Enabled = false;
                        cmbOrdner.Enabled = false;
                    }
                }

                // The title is taken from the text box that SetDataBindings has just bound to
                // Name, so an empty name gives the create title.
                if (string.IsNullOrEmpty(txtRegisterBez.Text))
                {
                    windowSmartPartInfo.Title = @"Register anlegen";
                }
                else
                {
                    windowSmartPartInfo.Title = @"Register bearbeiten";
                }
                // This is raised after the title change so the host reads the SmartPartInfo again.
                FireRefreshSmartPartInfo();
                // Focus goes to the name box when an area and a folder are both selected, and to
                // the folder box when only an area is selected. With no area selected, focus is
                // left as it is.
                if (cmbBereich.SelectedValue != null)
                {
                    if (cmbOrdner.SelectedValue != null)
                    {
                        txtRegisterBez.Select();
                    }
                    else
                    {
                        cmbOrdner.Select();
                    }
                }

            }
        }

        #endregion

        #region EditModeAsyncActions
        /// <summary>
        /// Hinzufügen von Bindings
        /// </summary>
        private void SetDataBindings()
        {
            // The designer disables the ID box, so this binding only displays the ID.
            txtRegisterId.DataBindings.Add(new Binding(@"Text", bindingSourceRegister, @"ID", true, DataSourceUpdateMode.OnPropertyChanged));
            txtRegisterBez.DataBindings.Add(new Binding(@"Text", bindingSourceRegister, @"Name", true, DataSourceUpdateMode.OnPropertyChanged));
            //Damit Binding der neuen Ordner im Controller stattfindet (Textbox) muss der SelectedValueChanged Event Handler entfernt werden
            if (Controller.Register.Name == null && Controller.Register.Ordner == null)
            {
                cmbBereich.SelectedValueChanged -= CmbBereichSelectedValueChanged;
            }

            // Binding SelectedValue to the register's area ID selects that area. With the handler
            // attached, this selection fills the folder list and creates the folder binding.
            cmbBereich.DataBindings.Add(new Binding(@"SelectedValue", bindingSourceRegister, @"Ordner.Bereich.ID", true, DataSourceUpdateMode.OnPropertyChanged));
            cmbBereich.SelectedValueChanged += CmbBereichSelectedValueChanged;
            // The access list is bound by SelectedItem, so the register stores the chosen list
            // object itself rather than a key.
            cmbZugriffsliste.DataBindings.Add(new Binding(@"SelectedItem", bindingSourceRegister, @"Zugriffsliste", true, DataSourceUpdateMode.OnPropertyChanged));


        }
        #endregion

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// Liefert die SmartPartInfo zum übergebenen Typ
        /// </summary>
        /// <param name="smartPartInfoType">Typ der SmartPartInfo, die geliefert werden soll</param>
        /// <returns>Die SmartPartInfo</returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The designer's provider holds windowSmartPartInfo, so title changes made in OnLoad
            // are returned from here.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// RefreshSmartPartInfo
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        private void FireRefreshSmartPartInfo()
        {
            // Raising is skipped when no handler is subscribed.
            if (RefreshSmartPartInfo != null)
            {
                RefreshSmartPartInfo(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// abhängige Ordner werden in der Ordner-Combobox neu gebunden,
        /// wenn ein neuer Bereich ausgewählt wurde
        /// </summary>
        private void CmbBereichSelectedValueChanged(object sender, EventArgs e)
        {
            // hier cmbBereich nicht im Control collection enthalten, da Property DataBinding zuweisung erfolgt
            if (cmbBereich.DataSource is IList<IArpBereich> Bereiche)
            {

                // Every area is scanned, and the one whose Id matches the selected value supplies
                // the folders. Ids are compared as strings, so Id 7 and a selected value of 7 both
                // give "7".
                foreach (IArpBereich oCur in Bereiche)//Bereichszuordnung
                {
                    // With no area selected, the folder box keeps whatever it showed before.
                    if (cmbBereich.SelectedValue != null)
                    {
                        if (oCur.Id.ToString() == cmbBereich.SelectedValue.ToString())
                        {
                            // An area without a folder list leaves the folder box unchanged.
                            if (oCur.Ordner != null)
                            {
                                // Only the data source is swapped on later area changes, and the
                                // binding added below keeps syncing Ordner.ID against the new
                                // list.
                                cmbOrdner.DataSource = oCur.Ordner;
                                cmbOrdner.DisplayMember = @"Name";
                                cmbOrdner.ValueMember = @"ID";
                                //Wichtig, damit die Daten aus den Comboboxen in den Controller übernommen werden
                                cmbOrdner.SearchColumnsOption = SearchColumnsOption.DisplayMember;
                                cmbOrdner.SetSearchColumns("Name");
                                //Griddesign
                                GridPresentation.FormatGridCombo(cmbOrdner);

                                // falls noch kein Ordner ausgewählt ist
                                if (cmbOrdner.DataBindings.Count == 0)
                                {
                                    // Windows Forms rejects a second binding to the same property,
                                    // so the binding is added only on the first area selection.
                                    cmbOrdner.DataBindings.Add(new Binding(@"SelectedValue", bindingSourceRegister, @"Ordner.ID", true, DataSourceUpdateMode.OnPropertyChanged));
                                }
                            }
                        }
                    }
                }

            }
        }

        private void HelpButtonClick(object sender, EventArgs e)
        {
            // The help file is looked for in the KonfigTool folder under the program directory. If
            // it is missing, message DMS90030 is shown instead of the help.
            if (File.Exists(Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm"))
            {
                IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();
                // If there is no help manager, or no link for this view, the click does nothing.
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink(@"HelpLink.PeldeRel.Configuration.AblagestrukturNewEditRegisterView");
                    if (helpLink != null)
                    {
                        // The help info is built from the controller's work item.
                        HelpObjectInfo info = new HelpObjectInfo(Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(info, helpLink);
                    }
                }
            }
            else
            {
                Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }
    }

}
