/*
 * Shows the query search profiles as a grid and binds the selected profile's name, document
 * definition and search mask to the detail fields beneath it. OnLoad fills the grid, the
 * definition list and the grid's context menu, then binds the detail fields through one shared
 * BindingSource. The controller raises named PropertyChanged events, and
 * Controller_PropertyChanged reacts by reloading the grid, moving the selection or refreshing
 * error marks. The grid's selection handler stores the chosen profile in the work item state and
 * shows the profile's recorded errors next to the matching fields. Leaving the name field checks
 * it for emptiness and duplicates and moves add-entries from the old name to the edited profile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.Framework;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ActionModel;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardQueryTabView")]
    public partial class OfficeIntegrationStandardQueryTabView : UserControl
    {
        /// <summary>
        /// Single binding target shared by the name, definition and mask fields, so repointing its
        /// DataSource switches all three to another profile at once.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// Last accepted profile name, used by txtProfileName_Leave to find the add-entries that
        /// still refer to the profile under its previous name.
        /// </summary>
        private string oldProfileName = string.Empty;
        private OfficeIntegrationStandardController controller;
        /// <summary>
        /// Grid index of the last row the user selected; after a delete it decides which
        /// neighbouring row gets selected.
        /// </summary>
        private int selectedRowIndex;
        /// <summary>
        /// True only while a delete is being handled, so the selection changes made then do not
        /// overwrite selectedRowIndex.
        /// </summary>
        private bool removeMode;


        public OfficeIntegrationStandardQueryTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>
        /// The controller.
        /// </value>
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get { return controller; }
            set
            {
                // The view's reactions to the controller all run through this subscription, so
                // setting the controller is what wires the view to it.
                controller = value;
                controller.PropertyChanged += Controller_PropertyChanged;
            }
        }

        /// <summary>
        /// Initiates this instance.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The grid shows the controller's list directly, and FormatGrid then lays out its
            // columns by the list-presentation type.
            grdProfilesQuery.DataSource = Controller.OiProfileQueryList;

            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesQuery, typeof(OiProfileBaseListPresentation));

            // mark any invalid profiles as not usable and update the grid display
            GetValidation();

            // Materialised as a list so the forbidden entries can be removed before it becomes the
            // combo's data source.
            IList<string> ddcList = Controller.WorkItem.Services.Get<ISaperionAccessController>().GetDdcList().ToList();
            if (Controller.WorkItem.Services.Get<IDmsDataManger>().IsBo())
            {
                //Bei Bundesoberbehörden sind Archiv, Beleg und EM DDC'S verboten. Daher müssen sie am Anfang entfernt werden
                _ = ddcList.Remove("I_ARCHIV");
                _ = ddcList.Remove("I_BELEG");
                _ = ddcList.Remove("I_EMAIL");
            }

            // The handler is detached while the list is assigned, because assigning a DataSource
            // raises SelectedValueChanged; the masks then load once the Ddc binding in SetBindings
            // selects a definition.
            cmbDefinition.SelectedValueChanged -= cmbDefinition_SelectedValueChanged;
            cmbDefinition.DataSource = ddcList;
            cmbDefinition.SelectedValueChanged += cmbDefinition_SelectedValueChanged;

            // The add link and the user-access button fire named actions; a missing action source
            // leaves the control without a binding.
            ActionSource source = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileQuery");
            source?.AddNewActionTargetBinding(lnkAddProfile, "LinkClicked");

            source = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationQueryUserAccess");
            source?.AddNewActionTargetBinding(btnUserAccess, "Click");

            // The context menu with the delete command is only built when the grid's handle
            // already exists.
            if (grdProfilesQuery.Created)
            {
                grdProfilesQuery.OwnerWorkItem = Controller.WorkItem;
                ICommandBarControlTemplate bodyContextMenu = grdProfilesQuery.CommandBarHost.AddNewControlTemplate("bodyContextMenu", "bodyContextMenu", CommandBarControlTemplateStyle.Menu);
                ICommandBarControlTemplate commandBarButton = grdProfilesQuery.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileQuery", "Löschen", CommandBarControlTemplateStyle.Button);

                bodyContextMenu.AddControlTemplate(commandBarButton);

                grdProfilesQuery.BodyContextMenuKey = "bodyContextMenu";
            }

            // Selecting the first row raises SelectionChanged, which stores that profile as the
            // selected item before it is bound below.
            if (grdProfilesQuery.GetRows(0).Count > 0)
            {
                grdProfilesQuery.GetRows(0)[0].Selected = true;
            }

            if (Controller.OiProfileQuerySelectedItem != null)
            {
                bindingSource.DataSource = Controller.OiProfileQuerySelectedItem;
                SetBindings();

                // Seeds oldProfileName with the bound name so the first rename can be traced back.
                oldProfileName = txtProfileName.Text;
            }

            grdProfilesQuery.Focus();
        }

        /// <summary>
        /// Marks invalid profiles for the user to view on the UI.
        /// </summary>
        private void GetValidation()
        {
            // For each row, shows the error image only when the profile is listed as invalid and
            // its usage state is UsableLimited; all other rows have their image cleared.
            foreach (GridRow gridRow in grdProfilesQuery.GetRows(0))
            {
                OiProfileQuery profile = gridRow.BindedObject as OiProfileQuery;
                // Compares by reference, so a profile counts as invalid only if that same object
                // is a value in InvalidProfileList.
                if (Controller.InvalidProfileList.Where(w => w.Value == profile).Any())
                {
                    if (profile != null && profile.Status?.UsageState == OiProfileUseageState.UsableLimited)
                    {
                        // The Image column is made visible and styled the first time an invalid
                        // profile turns up.
                        GridColumn imageColumn = grdProfilesQuery.GetColumn(0, "Image");
                        if (!imageColumn.Visible)
                        {
                            imageColumn.Visible = true;
                            imageColumn.DisplayIndex = 0;
                            imageColumn.Caption = "";
                            imageColumn.Width = 30;
                            imageColumn.ColumnStyle = GridColumnStyle.Image;
                        }

                        foreach (GridCell gridCell in grdProfilesQuery.GetCells(gridRow))
                        {
                            if (gridCell.ColumnKey == "Image")
                            {
                                // The image is set on the bound profile rather than on the cell,
                                // so the grid shows it through the row's data.
                                profile.Image = ResourcesConfiguration.FI_Fehler_16x16;
                                gridCell.ImageAlignment = Alignment.MiddleCenter;
                                gridCell.ImageVAlignment = VerticalAlignment.Middle;
                            }
                        }
                    }
                }
                else
                {
                    GridColumn imageColumn = grdProfilesQuery.GetColumn(0, "Image");
                    if (!imageColumn.Visible)
                    {
                        imageColumn.Visible = false;
                        imageColumn.DisplayIndex = 0;
                        imageColumn.Caption = "";
                        imageColumn.Width = 30;
                        imageColumn.ColumnStyle = GridColumnStyle.Image;
                    }

                    foreach (GridCell gridCell in grdProfilesQuery.GetCells(gridRow))
                    {
                        if (gridCell.ColumnKey == "Image")
                        {
                            if (profile != null)
                            {
                                profile.Image = null;
                            }

                            gridCell.ImageAlignment = Alignment.MiddleCenter;
                            gridCell.ImageVAlignment = VerticalAlignment.Middle;
                        }
                    }
                }
            }

            // A refresh is needed so the image changes made on bound objects become visible.
            grdProfilesQuery.Refresh();
        }

        /// <summary>
        /// Handles the SelectedValueChanged event of the ComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmbDefinition_SelectedValueChanged(object sender, EventArgs e)
        {
            // Runs only when a definition is selected; an empty or null selection leaves the mask
            // list as it was.
            if (!string.IsNullOrEmpty(cmbDefinition.SelectedValue?.ToString()))
            {
                string[] maskList;
                // The I_ARCHIV and I_KAMMER definitions take their masks from the archive mask
                // list; every other definition uses the other mask list.
                if (cmbDefinition.SelectedValue.ToString() == "I_ARCHIV" || cmbDefinition.SelectedValue.ToString() == "I_KAMMER")
                {
                    Task<string[]> task = Controller.WorkItem.State["PeldeRel.Configuration.OiArchiveMasks"] as Task<string[]>;
                    // Result blocks until the loading task has finished; if the state entry is
                    // missing or not a Task<string[]>, maskList stays null and the mask combo is
                    // emptied.
                    maskList = task?.Result;
                }
                else
                {
                    Task<string[]> task = Controller.WorkItem.State["PeldeRel.Configuration.OiRecordQMasks"] as Task<string[]>;
                    maskList = task?.Result;
                }

                // The mask binding is removed before the data source is swapped and added again
                // afterwards, so the new list does not write a changed selection into the
                // profile's Mask.
                cmbQueryMask.DataBindings.Clear();

                // Keeps only masks containing "SUCHE" and sorts them; for example, B_SUCHE,
                // A_EDIT, A_SUCHE become A_SUCHE, B_SUCHE.
                IEnumerable<string> sortedItems = maskList != null ? (from s in maskList.Where((item) => item.Contains("SUCHE")) orderby s ascending select s) : null;

                cmbQueryMask.DataSource = sortedItems != null ? sortedItems.ToList() : null;

                cmbQueryMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        /// <summary>
        /// Sets the bindings.
        /// </summary>
        private void SetBindings()
        {
            // Each field is bound with OnPropertyChanged, so edits reach the bound profile at once
            // rather than on validation; clearing first avoids double bindings when called again.
            txtProfileName.DataBindings.Clear();
            txtProfileName.DataBindings.Add(new Binding("Text", bindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbDefinition.DataBindings.Clear();
            cmbDefinition.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Ddc", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbQueryMask.DataBindings.Clear();
            cmbQueryMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Handles the SelectionChanged event of the grdProfilesQuery control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Torderel.Framework.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void grdProfilesQuery_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes that contain no rows keep the previous state and only refresh the
            // error marks.
            if (e.Selection.Rows.Count > 0)
            {
                // The selected profile is published through the work item state, where the
                // controller can read it.
                Controller.WorkItem.State["PeldeRel.Configuration.OiProfileQuerySelectedItem"] = e.Selection.Rows[0].BindedObject as OiProfileQuery;
                if (!removeMode)
                {
                    // During a delete the row indices shift, so the index saved before the delete
                    // is kept.
                    selectedRowIndex = e.Selection.Rows[0].Index;
                }

                oldProfileName = txtProfileName.Text;
            }

            // Error keys have the form "Field;Rest"; for example, "Mask;X" splits into two parts
            // and marks the mask combo. Keys with any other number of parts are ignored.
            errorProvider1.Clear();
            if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileQuerySelectedItem))
            {
                foreach (KeyValuePair<string, OiProfileBase> keyValuePair in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileQuerySelectedItem))
                {
                    string[] splitError = keyValuePair.Key.Split(';');
                    if (splitError.Length == 2)
                    {
                        if (splitError[0] == "Ddc")
                        {
                            errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                        }

                        if (splitError[0] == "Mask")
                        {
                            errorProvider1.SetError(cmbQueryMask, ".Abfragemaske ist ein Pflichtfeld");
                        }

                        if (splitError[0] == "Name")
                        {
                            errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Controller control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // List, add and remove events are only handled while the view has an active control;
            // reset and validation events are always handled.
            if (!(ActiveControl is null))
            {
                if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileQueryList")
                {
                    grdProfilesQuery.DataSource = Controller.OiProfileQueryList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesQuery, typeof(OiProfileBaseListPresentation));
                }

                // Selecting the first row and then the last makes the selection move, so the last
                // row, the new profile, ends up selected even if it was already selected.
                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAdded")
                {
                    if (grdProfilesQuery.GetRows(0).Count > 0)
                    {
                        grdProfilesQuery.GetRows(0)[0].Selected = true;
                        grdProfilesQuery.GetRows(0)[grdProfilesQuery.GetRows(0).Count - 1].Selected = true;
                    }
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileRemove")
                {
                    // Set before the grid is reloaded because the selections made below raise
                    // SelectionChanged, which must not replace selectedRowIndex.
                    removeMode = true;
                    grdProfilesQuery.DataSource = Controller.OiProfileQueryList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesQuery, typeof(OiProfileBaseListPresentation));
                    if (grdProfilesQuery.GetRows(0).Count > 0)
                    {
                        grdProfilesQuery.GetRows(0)[0].Selected = true;
                    }

                    // With more than one row left, selects the row above the deleted one. For
                    // example, deleting index 3 selects index 2; deleting index 0 selects index 0
                    // again.
                    if (grdProfilesQuery.GetRows(0).Count > 1)
                    {
                        if (selectedRowIndex > 0)
                        {
                            try
                            {
                                grdProfilesQuery.GetRows(0)[selectedRowIndex - 1].Selected = true;
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                // If the row above no longer exists, the last row is selected
                                // instead.
                                grdProfilesQuery.GetRows(0)[grdProfilesQuery.GetRows(0).Count - 1].Selected = true;
                            }
                        }
                        else
                        {
                            grdProfilesQuery.GetRows(0)[0].Selected = true;
                        }
                    }

                    removeMode = false;
                }

                // Rebinds the detail fields to whatever the controller now reports as the selected
                // profile.
                bindingSource.DataSource = Controller.OiProfileQuerySelectedItem;
                grdProfilesQuery.Focus();
            }

            // A reset reloads the list and selects the first row, but only rebinds the fields when
            // the list is not empty.
            if (e.PropertyName == "PeldeRel.Configuration.OiProfileReset")
            {
                grdProfilesQuery.DataSource = Controller.OiProfileQueryList;
                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesQuery, typeof(OiProfileBaseListPresentation));
                if (grdProfilesQuery.GetRows(0).Count > 0)
                {
                    grdProfilesQuery.GetRows(0)[0].Selected = true;
                    bindingSource.DataSource = Controller.OiProfileQuerySelectedItem;
                    grdProfilesQuery.Focus();
                }
            }

            // After the invalid list changes, the grid images and the error marks of the selected
            // profile are rebuilt the same way as on selection.
            if (e.PropertyName == "PeldeRel.InvalidProfileList")
            {
                GetValidation();

                errorProvider1.Clear();
                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileQuerySelectedItem))
                {
                    foreach (KeyValuePair<string, OiProfileBase> keyValuePair in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileQuerySelectedItem))
                    {
                        string[] splitError = keyValuePair.Key.Split(';');
                        if (splitError.Length == 2)
                        {
                            if (splitError[0] == "Ddc")
                            {
                                errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                            }

                            if (splitError[0] == "Mask")
                            {
                                errorProvider1.SetError(cmbQueryMask, ".Abfragemaske ist ein Pflichtfeld");
                            }

                            if (splitError[0] == "Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Leave event of the txtProfileName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void txtProfileName_Leave(object sender, EventArgs e)
        {
            // An empty name only gets an error mark; the duplicate check and relinking below still
            // run.
            if (string.IsNullOrWhiteSpace(txtProfileName.Text))
            {
                errorProvider1.SetError(txtProfileName, ".Das Feld Profilname ist ein Pflichtfeld");
            }

            // A name is a duplicate when another profile object in the list has the same name
            // (case-sensitive); each such match shows the message again.
            bool uniqueFlag = true;
            foreach (OiProfileQuery profile in Controller.OiProfileQueryList)
            {
                if (profile.Name == txtProfileName.Text && profile != Controller.OiProfileQuerySelectedItem)
                {
                    Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90050");
                    errorProvider1.SetError(txtProfileName, ".Der Profilname ist bereits vergeben");
                    uniqueFlag = false;
                }
            }

            // Add-entries whose query profile still has the last accepted name are pointed at the
            // currently selected profile object.
            foreach (OiProfileAdd oiProfileAdd in Controller.OiProfileAddList)
            {
                if (oiProfileAdd.QueryProfile?.Name == oldProfileName)
                {
                    oiProfileAdd.QueryProfile = Controller.OiProfileQuerySelectedItem;
                }
            }

            // oldProfileName only moves on for a unique name, so after a rejected duplicate the
            // next check still matches entries by the last accepted name.
            if (uniqueFlag)
            {
                oldProfileName = txtProfileName.Text;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the error provider and image list created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
