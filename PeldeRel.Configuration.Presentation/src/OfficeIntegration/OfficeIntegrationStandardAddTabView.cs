/*
 * Manages the list of add-in profiles for the selected office application and edits the profile
 * picked in the grid. Selecting a grid row stores that profile in the work item state. Detail
 * controls bind to the controller's selected profile through data bindings and through the query
 * and filing combos. The controller reports changes through PropertyChanged with string keys, and
 * the view answers by rebinding the grid, reselecting rows, refilling the combos or redrawing
 * error marks. Combo change handlers are unhooked whenever the view sets combo sources or values
 * itself, so only user choices are written back into the profile.
 */
#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
#endregion
#pragma warning disable CS1591

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardAddTabView")]
    public class OfficeIntegrationStandardAddTabView : UserControl
    {
        #region Private Definitions

        /// <summary>
        /// Set through the Controller property; every handler below reads its lists, selected
        /// profile and work item through it.
        /// </summary>
        private OfficeIntegrationStandardController controller;
        /// <summary>
        /// Stays the data source of the filing combo after OnLoad; later refreshes swap this
        /// BindingSource's DataSource rather than the combo's.
        /// </summary>
        private readonly BindingSource comboArchive = new BindingSource();
        /// <summary>
        /// Bound to the query combo in OnLoad; later refreshes swap this BindingSource's
        /// DataSource rather than the combo's.
        /// </summary>
        private readonly BindingSource comboQuery = new BindingSource();
        /// <summary>
        /// Index of the last row the user selected, kept so that a removal can select the row above
        /// it; not updated while removeMode is set.
        /// </summary>
        private int selectedRowIndex;
        /// <summary>
        /// True only while an OiProfileRemove notification is being handled, so the selections made
        /// there leave selectedRowIndex untouched.
        /// </summary>
        private bool removeMode;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbQueryProfile;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpArchiveMask;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkHideIndexMask;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddProfile;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdProfilesAdd;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkHideComment;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtProfileName;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbArchiveProfile;
        private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpOthers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button btnUserAccess;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        #endregion Private Definitions

        #region Constructor
        public OfficeIntegrationStandardAddTabView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get { return controller; }
            // Each assignment adds a PropertyChanged handler and nothing in this class removes it;
            // a null value throws at the subscription.
            set
            {
                controller = value;
                controller.PropertyChanged += new PropertyChangedEventHandler(Controller_PropertyChanged);
            }
        }
        #endregion Properties

        #region Overrides
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load" />
        /// event.
        /// </summary>
        /// <param name="e">An
        /// <see cref="T:System.EventArgs" />
        /// that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The grid is bound before GetValidation runs, because GetValidation walks the grid's
            // rows.
            grdProfilesAdd.DataSource = Controller.OiProfileAddList;
            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesAdd, typeof(OiProfileBaseListPresentation));

            GetValidation();

            // The combos are attached to the BindingSources once here; SetDataSourceCombos later
            // fills those sources.
            cmbArchiveProfile.DataSource = comboArchive;
            cmbQueryProfile.DataSource = comboQuery;

            // The action sources are looked up by key; if none is registered under a key, the
            // null-conditional call skips the binding and the link or button stays unwired.
            var actionTargetQueryCheck
                = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileAdd");
            actionTargetQueryCheck?.AddNewActionTargetBinding(lnkAddProfile, "LinkClicked");

            var actionTargetQueryCheckUserAccess
              = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationAddUserAccess");
            actionTargetQueryCheckUserAccess?.AddNewActionTargetBinding(btnUserAccess, "Click");

            // The context menu holding the delete action is built only when the grid's handle
            // already exists; otherwise the grid gets no body context menu on this load.
            if (grdProfilesAdd.Created)
            {
                grdProfilesAdd.OwnerWorkItem = Controller.WorkItem;
                var bodyCMC = grdProfilesAdd.CommandBarHost.AddNewControlTemplate("bodyContextMenu", "bodyContextMenu", CommandBarControlTemplateStyle.SubList);
                var deleteAdd = grdProfilesAdd.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileAdd", "Löschen", CommandBarControlTemplateStyle.Action);
                bodyCMC.AddControlTemplate(deleteAdd);

                grdProfilesAdd.BodyContextMenuKey = "bodyContextMenu";
            }

            // Selecting the first row raises SelectionChanged, which stores that profile in the
            // work item state before the detail bindings below are made.
            if (grdProfilesAdd.GetRows().Count > 0)
            {
                grdProfilesAdd.GetRows()[0].Selected = true;
            }

            grdProfilesAdd.Focus();

            // SetBindings already calls SetDataSourceCombos, so the sources are filled twice here;
            // SetValuesOfCombos must come last, after the combos have their items.
            if (Controller.OiProfileAddSelectedItem != null)
            {
                SetBindings();
                SetDataSourceCombos();
                SetValuesOfCombos();
            }
        }

        /// <summary>
        /// Marks rows whose profile appears as a value in InvalidProfileList and whose usage state
        /// is UnUsed with an error image, and clears the image on rows that are not listed. A
        /// listed profile with any other usage state keeps whatever image it already had.
        /// </summary>
        private void GetValidation()
        {
            foreach (var row in grdProfilesAdd.GetRows())
            {
                var profile = row.BindedObject as OiProfileAdd;

                if (Controller.InvalidProfileList.Where(w => w.Value == profile).Any())
                {
                    if (profile?.Status?.UsageState == OiProfileUseageState.UnUsed)
                    {
                        // The image column is shown and styled only when the first invalid row is
                        // found, so a list with no invalid rows keeps the column hidden.
                        var image = grdProfilesAdd.GetColumn(0, "Image");
                        if (!image.Visible)
                        {
                            image.Visible = true;
                            image.DisplayIndex = 0;
                            image.Caption = "";
                            image.Width = 30;
                            image.ColumnStyle = GridColumnStyle.Image;
                        }

                        foreach (var it in grdProfilesAdd.GetCells(row))
                        {
                            if (it.ColumnKey == "Image")
                            {
                                // The image is stored on the bound profile, not on the cell, so
                                // the grid shows it through its binding once the grid is
                                // refreshed.
                                profile.Image = ResourcesConfiguration.FI_Fehler_16x16;
                                it.ImageAlignment = Torderel.Framework.Windows.Controls.Alignment.MiddleCenter;
                                it.ImageVAlignment = VerticalAlignment.Middle;
                            }
                        }

                    }
                }
                else
                {
                    var image = grdProfilesAdd.GetColumn(0, "Image");
                    if (!image.Visible)
                    {
                        image.Visible = false;
                        image.DisplayIndex = 0;
                        image.Caption = "";
                        image.Width = 30;
                        image.ColumnStyle = GridColumnStyle.Image;
                    }

                    foreach (var it in grdProfilesAdd.GetCells(row))
                    {
                        if (it.ColumnKey == "Image")
                        {
                            // Rows whose bound object is not an OiProfileAdd give a null profile
                            // here, so the guard keeps them from throwing.
                            if (profile != null)
                            {
                                profile.Image = null;
                            }

                            it.ImageAlignment = Torderel.Framework.Windows.Controls.Alignment.MiddleCenter;
                            it.ImageVAlignment = VerticalAlignment.Middle;
                        }
                    }
                }

            }

            // Needed because only the bound objects' Image values changed, and the grid has not
            // been told to repaint.
            grdProfilesAdd.Refresh();

        }

        /// <summary>
        /// Fills the combo sources from the controller's lists. Unhooking first keeps the rebinding
        /// from firing SelectedValueChanged and writing a combo item into the selected profile.
        /// Removing with a new delegate still detaches the earlier one, because delegates compare
        /// by target and method.
        /// </summary>
        private void SetDataSourceCombos()
        {
            cmbQueryProfile.SelectedValueChanged -= new EventHandler(cmbQueryProfile_SelectedValueChanged);
            comboQuery.DataSource = Controller.OiProfileQueryList;
            cmbQueryProfile.DisplayMember = "Name";
            // Selection is by Name, so SelectedValue lookups match on the profile name; two
            // profiles with the same name cannot be told apart.
            cmbQueryProfile.ValueMember = "Name";
            cmbQueryProfile.SelectedValueChanged += new EventHandler(cmbQueryProfile_SelectedValueChanged);

            // Exact, case-sensitive match; only Outlook uses the mail filing list, and every other
            // application uses the general filing list.
            if (Controller.OiApplicationSelected == "Outlook")
            {
                cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);
                comboArchive.DataSource = Controller.OiProfileArchivesMailList;
                cmbArchiveProfile.DisplayMember = "Name";
                cmbArchiveProfile.ValueMember = "Name";
                cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);
            }
            else
            {
                cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);
                comboArchive.DataSource = Controller.OiProfileArchivesList;
                cmbArchiveProfile.DisplayMember = "Name";
                cmbArchiveProfile.ValueMember = "Name";
                cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);
            }
        }

        /// <summary>
        /// Shows the selected profile's query and filing profiles in the combos by name, with the
        /// handlers detached so that this programmatic selection is not written back. It requires a
        /// non-null OiProfileAddSelectedItem, and the combos must already hold their items.
        /// </summary>
        private void SetValuesOfCombos()
        {
            if (Controller.OiApplicationSelected == "Outlook")
            {
                cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);

                // Which property is read depends on the application: ArchiveMailProfile for
                // Outlook, ArchiveProfile otherwise. This matches the list chosen in
                // SetDataSourceCombos.
                if (Controller.OiProfileAddSelectedItem.ArchiveMailProfile != null)
                {
                    cmbArchiveProfile.SelectedValue = Controller.OiProfileAddSelectedItem.ArchiveMailProfile.Name;
                }
                else
                {
                    cmbArchiveProfile.SelectedValue = "";
                }

                cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);
            }
            else
            {
                cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);

                if (Controller.OiProfileAddSelectedItem.ArchiveProfile != null)
                {
                    cmbArchiveProfile.SelectedValue = Controller.OiProfileAddSelectedItem.ArchiveProfile.Name;
                }
                else
                {
                    cmbArchiveProfile.SelectedValue = "";
                }

                cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);
            }

            cmbQueryProfile.SelectedValueChanged -= new EventHandler(cmbQueryProfile_SelectedValueChanged);

            if (Controller.OiProfileAddSelectedItem.QueryProfile != null)
            {
                cmbQueryProfile.SelectedValue = Controller.OiProfileAddSelectedItem.QueryProfile.Name;
            }
            else
            {
                cmbQueryProfile.SelectedValue = "";
            }

            cmbQueryProfile.SelectedValueChanged += new EventHandler(cmbQueryProfile_SelectedValueChanged);
        }

        /// <summary>
        /// Rebinds the name and option controls to the current selected profile. Clearing first is
        /// required, because WinForms throws when a second binding targets a property that is
        /// already bound. OnPropertyChanged writes each keystroke or check straight into the
        /// profile.
        /// </summary>
        private void SetBindings()
        {
            txtProfileName.DataBindings.Clear();
            txtProfileName.DataBindings.Add(new Binding("Text", Controller.OiProfileAddSelectedItem, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

            SetDataSourceCombos();

            chkHideComment.DataBindings.Clear();
            chkHideComment.DataBindings.Add(new Binding("Checked", Controller.OiProfileAddSelectedItem, "HideRevisionComment", true, DataSourceUpdateMode.OnPropertyChanged));

            chkHideIndexMask.DataBindings.Clear();
            chkHideIndexMask.DataBindings.Add(new Binding("Checked", Controller.OiProfileAddSelectedItem, "HideMask", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Events
        /// <summary>
        /// Publishes the selected row's profile in the work item state and redraws the field error
        /// marks. The marks are read against the controller's selected profile.
        /// </summary>
        private void grdProfilesAdd_SelectionChanged(object sender, Torderel.Framework.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.Selection.Rows.Count > 0)
            {
                Controller.WorkItem.State["PeldeRel.Configuration.OiProfileAddSelectedItem"] = e.Selection.Rows[0].BindedObject as OiProfileAdd;

                if (!removeMode)
                {
                    selectedRowIndex = e.Selection.Rows[0].Index;
                }

                // All marks are cleared first, so fields that are now valid lose their icon.
                errorProvider1.Clear();

                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileAddSelectedItem))
                {
                    foreach (var it in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileAddSelectedItem))
                    {
                        // Only keys of two ';'-separated parts count, and the first part names the
                        // field. For example, "QueryProfile;x" splits into two parts and marks the
                        // query combo, while a key without ';' is ignored.
                        var split = it.Key.Split(';');
                        if (split.Length == 2)
                        {
                            if (split[0] == "QueryProfile")
                            {
                                errorProvider1.SetError(cmbQueryProfile, ".Abfrageprofil ist ein Pflichtfeld");
                            }

                            // Both filing keys map to the one combo, because that combo shows the
                            // mail or general list depending on the application.
                            if (split[0] == "ArchiveProfile" || split[0] == "ArchiveMailProfile")
                            {
                                errorProvider1.SetError(cmbArchiveProfile, ".Archivierungsprofil ist ein Pflichtfeld");
                            }

                            if (split[0] == "Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on PropertyName. The first block runs only while a child of this view is
        /// active, so list changes, additions, removals and selection changes are ignored while the
        /// tab is not in use. Reset, validation and combo-list updates run regardless.
        /// </summary>
        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ActiveControl != null)
            {
                if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileAddList")
                {
                    grdProfilesAdd.DataSource = Controller.OiProfileAddList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesAdd, typeof(OiProfileBaseListPresentation));
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAdded")
                {
                    if (grdProfilesAdd.GetRows().Count > 0)
                    {
                        grdProfilesAdd.GetRows()[0].Selected = true;
                        // Selecting the first row and then the last leaves the last row selected,
                        // and its profile is published through SelectionChanged.
                        grdProfilesAdd.GetRows()[grdProfilesAdd.GetRows().Count - 1].Selected = true;
                    }
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileRemove")
                {
                    // Set before the grid is rebound, because every selection below raises
                    // SelectionChanged, which would otherwise overwrite selectedRowIndex.
                    removeMode = true;
                    grdProfilesAdd.DataSource = Controller.OiProfileAddList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesAdd, typeof(OiProfileBaseListPresentation));

                    if (grdProfilesAdd.GetRows().Count > 0)
                    {
                        grdProfilesAdd.GetRows()[0].Selected = true;
                    }

                    // Selects the row above the removed one. For example, removing index 2 from
                    // five rows leaves four and selects index 1. An index past the end falls back
                    // to the last row, and with a single row left the first-row selection stands.
                    if (grdProfilesAdd.GetRows().Count > 1)
                    {
                        if (selectedRowIndex > 0)
                        {
                            try
                            {
                                grdProfilesAdd.GetRows()[selectedRowIndex - 1].Selected = true;
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                grdProfilesAdd.GetRows()[grdProfilesAdd.GetRows().Count - 1].Selected = true;
                            }
                        }
                        else
                        {
                            grdProfilesAdd.GetRows()[0].Selected = true;
                        }
                    }

                    removeMode = false;
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAddSelectedItem")
                {
                    // Rebinding follows each change of the selected profile, so the detail
                    // controls always edit the profile currently shown.
                    SetBindings();
                    SetValuesOfCombos();
                }

                grdProfilesAdd.Focus();
            }

            // After a reset the grid is rebound and the first row selected. The details are
            // rebound only if rows exist and a profile is selected.
            if (e.PropertyName == "PeldeRel.Configuration.OiProfileReset")
            {
                grdProfilesAdd.DataSource = Controller.OiProfileAddList;
                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesAdd, typeof(OiProfileBaseListPresentation));

                if (grdProfilesAdd.GetRows().Count > 0)
                {
                    grdProfilesAdd.GetRows()[0].Selected = true;

                    if (Controller.OiProfileAddSelectedItem != null)
                    {
                        SetBindings();
                        SetDataSourceCombos();
                        SetValuesOfCombos();
                    }
                }
            }

            // Recomputes the row images, then the field marks for the current selection, using the
            // same key mapping as the selection handler.
            if (e.PropertyName == "PeldeRel.InvalidProfileList")
            {
                GetValidation();
                errorProvider1.Clear();

                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileAddSelectedItem))
                {
                    foreach (var it in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileAddSelectedItem))
                    {
                        var split = it.Key.Split(';');
                        if (split.Length == 2)
                        {
                            if (split[0] == "QueryProfile")
                            {
                                errorProvider1.SetError(cmbQueryProfile, ".Abfrageprofil ist ein Pflichtfeld");
                            }

                            if (split[0] == "ArchiveProfile" || split[0] == "ArchiveMailProfile")
                            {
                                errorProvider1.SetError(cmbArchiveProfile, ".Archivierungsprofil ist ein Pflichtfeld");
                            }

                            if (split[0] == "Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                    }
                }
            }

            // Fresh lists are built on every call, so each refresh hands the combo a new
            // collection.
            var queryList = new List<OiProfileQuery>();
            var archiveList = new List<OiProfileArchive>();
            var archiveMailList = new List<OiProfileArchiveMail>();
            if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileQueryList")
            {
                foreach (var profile in Controller.OiProfileQueryList)
                {
                    queryList.Add(profile);
                }

                // The query combo's BindingSource is given the copied list, and the handler is
                // detached during the swap.
                cmbQueryProfile.SelectedValueChanged -= new EventHandler(cmbQueryProfile_SelectedValueChanged);
                comboQuery.DataSource = queryList;
                cmbQueryProfile.DisplayMember = "Name";
                cmbQueryProfile.ValueMember = "Name";
                cmbQueryProfile.SelectedValueChanged += new EventHandler(cmbQueryProfile_SelectedValueChanged);
            }

            if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"
                || e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"
                || e.PropertyName == "PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"
                || e.PropertyName == "PeldeRel.Configuration.OiProfileArchiveSelectedItem")
            {
                // Only profiles with Active set to true are offered. For example, three mail
                // profiles with one inactive give a two-item combo.
                if (Controller.OiApplicationSelected == "Outlook")
                {
                    foreach (var profile in Controller.OiProfileArchivesMailList)
                    {
                        if (profile.Active == true)
                        {
                            archiveMailList.Add(profile);
                        }
                    }
                    cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);
                    comboArchive.DataSource = archiveMailList;
                    cmbArchiveProfile.DisplayMember = "Name";
                    cmbArchiveProfile.ValueMember = "Name";
                    cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);

                    return;
                }

                foreach (var profile in Controller.OiProfileArchivesList)
                {
                    if (profile.Active == true)
                    {
                        archiveList.Add(profile);
                    }
                }
                cmbArchiveProfile.SelectedValueChanged -= new EventHandler(cmbArchiveProfile_SelectedValueChanged);
                comboArchive.DataSource = archiveList;
                cmbArchiveProfile.DisplayMember = "Name";
                cmbArchiveProfile.ValueMember = "Name";
                cmbArchiveProfile.SelectedValueChanged += new EventHandler(cmbArchiveProfile_SelectedValueChanged);
            }
        }

        /// <summary>
        /// Rebinds whenever the tab is shown, so the details follow a selection that changed while
        /// the tab was hidden; it relies on a controller and a selected profile being present.
        /// </summary>
        private void OfficeIntegrationStandardAddTabView_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                SetBindings();
            }
        }

        /// <summary>
        /// Marks an empty or whitespace-only name, then compares the text with every other profile
        /// by exact, case-sensitive name. The message is shown once for each matching profile.
        /// </summary>
        private void txtProfileName_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(txtProfileName, "");

            if (string.IsNullOrWhiteSpace(txtProfileName.Text))
            {
                errorProvider1.SetError(txtProfileName, ".Das Feld Profilname ist ein Pflichtfeld");
            }

            foreach (OiProfileAdd profile in Controller.OiProfileAddList)
            {
                if (profile.Name == txtProfileName.Text && profile != Controller.OiProfileAddSelectedItem)
                {
                    Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90050");
                    errorProvider1.SetError(txtProfileName, ".Der Profilname ist bereits vergeben");
                }
            }
        }

        /// <summary>
        /// Writes the chosen filing profile into the selected profile; the as cast stores null when
        /// the item is not of the expected type.
        /// </summary>
        private void cmbArchiveProfile_SelectedValueChanged(object sender, EventArgs e)
        {
            if (Controller.OiApplicationSelected == "Outlook")
            {
                Controller.OiProfileAddSelectedItem.ArchiveMailProfile = cmbArchiveProfile.SelectedItem as OiProfileArchiveMail;
            }
            else
            {
                Controller.OiProfileAddSelectedItem.ArchiveProfile = cmbArchiveProfile.SelectedItem as OiProfileArchive;
            }
        }

        /// <summary>
        /// Stores the chosen query profile, or null when the selected item is not an
        /// OiProfileQuery.
        /// </summary>
        private void cmbQueryProfile_SelectedValueChanged(object sender, EventArgs e)
        {
            Controller.OiProfileAddSelectedItem.QueryProfile = cmbQueryProfile.SelectedItem as OiProfileQuery;
        }

        #endregion Events

        #region Component Designer generated code

        /// <summary>
        /// Lays out the add link, the profile grid in a 135-pixel row, and below it the name box,
        /// the query and filing combos, the two hide options and the user access button. The name
        /// box and combos are marked mandatory, and the error provider never blinks.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationStandardAddTabView));
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            cmbArchiveProfile = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            cmbQueryProfile = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            grpArchiveMask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            chkHideIndexMask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            chkHideComment = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            grpOptions = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            grpOthers = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            btnUserAccess = new System.Windows.Forms.Button();
            tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            txtProfileName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            lnkAddProfile = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            grdProfilesAdd = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            tableLayoutPanel3.SuspendLayout();
            grpArchiveMask.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            grpOptions.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            grpOthers.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)markerProvider1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 3;
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(extendedLabel2, 1, 0);
            tableLayoutPanel3.Controls.Add(extendedLabel1, 1, 1);
            tableLayoutPanel3.Controls.Add(cmbArchiveProfile, 2, 1);
            tableLayoutPanel3.Controls.Add(cmbQueryProfile, 2, 0);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 13);
            tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new System.Drawing.Size(311, 62);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // extendedLabel2
            // 
            extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            extendedLabel2.Location = new System.Drawing.Point(5, 0);
            extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            extendedLabel2.Name = "extendedLabel2";
            extendedLabel2.Size = new System.Drawing.Size(105, 30);
            extendedLabel2.TabIndex = 3;
            extendedLabel2.Text = "Abfrageprofil:";
            extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel1
            // 
            extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            extendedLabel1.Location = new System.Drawing.Point(5, 30);
            extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            extendedLabel1.Name = "extendedLabel1";
            extendedLabel1.Size = new System.Drawing.Size(105, 32);
            extendedLabel1.TabIndex = 2;
            extendedLabel1.Text = "Archivierungsprofil:";
            extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbArchiveProfile
            // 
            cmbArchiveProfile.Caption = "Archivierungsprofil:";
            cmbArchiveProfile.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            cmbArchiveProfile.Location = new System.Drawing.Point(113, 33);
            markerProvider1.SetMandatory(cmbArchiveProfile, true);
            cmbArchiveProfile.Name = "cmbArchiveProfile";
            markerProvider1.SetNoteLinkText(cmbArchiveProfile, "");
            markerProvider1.SetNoteText(cmbArchiveProfile, "");
            cmbArchiveProfile.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            cmbArchiveProfile.Size = new System.Drawing.Size(180, 23);
            cmbArchiveProfile.TabIndex = 1;
            cmbArchiveProfile.SelectedValueChanged += new System.EventHandler(cmbArchiveProfile_SelectedValueChanged);
            // 
            // cmbQueryProfile
            // 
            cmbQueryProfile.Caption = "Abfrageprofil:";
            cmbQueryProfile.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            cmbQueryProfile.Location = new System.Drawing.Point(113, 3);
            markerProvider1.SetMandatory(cmbQueryProfile, true);
            cmbQueryProfile.Name = "cmbQueryProfile";
            markerProvider1.SetNoteLinkText(cmbQueryProfile, "");
            markerProvider1.SetNoteText(cmbQueryProfile, "");
            cmbQueryProfile.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            cmbQueryProfile.Size = new System.Drawing.Size(180, 23);
            cmbQueryProfile.TabIndex = 0;
            cmbQueryProfile.SelectedValueChanged += new System.EventHandler(cmbQueryProfile_SelectedValueChanged);
            // 
            // grpArchiveMask
            // 
            grpArchiveMask.Controls.Add(tableLayoutPanel3);
            grpArchiveMask.Dock = System.Windows.Forms.DockStyle.Fill;
            grpArchiveMask.Location = new System.Drawing.Point(0, 25);
            grpArchiveMask.Margin = new System.Windows.Forms.Padding(0);
            grpArchiveMask.Name = "grpArchiveMask";
            grpArchiveMask.Size = new System.Drawing.Size(311, 75);
            grpArchiveMask.TabIndex = 1;
            grpArchiveMask.Text = "Archivierungsmaske";
            // 
            // chkHideIndexMask
            // 
            chkHideIndexMask.AutoSize = true;
            chkHideIndexMask.Location = new System.Drawing.Point(8, 3);
            chkHideIndexMask.Name = "chkHideIndexMask";
            chkHideIndexMask.Size = new System.Drawing.Size(134, 17);
            chkHideIndexMask.TabIndex = 0;
            chkHideIndexMask.Text = "Indexmaske verbergen";
            chkHideIndexMask.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(chkHideIndexMask, 1, 0);
            tableLayoutPanel4.Controls.Add(chkHideComment, 1, 1);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 13);
            tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel4.Size = new System.Drawing.Size(311, 51);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // chkHideComment
            // 
            chkHideComment.AutoSize = true;
            chkHideComment.Location = new System.Drawing.Point(8, 28);
            chkHideComment.Name = "chkHideComment";
            chkHideComment.Size = new System.Drawing.Size(130, 17);
            chkHideComment.TabIndex = 2;
            chkHideComment.Text = "Kommentar verbergen";
            chkHideComment.UseVisualStyleBackColor = true;
            // 
            // grpOptions
            // 
            grpOptions.Controls.Add(tableLayoutPanel4);
            grpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            grpOptions.Location = new System.Drawing.Point(0, 100);
            grpOptions.Margin = new System.Windows.Forms.Padding(0);
            grpOptions.Name = "grpOptions";
            grpOptions.Size = new System.Drawing.Size(311, 64);
            grpOptions.TabIndex = 2;
            grpOptions.Text = "Optionen";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.Controls.Add(grpOthers, 0, 3);
            tableLayoutPanel2.Controls.Add(grpOptions, 0, 2);
            tableLayoutPanel2.Controls.Add(grpArchiveMask, 0, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel7, 0, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(10, 160);
            tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new System.Drawing.Size(632, 272);
            tableLayoutPanel2.TabIndex = 2;
            // 
            // grpOthers
            // 
            grpOthers.Controls.Add(tableLayoutPanel6);
            grpOthers.Dock = System.Windows.Forms.DockStyle.Fill;
            grpOthers.Location = new System.Drawing.Point(0, 164);
            grpOthers.Margin = new System.Windows.Forms.Padding(0);
            grpOthers.Name = "grpOthers";
            grpOthers.Size = new System.Drawing.Size(311, 108);
            grpOthers.TabIndex = 7;
            grpOthers.Text = "Sonstiges";
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.ColumnCount = 3;
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            tableLayoutPanel6.Controls.Add(btnUserAccess, 1, 0);
            tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel6.Location = new System.Drawing.Point(0, 13);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 2;
            tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanel6.Size = new System.Drawing.Size(311, 95);
            tableLayoutPanel6.TabIndex = 0;
            // 
            // btnUserAccess
            // 
            btnUserAccess.Location = new System.Drawing.Point(8, 3);
            btnUserAccess.Name = "btnUserAccess";
            markerProvider1.SetNoteLinkText(btnUserAccess, "");
            markerProvider1.SetNoteText(btnUserAccess, "");
            btnUserAccess.Size = new System.Drawing.Size(120, 23);
            btnUserAccess.TabIndex = 2;
            btnUserAccess.Text = "Benutzerzugriff";
            btnUserAccess.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel7.Controls.Add(extendedLabel3, 0, 0);
            tableLayoutPanel7.Controls.Add(txtProfileName, 1, 0);
            tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel7.Size = new System.Drawing.Size(311, 25);
            tableLayoutPanel7.TabIndex = 6;
            // 
            // extendedLabel3
            // 
            extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            extendedLabel3.Location = new System.Drawing.Point(0, 0);
            extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            extendedLabel3.Name = "extendedLabel3";
            extendedLabel3.Size = new System.Drawing.Size(90, 25);
            extendedLabel3.TabIndex = 0;
            extendedLabel3.Text = "Profilname:";
            extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtProfileName
            // 
            txtProfileName.Caption = "";
            txtProfileName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            txtProfileName.Location = new System.Drawing.Point(113, 3);
            markerProvider1.SetMandatory(txtProfileName, true);
            txtProfileName.Name = "txtProfileName";
            markerProvider1.SetNoteLinkText(txtProfileName, "");
            markerProvider1.SetNoteText(txtProfileName, "");
            txtProfileName.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            txtProfileName.Size = new System.Drawing.Size(180, 22);
            txtProfileName.TabIndex = 1;
            txtProfileName.TextChanged += new System.EventHandler(txtProfileName_TextChanged);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tableLayoutPanel1.Controls.Add(lnkAddProfile, 1, 0);
            tableLayoutPanel1.Controls.Add(grdProfilesAdd, 1, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(652, 432);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // lnkAddProfile
            // 
            lnkAddProfile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lnkAddProfile.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
            lnkAddProfile.HintContent = null;
            lnkAddProfile.Location = new System.Drawing.Point(10, 6);
            lnkAddProfile.Margin = new System.Windows.Forms.Padding(0);
            lnkAddProfile.Name = "lnkAddProfile";
            lnkAddProfile.Size = new System.Drawing.Size(108, 19);
            lnkAddProfile.TabIndex = 0;
            lnkAddProfile.TextContent = "Profil anlegen";
            lnkAddProfile.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkAddProfile.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            lnkAddProfile.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            lnkAddProfile.UseDefaultImageContent = true;
            // 
            // grdProfilesAdd
            // 
            grdProfilesAdd.ActiveCell = null;
            grdProfilesAdd.ActiveRow = null;
            grdProfilesAdd.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Default;
            grdProfilesAdd.BodyContextMenuKey = null;
            grdProfilesAdd.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Synchronous;
            grdProfilesAdd.CommandBarHost = null;
            grdProfilesAdd.DefaultSettings = null;
            grdProfilesAdd.DefaultSettingsContextKey = null;
            grdProfilesAdd.DeferredCalculationsEnabled = false;
            grdProfilesAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            grdProfilesAdd.GotoSearchStrategy = null;
            grdProfilesAdd.GridSettingsChanged = false;
            grdProfilesAdd.GroupByRowContextMenuKey = null;
            grdProfilesAdd.HeaderContextMenuKey = null;
            grdProfilesAdd.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            grdProfilesAdd.Key = null;
            grdProfilesAdd.Location = new System.Drawing.Point(13, 28);
            grdProfilesAdd.Name = "grdProfilesAdd";
            grdProfilesAdd.NoDataPrompt = "Keine Daten vorhanden";
            grdProfilesAdd.OwnerWorkItem = null;
            grdProfilesAdd.PrintTorderelIcon = false;
            grdProfilesAdd.PrintFooter = false;
            grdProfilesAdd.PrintHeader = false;
            grdProfilesAdd.PrintOrientationLandscape = false;
            grdProfilesAdd.ResetColumnCaption = true;
            grdProfilesAdd.SelectedValue = null;
            grdProfilesAdd.SimpleSearchProvider = null;
            grdProfilesAdd.SingleBand = true;
            grdProfilesAdd.Size = new System.Drawing.Size(626, 129);
            grdProfilesAdd.TabIndex = 1;
            grdProfilesAdd.UniversalLayoutGridSettings = null;
            grdProfilesAdd.UniversalLayoutGridSettingsContext = null;
            grdProfilesAdd.UseCalcManager = false;
            grdProfilesAdd.UseDefaultColors = true;
            grdProfilesAdd.ValueMember = null;
            grdProfilesAdd.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(grdProfilesAdd_SelectionChanged);
            // 
            // markerProvider1
            // 
            markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(0, 0, 255);
            markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(0, 128, 0);
            // 
            // errorProvider1
            // 
            errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            errorProvider1.RightToLeft = true;
            // 
            // OfficeIntegrationStandardAddTabView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            Controls.Add(tableLayoutPanel1);
            Name = "OfficeIntegrationStandardAddTabView";
            Size = new System.Drawing.Size(652, 432);
            VisibleChanged += new System.EventHandler(OfficeIntegrationStandardAddTabView_VisibleChanged);
            tableLayoutPanel3.ResumeLayout(false);
            grpArchiveMask.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            grpOptions.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            grpOthers.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)markerProvider1).EndInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
#pragma warning restore CS1591
