/*
 * Shows the controller's insert profiles in a grid and binds the selected profile's name,
 * definition, query mask and original-file flag to the edit controls through one BindingSource.
 * OnLoad fills the grid, the definition list, the action bindings and the context menu once. After
 * that, two paths keep the view current: the grid's SelectionChanged writes the chosen profile
 * into WorkItem state, and the controller's PropertyChanged events (list changed, profile added,
 * removed or reset, invalid list changed) rebind the grid, move the selection and repoint the
 * BindingSource. Entries in the controller's InvalidProfileList drive both the error image in the
 * grid and the ErrorProvider marks on the fields, and the name box checks for blank and duplicate
 * names as the user types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardInsertTabView")]
    public partial class OfficeIntegrationStandardInsertTabView : UserControl
    {
        private OfficeIntegrationStandardController controller;
        /// <summary>
        /// Index of the row the user last selected; it is left unchanged during a removal so the
        /// reselection can aim at the row above the deleted one.
        /// </summary>
        private int selectedRowIndex;
        /// <summary>
        /// True only inside the OiProfileRemove branch, so the SelectionChanged events raised by
        /// reselecting rows there do not overwrite selectedRowIndex.
        /// </summary>
        private bool removeMode;
        /// <summary>
        /// Its DataSource is the selected profile object, so the field bindings follow whichever
        /// profile is current without being rebuilt.
        /// </summary>
        private readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// Gets no data source of its own and only serves as the first, empty list of cmbQueryMask;
        /// cmbDefinition_SelectedValueChanged replaces it with a plain sorted list.
        /// </summary>
        private readonly BindingSource bindingSourceQueryMask = new BindingSource();

        /// <summary>
        /// Default ctor
        /// </summary>
        public OfficeIntegrationStandardInsertTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controller
        /// </summary>
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get { return controller; }
            set
            {
                controller = value;
                // Subscribing in the setter means the view reacts to controller changes from the
                // moment the controller is assigned, before OnLoad runs.
                controller.PropertyChanged += Controller_PropertyChanged;
            }
        }

        /// <summary>
        /// The order of steps matters: the grid must be filled before GetValidation walks its rows
        /// and before the first row is selected, and the definition list must be set while its
        /// change handler is detached.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            #region Profile

            // Row 2 of tableLayoutPanel2 holds the options group with the original-file checkbox;
            // for any application other than the one in the literal, the row height drops to 0,
            // which hides that group.
            if (Controller.OiApplicationSelected != "Outlook")
            {
                tableLayoutPanel2.RowStyles[2].Height = 0;
            }

            grdProfilesInsert.DataSource = Controller.OiProfileInsertList;
            // The same pair of calls, setting DataSource and then running FormatGrid with
            // OiProfileBaseListPresentation, is repeated wherever the list is rebound below.
            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesInsert, typeof(OiProfileBaseListPresentation));
            #endregion

            #region Query maske

            // ToList makes a separate mutable list, so entries can be removed below without
            // changing the service's result.
            IList<string> ddcArray = Controller.WorkItem.Services.Get<ISaperionAccessController>().GetDdcList().ToList();

            // When IsBo() reports true, three definitions are dropped from the choices; Remove
            // does nothing for a name that is absent.
            if (Controller.WorkItem.Services.Get<IDmsDataManger>().IsBo())
            {
                ddcArray.Remove("I_ARCHIV");
                ddcArray.Remove("I_BELEG");
                ddcArray.Remove("I_EMAIL");
            }

            // The designer already subscribes this handler, so -= and the later += leave exactly
            // one subscription; detaching it stops the automatic first-item selection from running
            // the mask lookup while the list is assigned.
            cmbDefinition.SelectedValueChanged -= cmbDefinition_SelectedValueChanged;

            cmbDefinition.DataSource = ddcArray;

            // The mask combo starts on an empty source; its real list arrives when a definition is
            // chosen.
            cmbQueryMask.DataSource = bindingSourceQueryMask;

            cmbDefinition.SelectedValueChanged += cmbDefinition_SelectedValueChanged;

            GetValidation();

            #endregion

            #region ActionSources

            var addProfile = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileInsert");
            // If the host has no such action source, the null-conditional skips the binding and
            // the link has no action.
            addProfile?.AddNewActionTargetBinding(lnkAddProfile, "LinkClicked");

            var userAccess = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationInsertUserAccess");
            userAccess?.AddNewActionTargetBinding(btnUserAccess, "Click");

            #endregion

            #region Clickbar

            // No context menu is attached if the grid's window has not been created yet.
            if (grdProfilesInsert.Created)
            {
                grdProfilesInsert.OwnerWorkItem = Controller.WorkItem;

                const string contextMenue = "bodyContextMenu";

                // The form-style template keyed bodyContextMenu is the menu itself; the
                // script-style delete command is added into it, and BodyContextMenuKey then makes
                // it the grid's row context menu.
                ICommandBarControlTemplate contextMenu = grdProfilesInsert.CommandBarHost.AddNewControlTemplate(contextMenue, contextMenue, CommandBarControlTemplateStyle.Form);

                ICommandBarControlTemplate template = grdProfilesInsert.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileInsert", "Löschen", CommandBarControlTemplateStyle.Script);
                contextMenu.AddControlTemplate(template);

                grdProfilesInsert.BodyContextMenuKey = contextMenue;
            }

            #endregion

            if (grdProfilesInsert.GetRows(0).Count > 0)
            {
                // Selecting row 0 raises SelectionChanged, which stores that row's profile under
                // the state key matching the name OiProfileInsertSelectedItem, read next.
                grdProfilesInsert.GetRows(0)[0].Selected = true;
            }

            // With no profiles, bindingSource gets no data source and SetBindings is not called,
            // so the edit controls stay unbound.
            if (Controller.OiProfileInsertSelectedItem != null)
            {
                bindingSource.DataSource = Controller.OiProfileInsertSelectedItem;

                SetBindings();
            }

            grdProfilesInsert.Focus();
        }

        /// <summary>
        /// Sets each row's profile Image to the error icon when the profile has an entry in
        /// InvalidProfileList and its UsageState is Invalid, and to null when it has no entry. A
        /// listed profile whose state is not Invalid keeps its current image. Refresh at the end
        /// redraws the grid with the new images.
        /// </summary>
        private void GetValidation()
        {
            foreach (var row in grdProfilesInsert.GetRows(0))
            {
                var profile = row.BindedObject as OiProfileInsert;

                // Matches by reference against the dictionary values; one profile can appear under
                // several keys, one per failing field.
                if (Controller.InvalidProfileList.Where(w => w.Value == profile).Any())
                {
                    if (profile?.Status?.UsageState == OiProfileUseageState.Invalid)
                    {
                        var columnImg = grdProfilesInsert.GetColumn(0, "Image");

                        // The column setup runs only while the column is hidden, so it is applied
                        // once.
                        if (!columnImg.Visible)
                        {
                            columnImg.Visible = true;
                            columnImg.DisplayIndex = 0;
                            columnImg.Caption = "";
                            columnImg.Width = 30;
                            columnImg.ColumnStyle = GridColumnStyle.Image;
                        }

                        foreach (var cell in grdProfilesInsert.GetCells(row))
                        {
                            if (cell.ColumnKey == "Image")
                            {
                                // The icon goes onto the bound profile's Image property; the cell
                                // itself only gets its alignment.
                                profile.Image = ResourcesConfiguration.FI_Fehler_16x16;
                                cell.ImageAlignment = Alignment.MiddleCenter;
                                cell.ImageVAlignment = VerticalAlignment.Middle;
                            }
                        }
                    }
                }
                else
                {
                    var columnImg = grdProfilesInsert.GetColumn(0, "Image");
                    if (!columnImg.Visible)
                    {
                        columnImg.Visible = false;
                        columnImg.DisplayIndex = 0;
                        columnImg.Caption = "";
                        columnImg.Width = 30;
                        columnImg.ColumnStyle = GridColumnStyle.Image;
                    }

                    foreach (var cell in grdProfilesInsert.GetCells(row))
                    {
                        if (cell.ColumnKey == "Image")
                        {
                            // profile is null when a row's bound object is not an OiProfileInsert;
                            // such a row only gets its alignment set.
                            if (profile != null)
                            {
                                profile.Image = null;
                            }
                            cell.ImageAlignment = Alignment.MiddleCenter;
                            cell.ImageVAlignment = VerticalAlignment.Middle;
                        }
                    }
                }
            }

            grdProfilesInsert.Refresh();
        }

        /// <summary>
        /// Two definition names read the mask list stored under the archive-mask state key, and
        /// every other name reads the record mask list. Only entries containing SUCHE are kept,
        /// sorted with the default string comparer.
        /// </summary>
        private void cmbDefinition_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbDefinition.SelectedItem?.ToString()))
            {
                string[] maskList;

                if (cmbDefinition.SelectedValue.ToString() == "I_ARCHIV" || cmbDefinition.SelectedValue.ToString() == "I_KAMMER")
                {
                    // The state entries hold Task<string[]>, and .Result waits for the task if it
                    // is still running; a missing entry or one of another type yields null and
                    // leaves the mask combo with a null data source.
                    maskList = (Controller.WorkItem.State["PeldeRel.Configuration.OiArchiveMasks"] as Task<string[]>)?.Result;
                }
                else
                {
                    maskList = (Controller.WorkItem.State["PeldeRel.Configuration.OiRecordQMasks"] as Task<string[]>)?.Result;
                }
                
                var queryMask = maskList?.Where(item => item.Contains("SUCHE"));
                // The Mask binding is removed before the data source is swapped and added again
                // afterwards, so the new list's automatic selection is not written into the
                // profile, and re-adding the binding reads the profile's Mask back into the combo.
                cmbQueryMask.DataBindings.Clear();
                cmbQueryMask.DataSource = queryMask?.OrderBy(s => s).ToList();

                cmbQueryMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        /// <summary>
        /// Clears before adding because WinForms throws when one control property gets two
        /// bindings; OnPropertyChanged writes each edit into the profile as soon as the control
        /// changes.
        /// </summary>
        private void SetBindings()
        {
            txtProfileName.DataBindings.Clear();
            txtProfileName.DataBindings.Add(new Binding("Text", bindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbDefinition.DataBindings.Clear();
            cmbDefinition.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Ddc", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbQueryMask.DataBindings.Clear();
            cmbQueryMask.DataBindings.Add(new Binding("SelectedItem", bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
            
            chkAttachAsOriginalFile.DataBindings.Clear();
            chkAttachAsOriginalFile.DataBindings.Add(new Binding("Checked", bindingSource, "AttachAsOriginalFile", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void grdProfilesInsert_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Selection.Rows.Count > 0)
            {
                // Null is stored when the row's object is not an OiProfileInsert.
                Controller.WorkItem.State["PeldeRel.Configuration.OiProfileInsertSelectedItem"] = e.Selection.Rows[0].BindedObject as OiProfileInsert;

                if (!removeMode)
                {
                    selectedRowIndex = e.Selection.Rows[0].Index;
                }
            }

            // Clearing first leaves only the new profile's failing fields marked.
            errorProvider1.Clear();

            if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileInsertSelectedItem))
            {
                foreach (var item in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileInsertSelectedItem))
                {
                    // Only keys with exactly one semicolon count, and the part before it picks the
                    // control; for example, a key whose first part is Mask marks cmbQueryMask.
                    string[] splitKey = item.Key.Split(';');

                    if (splitKey.Length == 2)
                    {
                        if (splitKey[0] == "Ddc")
                        {
                            errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                        }
                        if (splitKey[0] == "Mask")
                        {
                            errorProvider1.SetError(cmbQueryMask, ".Abfragemaske ist ein Pflichtfeld");
                        }
                        if (splitKey[0] == "Name")
                        {
                            errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                        }
                    }

                }
            }
        }

        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var ctl = ActiveControl;

            // The list, added and removed cases and the rebinding below run only while a child of
            // this view is active; the reset and invalid-list cases run either way.
            if (ctl != null)
            {
                if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileInsertList")
                {
                    grdProfilesInsert.DataSource = Controller.OiProfileInsertList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesInsert, typeof(OiProfileBaseListPresentation));
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAdded")
                {
                    // Row 0 is selected first and then the last row, so the selection always ends
                    // on the last row; with one row both lines select the same row.
                    if (grdProfilesInsert.GetRows(0).Count > 0)
                    {
                        grdProfilesInsert.GetRows(0)[0].Selected = true;
                        grdProfilesInsert.GetRows(0)[grdProfilesInsert.GetRows(0).Count - 1].Selected = true;
                    }
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileRemove")
                {
                    // The flag keeps selectedRowIndex at the deleted row's index while the
                    // selections below raise SelectionChanged.
                    removeMode = true;

                    grdProfilesInsert.DataSource = Controller.OiProfileInsertList;
                    Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesInsert, typeof(OiProfileBaseListPresentation));

                    if (grdProfilesInsert.GetRows(0).Count > 0)
                    {
                        grdProfilesInsert.GetRows(0)[0].Selected = true;
                    }

                    // With two or more rows left, the row above the deleted one is chosen; for
                    // example, deleting index 3 of 5 selects index 2, while deleting index 0
                    // selects index 0.
                    if (grdProfilesInsert.GetRows(0).Count > 1)
                    {
                        if (selectedRowIndex > 0)
                        {
                            try
                            {
                                grdProfilesInsert.GetRows(0)[selectedRowIndex - 1].Selected = true;
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                // Used when the index above the deleted row does not exist in the
                                // rebuilt list.
                                grdProfilesInsert.GetRows(0)[grdProfilesInsert.GetRows(0).Count - 1].Selected = true;
                            }
                            
                        }
                        else
                        {
                            grdProfilesInsert.GetRows(0)[0].Selected = true;
                        }
                    }

                    removeMode = false;
                }

                // Repoints the field bindings at the profile now stored as selected, after any
                // selection changes made above.
                bindingSource.DataSource = Controller.OiProfileInsertSelectedItem;

                grdProfilesInsert.Focus();
            }

            if (e.PropertyName == "PeldeRel.Configuration.OiProfileReset")
            {
                grdProfilesInsert.DataSource = Controller.OiProfileInsertList;
                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesInsert, typeof(OiProfileBaseListPresentation));

                if (grdProfilesInsert.GetRows(0).Count > 0)
                {
                    grdProfilesInsert.GetRows(0)[0].Selected = true;

                    // When the reset list is empty, bindingSource keeps its previous profile.
                    bindingSource.DataSource = Controller.OiProfileInsertSelectedItem;

                    grdProfilesInsert.Focus();
                }
            }

            // Refreshes the grid's error icons and marks the current profile's failing fields,
            // with the same key rules as grdProfilesInsert_SelectionChanged.
            if (e.PropertyName == "PeldeRel.InvalidProfileList")
            {
                GetValidation();

                errorProvider1.Clear();

                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileInsertSelectedItem))
                {
                    foreach(var item in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileInsertSelectedItem))
                    {
                        string[] splitKey = item.Key.Split(';');

                        if (splitKey.Length == 2)
                        {
                            if (splitKey[0]== "Ddc")
                            {
                                errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                            }
                            if (splitKey[0]=="Mask")
                            {
                                errorProvider1.SetError(cmbQueryMask, ".Abfragemaske ist ein Pflichtfeld");
                            }
                            if (splitKey[0]=="Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                        


                        
                    }
                }



            }

        }

        #region Validierung
        /// <summary>
        /// Runs on every text change, including text pushed in by the binding when another profile
        /// is selected. Marks set here stay until the next errorProvider1.Clear() in the selection
        /// or invalid-list handlers.
        /// </summary>
        private void txtProfileName_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtProfileName.Text))
            {
                errorProvider1.SetError(txtProfileName, ".Das Feld Profilname ist ein Pflichtfeld");
            }

            // The name check is exact and case-sensitive, and the current profile is excluded by
            // reference; each matching profile shows the message once, so two other profiles with
            // the same name give two messages.
            foreach (OiProfileInsert profile in Controller.OiProfileInsertList)
            {
                if (profile.Name == txtProfileName.Text && profile != Controller.OiProfileInsertSelectedItem)
                {

                    Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90050");
                    errorProvider1.SetError(txtProfileName, ".Der Profilname ist bereits vergeben");
                }
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns errorProvider1, which was created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
