/*
 * Lists the archiving profiles in a grid and binds the selected profile's fields to the detail
 * controls below it. The controller owns the profile list, the selected profile and the list of
 * invalid profiles, and it announces changes through PropertyChanged. Controller_PropertyChanged
 * answers those notifications by rebinding the grid, moving the selection or refreshing the error
 * markers. The controller must be assigned before OnLoad runs, because loading reads the
 * definition list, the grid data and the command bindings through it. Selecting a row, leaving the
 * name box and changing the definition each update shared state: the work item state,
 * oldProfileName and the index mask list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using System.Threading.Tasks;
using System.Linq;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    /// <summary>
    /// Stellt View der Archivierungs-Profile dar.
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardArchiveTabView")]
    public class OfficeIntegrationStandardArchiveTabView : UserControl
    {
        /// <summary>
        /// Holds the selected profile; every detail control binds to it through SetBindings, so
        /// repointing DataSource switches all fields at once.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// Name the selected profile had before the current edit; txtProfileName_Leave uses it to
        /// find OiProfileAdd entries that still refer to the profile.
        /// </summary>
        private string oldProfileName = string.Empty;
        /// <summary>
        /// Wraps Controller.OiProfileArchivesList for the grid, so list refreshes only need to swap
        /// its DataSource.
        /// </summary>
        private readonly BindingSource gridBindingSource = new BindingSource();

        private OfficeIntegrationStandardController controller;
        /// <summary>
        /// Index of the last row the user selected; after a delete it decides which neighbouring
        /// row gets the selection.
        /// </summary>
        private int selectedRowIndex;
        /// <summary>
        /// True only while the OiProfileRemove branch moves the selection, so that the
        /// SelectionChanged it causes leaves selectedRowIndex untouched.
        /// </summary>
        private bool removeMode;
        /// <summary>
        /// Definition names offered in cmbDefinition, possibly shortened in OnLoad.
        /// </summary>
        private IList<string> ddclist;

        public OfficeIntegrationStandardArchiveTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter is the only place the view subscribes to the controller's notifications.
        /// </summary>
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
                // Each assignment adds one more handler, so assigning twice makes every
                // notification run Controller_PropertyChanged twice.
                controller.PropertyChanged += Controller_PropertyChanged;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // ToList makes a list that belongs to this view, so the removals below do not touch
            // the service's result.
            ddclist = Controller.WorkItem.Services.Get<ISaperionAccessController>().GetDdcList().ToList();
            // When IsBo is true, three definitions are removed before the list reaches the combo
            // box.
            if (Controller.WorkItem.Services.Get<IDmsDataManger>().IsBo())
            {
                ddclist.Remove("I_ARCHIV");
                ddclist.Remove("I_BELEG");
                ddclist.Remove("I_EMAIL");
            }

            // The handler is detached while DataSource is assigned, so filling the list does not
            // load index masks before the profile bindings exist; it is reattached right after.
            cmbDefinition.SelectedValueChanged -= this.cmbDefinition_SelectedValueChanged;
            cmbDefinition.DataSource = ddclist;
            cmbDefinition.SelectedValueChanged += this.cmbDefinition_SelectedValueChanged;

            gridBindingSource.DataSource = Controller.OiProfileArchivesList;
            grdProfilesArchive.DataSource = gridBindingSource;

            // Formats the grid's columns; GetValidation below depends on the "Image" column this
            // provides.
            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesArchive, typeof(OiProfileArchiveListPresentation));

            GetValidation();

            // commands
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchive")?.AddNewActionTargetBinding(lnkAddProfile, "LinkClicked");
            // The null-conditional calls leave a control without a command, and raise no error,
            // when its action source is not registered.
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationOpenFieldMapping")?.AddNewActionTargetBinding(btnFieldClassification, "Click");
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationArchiveUserAccess")?.AddNewActionTargetBinding(btnUserAccess, "Click");

            // The context menu with delete and copy is built only if the grid's handle exists;
            // OwnerWorkItem is set first.
            if (grdProfilesArchive.Created)
            {
                grdProfilesArchive.OwnerWorkItem = Controller.WorkItem;

                string menuKey = "bodyContextMenu";
                ICommandBarControlTemplate bodyCommands = grdProfilesArchive.CommandBarHost.AddNewControlTemplate(menuKey, menuKey, CommandBarControlTemplateStyle.PopupMenu);

                ICommandBarControlTemplate removeCommand = grdProfilesArchive.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchive", "Löschen", CommandBarControlTemplateStyle.Button);
                ICommandBarControlTemplate copyCommand = grdProfilesArchive.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchive", "Kopieren", CommandBarControlTemplateStyle.Button);

                bodyCommands.AddControlTemplate(removeCommand);
                bodyCommands.AddControlTemplate(copyCommand);

                // The grid shows the popup template stored under this key when the row body is
                // right-clicked.
                grdProfilesArchive.BodyContextMenuKey = menuKey;
            }

            // Die erste Zeile im Grid soll markiert sein.
            if (grdProfilesArchive.GetRows(0).Count > 0)
            {
                grdProfilesArchive.GetRows(0)[0].Selected = true;
            }

            // Detail bindings are made only when a profile is selected; oldProfileName is read
            // after SetBindings has filled the text box from that profile.
            if (Controller.OiProfileArchiveSelectedItem != null)
            {
                bindingSource.DataSource = Controller.OiProfileArchiveSelectedItem;
                SetBindings();
                oldProfileName = txtProfileName.Text;
            }
        }

        /// <summary>
        /// Walks every grid row and looks for the row's profile among the values of
        /// InvalidProfileList. Only invalid profiles whose status is InvalidFieldMapping get the
        /// error image; profiles that are invalid for another reason, and valid ones, get their
        /// Image cleared. The image lives on the bound profile's Image property and the cell only
        /// sets its alignment, so the grid is refreshed at the end.
        /// </summary>
        private void GetValidation()
        {
            foreach (GridRow row in grdProfilesArchive.GetRows(0))
            {
                var profile = row.BindedObject as OiProfileArchive;
                if (Controller.InvalidProfileList.Where((KeyValuePair<string, OiProfileBase> w) => w.Value == profile).Any())
                {
                    if (profile?.Status?.UsageState == OiProfileUseageState.InvalidFieldMapping)
                    {
                        // The first time an error is found, the image column is made visible as a
                        // narrow, read-only first column.
                        GridColumn imageColumn = grdProfilesArchive.GetColumn(0, "Image");
                        if (!imageColumn.Visible)
                        {
                            imageColumn.Visible = true;
                            imageColumn.DisplayIndex = 0;
                            imageColumn.Caption = "";
                            imageColumn.Width = 30;
                            imageColumn.ColumnStyle = GridColumnStyle.Image | GridColumnStyle.ReadOnly;
                        }

                        foreach (GridCell cell in grdProfilesArchive.GetCells(row))
                        {
                            if (cell.ColumnKey == "Image")
                            {
                                profile.Image = ResourcesConfiguration.FI_Fehler_16x16;
                                cell.ImageAlignment = Alignment.Center;
                                cell.ImageVAlignment = VerticalAlignment.Middle;
                            }
                        }
                    }
                }
                else
                {
                    GridColumn imageColumn = grdProfilesArchive.GetColumn(0, "Image");
                    if (!imageColumn.Visible)
                    {
                        imageColumn.Visible = false;
                        imageColumn.DisplayIndex = 0;
                        imageColumn.Caption = "";
                        imageColumn.Width = 30;
                        imageColumn.ColumnStyle = GridColumnStyle.Image | GridColumnStyle.ReadOnly;
                    }

                    foreach (GridCell cell in grdProfilesArchive.GetCells(row))
                    {
                        if (cell.ColumnKey == "Image")
                        {
                            // The as-cast gives null when a row is not bound to an
                            // OiProfileArchive, so the clearing is skipped for such rows.
                            if (profile != null)
                            {
                                profile.Image = null;
                            }
                            cell.ImageAlignment = Alignment.Center;
                            cell.ImageVAlignment = VerticalAlignment.Middle;
                        }
                    }
                }
            }

            grdProfilesArchive.Refresh();
        }

        /// <summary>
        /// Each binding is cleared before it is added, because WinForms refuses a second binding to
        /// the same control property; this keeps repeated calls safe. OnPropertyChanged writes
        /// every keystroke or click straight into the profile.
        /// </summary>
        private void SetBindings()
        {
            // Textbox Profilname
            txtProfileName.DataBindings.Clear();
            txtProfileName.DataBindings.Add(new Binding("Text", bindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

            // Combobox ddclist (Definitionsliste)
            cmbDefinition.DataBindings.Clear();
            // The combo box shows the profile's Ddc only if that value is one of the entries in
            // ddclist.
            cmbDefinition.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Ddc", true, DataSourceUpdateMode.OnPropertyChanged));

            // Combobox Indexmaskenliste
            cmbIndexMask.DataBindings.Clear();
            cmbIndexMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));

            // Checkbox Indexmaske verbergen
            chkArchiveHideIndexMask.DataBindings.Clear();
            chkArchiveHideIndexMask.DataBindings.Add(new Binding("Checked", bindingSource, "HideMask", true, DataSourceUpdateMode.OnPropertyChanged));

            // Checkbox Bei Erfolg schließen
            chkBySuccessClose.DataBindings.Clear();
            chkBySuccessClose.DataBindings.Add(new Binding("Checked", bindingSource, "ArchiveAndClose", true, DataSourceUpdateMode.OnPropertyChanged));

            // Checkbox Indexmaske verbergen
            chkRevisionHideIndexMask.DataBindings.Clear();
            chkRevisionHideIndexMask.DataBindings.Add(new Binding("Checked", bindingSource, "HideRevisionMask", true, DataSourceUpdateMode.OnPropertyChanged));

            // Checkbox Kommentar verbergen
            chkRevisionHideComment.DataBindings.Clear();
            chkRevisionHideComment.DataBindings.Add(new Binding("Checked", bindingSource, "HideRevisionComment", true, DataSourceUpdateMode.OnPropertyChanged));

            // Textfeld Standard-Kommentar
            txtDefaultComment.DataBindings.Clear();
            txtDefaultComment.DataBindings.Add(new Binding("Text", bindingSource, "DefaultComment", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Picks the mask source from the definition: I_ARCHIV and I_KAMMER read the OiArchiveMasks
        /// task from the work item state, and every other definition reads OiRecordQMasks. Result
        /// waits until the task has finished. If the state entry is missing or is not a
        /// Task&lt;string[]&gt;, masks is null and the mask list becomes empty.
        /// </summary>
        private void cmbDefinition_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbDefinition.SelectedValue?.ToString()))
            {
                string[] masks;
                if (cmbDefinition.SelectedValue.ToString() == "I_ARCHIV" || cmbDefinition.SelectedValue.ToString() == "I_KAMMER")
                {
                    masks = (Controller.WorkItem.State["PeldeRel.Configuration.OiArchiveMasks"] as Task<string[]>)?.Result;
                }
                else
                { 
                    masks = (Controller.WorkItem.State["PeldeRel.Configuration.OiRecordQMasks"] as Task<string[]>)?.Result;
                }

                // Keeps only the names containing "ABLAGE", sorted with the default string
                // comparer. For example, {"X_ABLAGE","B_LISTE","A_ABLAGE"} becomes
                // ["A_ABLAGE","X_ABLAGE"].
                var archsiveMasks = masks?.Where((item) => item.Contains("ABLAGE"));

                // The Mask binding is removed while the list is replaced and added again
                // afterwards, so the stored Mask is selected from the new list rather than
                // overwritten by the change of list.
                this.cmbIndexMask.DataBindings.Clear();
                this.cmbIndexMask.DataSource = archsiveMasks?.OrderBy((s) => s).ToList();
                this.cmbIndexMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        /// <summary>
        /// Stores the first selected row's profile in the work item state under the selected-item
        /// key and remembers its index unless a delete is in progress. It then redraws the
        /// required-field errors for the selected profile.
        /// </summary>
        private void grdProfilesArchive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Selection.Rows.Count > 0)
            {
                Controller.WorkItem.State["PeldeRel.Configuration.OiProfileArchiveSelectedItem"] = e.Selection.Rows[0].BindedObject as OiProfileArchive;
                if (!removeMode)
                {
                    selectedRowIndex = e.Selection.Rows[0].Index;
                }
                oldProfileName = txtProfileName.Text;
            }

            // Clears every marker first, so the previous profile's errors do not stay visible.
            errorProvider1.Clear();

            if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileArchiveSelectedItem))
            {
                foreach (KeyValuePair<string, OiProfileBase> invalidProfile in Controller.InvalidProfileList.Where((KeyValuePair<string, OiProfileBase> w) => w.Value == Controller.OiProfileArchiveSelectedItem))
                {
                    // Keys have the form "field;…"; only keys with exactly two parts count, and
                    // the first part chooses the control. For example, "Mask;X" splits into
                    // ["Mask","X"] and marks cmbIndexMask.
                    var splitKey = invalidProfile.Key.Split(';');
                    if (splitKey.Length == 2)
                    {
                        if (splitKey[0] == "Ddc")
                        {
                            errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                        }
                        if (splitKey[0] == "Mask")
                        {
                            errorProvider1.SetError(cmbIndexMask, ".Indexmaske ist ein Pflichtfeld");
                        }
                        if (splitKey[0] == "Name")
                        {
                            errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list, add and remove branches, the detail rebind and the grid focus run only while a
        /// child control of this view is active. Reset and invalid-list notifications are handled
        /// in every case.
        /// </summary>
        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ActiveControl != null)
            {
                if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileArchiveList")
                {
                    // The grid is reformatted after the data source is swapped, because rebinding
                    // resets its columns.
                    gridBindingSource.ResetBindings(false);
                    gridBindingSource.DataSource = Controller.OiProfileArchivesList;

                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesArchive, typeof(OiProfileArchiveListPresentation));
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAdded" && grdProfilesArchive.GetRows(0).Count > 0)
                {
                    // Selecting the first row and then the last leaves the selection on the last
                    // row; with one row, both select the same row.
                    grdProfilesArchive.GetRows(0)[0].Selected = true;    // den Focus auf den Anfang setzen
                    grdProfilesArchive.GetRows(0)[grdProfilesArchive.GetRows(0).Count - 1].Selected = true; // den Focus auf das Ende setzen
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileRemove")
                {
                    // The guard stops the SelectionChanged raised below from overwriting
                    // selectedRowIndex. For example, index 3 selects row 2, and index 0 selects
                    // row 0. If index-1 is beyond the remaining rows, the last row is selected.
                    // Nothing is selected when one row or none remains.
                    removeMode = true;
                    if (grdProfilesArchive.GetRows(0).Count > 1)
                    {
                        if (selectedRowIndex > 0)
                        {
                            try
                            {
                                grdProfilesArchive.GetRows(0)[selectedRowIndex - 1].Selected = true;    // den Focus zweile zuvor setzen
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                grdProfilesArchive.GetRows(0)[grdProfilesArchive.GetRows(0).Count - 1].Selected = true;    // den Focus auf ende setzen
                            }
                        }
                        else
                        {
                            grdProfilesArchive.GetRows(0)[0].Selected = true;   // set the focus to the beginning
                        }
                    }
                    removeMode = false;
                }

                // The detail controls follow whichever profile the controller now reports as
                // selected.
                bindingSource.DataSource = Controller.OiProfileArchiveSelectedItem;
                grdProfilesArchive.Focus();
            }

            // Rebinds the grid to the controller's list and, if any rows exist, selects the first
            // one and rebinds the details to the selected profile.
            if (e.PropertyName == "PeldeRel.Configuration.OiProfileReset")
            {
                gridBindingSource.ResetBindings(false);
                gridBindingSource.DataSource = Controller.OiProfileArchivesList;

                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesArchive, typeof(OiProfileArchiveListPresentation));

                if (grdProfilesArchive.GetRows(0).Count > 0)
                {
                    // Die erste Zeile im Grid soll markiert sein.
                    grdProfilesArchive.GetRows(0)[0].Selected = true;

                    bindingSource.DataSource = Controller.OiProfileArchiveSelectedItem;
                    grdProfilesArchive.Focus();
                }
            }

            if (e.PropertyName == "PeldeRel.InvalidProfileList")
            {
                // Redraws the row error images, then repeats the required-field markers exactly as
                // the selection handler does.
                GetValidation();

                errorProvider1.Clear();
                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileArchiveSelectedItem))
                {
                    foreach (KeyValuePair<string, OiProfileBase> invalidProfile in Controller.InvalidProfileList.Where((KeyValuePair<string, OiProfileBase> w) => w.Value == Controller.OiProfileArchiveSelectedItem))
                    {
                        var splitKey = invalidProfile.Key.Split(';');
                        if (splitKey.Length == 2)
                        {
                            if (splitKey[0] == "Ddc")
                            {
                                errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                            }
                            if (splitKey[0] == "Mask")
                            {
                                errorProvider1.SetError(cmbIndexMask, ".Indexmaske ist ein Pflichtfeld");
                            }
                            if (splitKey[0] == "Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when focus leaves the name box. Flags an empty or whitespace name, and flags a name
        /// already used by any other profile; the reference check skips the selected profile
        /// itself, since its Name already holds the typed text through the binding.
        /// </summary>
        private void txtProfileName_Leave(object sender, EventArgs e)
        {
            errorProvider1.Clear();

            if (string.IsNullOrWhiteSpace(txtProfileName.Text))
            {
                errorProvider1.SetError(txtProfileName, ".Das Feld Profilname ist ein Pflichtfeld");
            }

            bool nameNoneExist = true;
            foreach (OiProfileArchive profile in Controller.OiProfileArchivesList)
            {
                if (profile.Name == txtProfileName.Text && !ReferenceEquals(profile, Controller.OiProfileArchiveSelectedItem))
                {
                    // Shows message DMS90050 for each duplicate found; the loop keeps going, so
                    // several duplicates show the message several times.
                    Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90050");
                    errorProvider1.SetError(txtProfileName, ".Der Profilname ist bereits vergeben");
                    nameNoneExist = false;
                }
            }

            // Repoints OiProfileAdd entries that refer to a profile named oldProfileName. For
            // example, after renaming "A" to "B", the entries whose ArchiveProfile is named "A"
            // now reference the selected profile.
            foreach (OiProfileAdd profileAdd in Controller.OiProfileAddList)
            {
                if (profileAdd.ArchiveProfile?.Name == oldProfileName)
                {
                    profileAdd.ArchiveProfile = Controller.OiProfileArchiveSelectedItem;
                }
            }

            // oldProfileName moves to the new name only when no duplicate was found, so a rejected
            // name is not remembered.
            if (nameNoneExist)
            {
                oldProfileName = txtProfileName.Text;
            }
        }

        /// <summary>
        /// components owns errorProvider1, so disposing it releases the provider; base.Dispose
        /// releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the add link and the grid sit above a two-column panel. The left
        /// column holds the name row, the index mask, archiving and other-settings groups, and the
        /// revision group spans three rows on the right. It wires the grid's SelectionChanged, the
        /// definition's SelectedValueChanged (which OnLoad detaches and reattaches) and the name
        /// box's Leave. markerProvider1 marks the name, definition and mask as mandatory.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficeIntegrationStandardArchiveTabView));
            this.lnkAddProfile = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.grdProfilesArchive = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.grpOthers = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.chkBySuccessClose = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.btnUserAccess = new System.Windows.Forms.Button();
            this.btnFieldClassification = new System.Windows.Forms.Button();
            this.grpRevision = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel4 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtDefaultComment = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.chkRevisionHideIndexMask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkRevisionHideComment = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.grpArchive = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.chkArchiveHideIndexMask = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.grpIndexMask = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbIndexMask = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.cmbDefinition = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel3 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.txtProfileName = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.markerProvider1 = new Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grpOthers.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.grpRevision.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.grpArchive.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.grpIndexMask.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkAddProfile
            // 
            this.lnkAddProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkAddProfile.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
            this.lnkAddProfile.HintContent = null;
            this.lnkAddProfile.Location = new System.Drawing.Point(10, 6);
            this.lnkAddProfile.Margin = new System.Windows.Forms.Padding(0);
            this.lnkAddProfile.Name = "lnkAddProfile";
            this.lnkAddProfile.Size = new System.Drawing.Size(108, 19);
            this.lnkAddProfile.TabIndex = 0;
            this.lnkAddProfile.TextContent = "Profil anlegen";
            this.lnkAddProfile.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddProfile.TextContentForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddProfile.TextContentHoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.lnkAddProfile.UseDefaultImageContent = true;
            // 
            // grdProfilesArchive
            // 
            this.grdProfilesArchive.ActiveCell = null;
            this.grdProfilesArchive.ActiveRow = null;
            this.grdProfilesArchive.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.None;
            this.grdProfilesArchive.BodyContextMenuKey = null;
            this.grdProfilesArchive.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Asynchronous;
            this.grdProfilesArchive.CommandBarHost = null;
            this.grdProfilesArchive.DefaultSettings = null;
            this.grdProfilesArchive.DefaultSettingsContextKey = null;
            this.grdProfilesArchive.DeferredCalculationsEnabled = false;
            this.grdProfilesArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProfilesArchive.GotoSearchStrategy = null;
            this.grdProfilesArchive.GridSettingsChanged = false;
            this.grdProfilesArchive.GroupByRowContextMenuKey = null;
            this.grdProfilesArchive.HeaderContextMenuKey = null;
            this.grdProfilesArchive.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdProfilesArchive.Key = null;
            this.grdProfilesArchive.Location = new System.Drawing.Point(13, 28);
            this.grdProfilesArchive.Name = "grdProfilesArchive";
            this.grdProfilesArchive.NoDataPrompt = "Keine Daten vorhanden";
            this.grdProfilesArchive.OwnerWorkItem = null;
            this.grdProfilesArchive.PrintTorderelIcon = false;
            this.grdProfilesArchive.PrintFooter = false;
            this.grdProfilesArchive.PrintHeader = false;
            this.grdProfilesArchive.PrintOrientationLandscape = false;
            this.grdProfilesArchive.ReadOnly = false;
            this.grdProfilesArchive.ResetColumnCaption = true;
            this.grdProfilesArchive.SelectedValue = null;
            this.grdProfilesArchive.SimpleSearchProvider = null;
            this.grdProfilesArchive.SingleBand = true;
            this.grdProfilesArchive.Size = new System.Drawing.Size(626, 129);
            this.grdProfilesArchive.TabIndex = 1;
            this.grdProfilesArchive.UniversalLayoutGridSettings = null;
            this.grdProfilesArchive.UniversalLayoutGridSettingsContext = null;
            this.grdProfilesArchive.UseCalcManager = false;
            this.grdProfilesArchive.UseDefaultColors = true;
            this.grdProfilesArchive.ValueMember = null;
            this.grdProfilesArchive.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.grdProfilesArchive_SelectionChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.lnkAddProfile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdProfilesArchive, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.grpOthers, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.grpRevision, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.grpArchive, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.grpIndexMask, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel7, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 160);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(632, 272);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // grpOthers
            // 
            this.grpOthers.Controls.Add(this.tableLayoutPanel6);
            this.grpOthers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOthers.Location = new System.Drawing.Point(0, 140);
            this.grpOthers.Margin = new System.Windows.Forms.Padding(0);
            this.grpOthers.Name = "grpOthers";
            this.grpOthers.Size = new System.Drawing.Size(311, 132);
            this.grpOthers.TabIndex = 4;
            this.grpOthers.Text = "Sonstiges";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel6.Controls.Add(this.chkBySuccessClose, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnUserAccess, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.btnFieldClassification, 2, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(311, 119);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // chkBySuccessClose
            // 
            this.chkBySuccessClose.AutoSize = true;
            this.chkBySuccessClose.Location = new System.Drawing.Point(8, 3);
            this.chkBySuccessClose.Name = "chkBySuccessClose";
            this.chkBySuccessClose.Size = new System.Drawing.Size(119, 17);
            this.chkBySuccessClose.TabIndex = 0;
            this.chkBySuccessClose.Text = "Bei Erfolg schließen";
            this.chkBySuccessClose.UseVisualStyleBackColor = true;
            // 
            // btnUserAccess
            // 
            this.btnUserAccess.Location = new System.Drawing.Point(8, 33);
            this.btnUserAccess.Name = "btnUserAccess";
            this.markerProvider1.SetNoteLinkText(this.btnUserAccess, "");
            this.markerProvider1.SetNoteText(this.btnUserAccess, "");
            this.btnUserAccess.Size = new System.Drawing.Size(120, 23);
            this.btnUserAccess.TabIndex = 2;
            this.btnUserAccess.Text = "Benutzerzugriff";
            this.btnUserAccess.UseVisualStyleBackColor = true;
            // 
            // btnFieldClassification
            // 
            this.btnFieldClassification.Location = new System.Drawing.Point(148, 33);
            this.btnFieldClassification.Name = "btnFieldClassification";
            this.markerProvider1.SetNoteLinkText(this.btnFieldClassification, "");
            this.markerProvider1.SetNoteText(this.btnFieldClassification, "");
            this.btnFieldClassification.Size = new System.Drawing.Size(120, 23);
            this.btnFieldClassification.TabIndex = 1;
            this.btnFieldClassification.Text = "Feldzuordnungen";
            this.btnFieldClassification.UseVisualStyleBackColor = true;
            // 
            // grpRevision
            // 
            this.grpRevision.Controls.Add(this.tableLayoutPanel5);
            this.grpRevision.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpRevision.Location = new System.Drawing.Point(321, 25);
            this.grpRevision.Margin = new System.Windows.Forms.Padding(0);
            this.grpRevision.Name = "grpRevision";
            this.tableLayoutPanel2.SetRowSpan(this.grpRevision, 3);
            this.grpRevision.Size = new System.Drawing.Size(311, 247);
            this.grpRevision.TabIndex = 3;
            this.grpRevision.Text = "Revision";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.extendedLabel4, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.txtDefaultComment, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.chkRevisionHideIndexMask, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.chkRevisionHideComment, 1, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(311, 234);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // extendedLabel4
            // 
            this.extendedLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel4.Location = new System.Drawing.Point(8, 53);
            this.extendedLabel4.Name = "extendedLabel4";
            this.extendedLabel4.Size = new System.Drawing.Size(300, 19);
            this.extendedLabel4.TabIndex = 4;
            this.extendedLabel4.Text = "Standardkommentar:";
            // 
            // txtDefaultComment
            // 
            this.txtDefaultComment.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtDefaultComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDefaultComment.Location = new System.Drawing.Point(8, 78);
            this.txtDefaultComment.MaximumSize = new System.Drawing.Size(0, 118);
            this.txtDefaultComment.Multiline = true;
            this.txtDefaultComment.Name = "txtDefaultComment";
            this.markerProvider1.SetNoteLinkText(this.txtDefaultComment, "");
            this.markerProvider1.SetNoteText(this.txtDefaultComment, "");
            this.txtDefaultComment.Size = new System.Drawing.Size(300, 118);
            this.txtDefaultComment.TabIndex = 3;
            // 
            // chkRevisionHideIndexMask
            // 
            this.chkRevisionHideIndexMask.AutoSize = true;
            this.chkRevisionHideIndexMask.Location = new System.Drawing.Point(8, 3);
            this.chkRevisionHideIndexMask.Name = "chkRevisionHideIndexMask";
            this.chkRevisionHideIndexMask.Size = new System.Drawing.Size(134, 17);
            this.chkRevisionHideIndexMask.TabIndex = 0;
            this.chkRevisionHideIndexMask.Text = "Indexmaske verbergen";
            this.chkRevisionHideIndexMask.UseVisualStyleBackColor = true;
            // 
            // chkRevisionHideComment
            // 
            this.chkRevisionHideComment.AutoSize = true;
            this.chkRevisionHideComment.Location = new System.Drawing.Point(8, 28);
            this.chkRevisionHideComment.Name = "chkRevisionHideComment";
            this.chkRevisionHideComment.Size = new System.Drawing.Size(130, 17);
            this.chkRevisionHideComment.TabIndex = 1;
            this.chkRevisionHideComment.Text = "Kommentar verbergen";
            this.chkRevisionHideComment.UseVisualStyleBackColor = true;
            // 
            // grpArchive
            // 
            this.grpArchive.Controls.Add(this.tableLayoutPanel4);
            this.grpArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpArchive.Location = new System.Drawing.Point(0, 100);
            this.grpArchive.Margin = new System.Windows.Forms.Padding(0);
            this.grpArchive.Name = "grpArchive";
            this.grpArchive.Size = new System.Drawing.Size(311, 40);
            this.grpArchive.TabIndex = 2;
            this.grpArchive.Text = "Archivierung";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.chkArchiveHideIndexMask, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(311, 27);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // chkArchiveHideIndexMask
            // 
            this.chkArchiveHideIndexMask.AutoSize = true;
            this.chkArchiveHideIndexMask.Location = new System.Drawing.Point(8, 3);
            this.chkArchiveHideIndexMask.Name = "chkArchiveHideIndexMask";
            this.chkArchiveHideIndexMask.Size = new System.Drawing.Size(134, 17);
            this.chkArchiveHideIndexMask.TabIndex = 0;
            this.chkArchiveHideIndexMask.Text = "Indexmaske verbergen";
            this.chkArchiveHideIndexMask.UseVisualStyleBackColor = true;
            // 
            // grpIndexMask
            // 
            this.grpIndexMask.Controls.Add(this.tableLayoutPanel3);
            this.grpIndexMask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpIndexMask.Location = new System.Drawing.Point(0, 25);
            this.grpIndexMask.Margin = new System.Windows.Forms.Padding(0);
            this.grpIndexMask.Name = "grpIndexMask";
            this.grpIndexMask.Size = new System.Drawing.Size(311, 75);
            this.grpIndexMask.TabIndex = 1;
            this.grpIndexMask.Text = "Indexmaske";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.extendedLabel1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.cmbIndexMask, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.cmbDefinition, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(311, 62);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel2.Location = new System.Drawing.Point(5, 30);
            this.extendedLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(105, 32);
            this.extendedLabel2.TabIndex = 3;
            this.extendedLabel2.Text = "Indexmaske:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(5, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(105, 30);
            this.extendedLabel1.TabIndex = 2;
            this.extendedLabel1.Text = "Definition:";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // cmbIndexMask
            // 
            this.cmbIndexMask.Caption = "Indexmaske:";
            this.cmbIndexMask.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.cmbIndexMask.Location = new System.Drawing.Point(113, 33);
            this.markerProvider1.SetMandatory(this.cmbIndexMask, true);
            this.cmbIndexMask.Name = "cmbIndexMask";
            this.markerProvider1.SetNoteLinkText(this.cmbIndexMask, "");
            this.markerProvider1.SetNoteText(this.cmbIndexMask, "");
            this.cmbIndexMask.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbIndexMask.Size = new System.Drawing.Size(180, 23);
            this.cmbIndexMask.TabIndex = 1;
            // 
            // cmbDefinition
            // 
            this.cmbDefinition.Caption = "Definition:";
            this.cmbDefinition.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.cmbDefinition.Location = new System.Drawing.Point(113, 3);
            this.markerProvider1.SetMandatory(this.cmbDefinition, true);
            this.cmbDefinition.Name = "cmbDefinition";
            this.markerProvider1.SetNoteLinkText(this.cmbDefinition, "");
            this.markerProvider1.SetNoteText(this.cmbDefinition, "");
            this.cmbDefinition.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cmbDefinition.Size = new System.Drawing.Size(180, 23);
            this.cmbDefinition.TabIndex = 0;
            this.cmbDefinition.SelectedValueChanged += new System.EventHandler(this.cmbDefinition_SelectedValueChanged);
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.extendedLabel3, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.txtProfileName, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(311, 25);
            this.tableLayoutPanel7.TabIndex = 5;
            // 
            // extendedLabel3
            // 
            this.extendedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel3.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel3.Name = "extendedLabel3";
            this.extendedLabel3.Size = new System.Drawing.Size(90, 25);
            this.extendedLabel3.TabIndex = 0;
            this.extendedLabel3.Text = "Profilname:";
            this.extendedLabel3.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // txtProfileName
            // 
            this.txtProfileName.Caption = "";
            this.txtProfileName.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtProfileName.Location = new System.Drawing.Point(113, 3);
            this.markerProvider1.SetMandatory(this.txtProfileName, true);
            this.txtProfileName.Name = "txtProfileName";
            this.markerProvider1.SetNoteLinkText(this.txtProfileName, "");
            this.markerProvider1.SetNoteText(this.txtProfileName, "");
            this.txtProfileName.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.txtProfileName.Size = new System.Drawing.Size(180, 22);
            this.txtProfileName.TabIndex = 1;
            this.txtProfileName.Leave += new System.EventHandler(this.txtProfileName_Leave);
            // 
            // markerProvider1
            // 
            this.markerProvider1.LegacyFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.markerProvider1.NoteFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            this.errorProvider1.RightToLeft = true;
            // 
            // OfficeIntegrationStandardArchiveTabView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OfficeIntegrationStandardArchiveTabView";
            this.Size = new System.Drawing.Size(652, 432);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.grpOthers.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.grpRevision.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.grpArchive.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.grpIndexMask.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.markerProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container disposed in Dispose; errorProvider1 is registered in it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddProfile;
        /// <summary>
        /// Rows are bound to the profile objects of Controller.OiProfileArchivesList through
        /// gridBindingSource.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdProfilesArchive;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpArchive;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpRevision;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Its item list is replaced every time the definition changes.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbDefinition;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtDefaultComment;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkRevisionHideIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkRevisionHideComment;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkArchiveHideIndexMask;
        private Torderel.Framework.Windows.Controls.ExtendedGroupBox grpOthers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkBySuccessClose;
        private System.Windows.Forms.Button btnFieldClassification;
        private System.Windows.Forms.Button btnUserAccess;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel3;
        /// <summary>
        /// Bound to the selected profile's Name; its Leave handler checks for empty and duplicate
        /// names.
        /// </summary>
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtProfileName;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel4;
        private Torderel.Framework.Windows.Controls.ExtenderProviders.MarkerProvider markerProvider1;
        /// <summary>
        /// Shared by the selection, notification and Leave handlers; each clears every marker
        /// before setting new ones, so only the most recent check's errors remain.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
