/*
 * Provides the settings tab for e-mail archive profiles: a grid lists the controller's profiles,
 * and the controls below it edit the profile currently selected. The profile fields are two-way
 * bound through _bindingSource, so edits write back to the selected profile as they are made. The
 * attachment file-type list is stored on the profile as one semicolon-separated string, and the
 * tab exposes it as an editable BindingList that is rebuilt on every selection. Controller
 * property-change notifications drive the grid: they reload it, move the selection after a profile
 * is added or removed, and redraw error marks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Controls.ExtenderProviders;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationOutlookArchiveTabView")]
    [ActionContext("Control")]
    public partial class OfficeIntegrationOutlookArchiveTabView : UserControl
    {
        /// <summary>
        /// Holds the selected profile as its data source; SetBindings ties the text box, combo
        /// boxes and check boxes to its properties, so the controls follow whatever profile is
        /// assigned here.
        /// </summary>
        private readonly BindingSource _bindingSource = new BindingSource();
        private OfficeIntegrationStandardController _controller;
        /// <summary>
        /// Profile name as it was before the current edit; txtProfileName_Leave uses it to find
        /// entries in OiProfileAddList that still point at the old name.
        /// </summary>
        private string _oldProfileName = string.Empty;
        private readonly BindingSource _gridBindingSource = new BindingSource();
        /// <summary>
        /// Grid index of the last row selected outside of a removal; the OiProfileRemove handler
        /// uses it to choose the row that gets the selection afterwards.
        /// </summary>
        private int _selectedRowIndex;
        /// <summary>
        /// True only while the OiProfileRemove handler moves the selection, so those selection
        /// changes leave _selectedRowIndex unchanged.
        /// </summary>
        private bool _removeMode;
        /// <summary>
        /// Shared by all instances and built on first use by the AttachmentsRuleTypes property;
        /// maps each rule to the text shown in cmbFileTypes.
        /// </summary>
        static IReadOnlyDictionary<AttachmentsRuleType, string> _attachmentsRuleTypes;
        private static IReadOnlyDictionary<ArchiveMailWorkflowType, string> _archiveMailWorkflowTypes;
        /// <summary>
        /// Editable view of the selected profile's attachment string; it is replaced with a new
        /// list on each RefreshAttachments call.
        /// </summary>
        private BindingList<AttachmentsList> _bindingList;

        public OfficeIntegrationOutlookArchiveTabView()
        {
            InitializeComponent();
        }
        
        [CreateNew]
        public OfficeIntegrationStandardController Controller
        {
            get => _controller;
            // Each assignment adds another handler to the assigned controller;
            // Controller_PropertyChanged then reacts to that controller's notifications.
            set
            {
                _controller = value;
                _controller.PropertyChanged += Controller_PropertyChanged;
            }
        }

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Lists the choices for cmbDefinition; when IsBo returns true, the entries "I_ARCHIV",
            // "I_BELEG" and "I_EMAIL" are removed from this local copy before it is shown.
            var indexMask = Controller.WorkItem.Services.Get<ISaperionAccessController>().GetDdcList().ToList();
            if (Controller.WorkItem.Services.Get<IDmsDataManger>().IsBo())
            {
                indexMask.Remove("I_ARCHIV");
                indexMask.Remove("I_BELEG");
                indexMask.Remove("I_EMAIL");
            }

            // The handler is detached while the list is assigned, so setting DataSource does not
            // run cmbDefinition_SelectedValueChanged; later selection changes run it as normal.
            cmbDefinition.SelectedValueChanged -= cmbDefinition_SelectedValueChanged;
            cmbDefinition.DataSource = indexMask;
            cmbDefinition.SelectedValueChanged += cmbDefinition_SelectedValueChanged;

            _gridBindingSource.DataSource = Controller.OiProfileArchivesMailList;
            grdProfilesArchive.DataSource = _gridBindingSource;
            // Formats the profile grid's columns from OiProfileArchiveListPresentation after the
            // data source is set.
            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesArchive, typeof(OiProfileArchiveListPresentation));

            // Marks the profile rows that the controller reports as invalid.
            GetValidation();

            // Each action source is looked up by key, and the control event is bound only when the
            // lookup returns a source; a missing source leaves that link or button unbound.
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchiveMail")?.AddNewActionTargetBinding(lnkAddProfile, "LinkClicked");
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationOpenFieldMapping")?.AddNewActionTargetBinding(btnFieldClassification, "Click");
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationArchiveUserAccess")?.AddNewActionTargetBinding(btnUserAccess, "Click");

            // Everything in this block, including filling both combo boxes, runs only when the
            // profile grid's handle already exists; otherwise the combo boxes stay empty.
            if (grdProfilesArchive.Created)
            {
                grdProfilesArchive.OwnerWorkItem = Controller.WorkItem;

                const string name = "bodyContextMenu";
                // The context menu template and the grid's BodyContextMenuKey share the same name,
                // and that name is what connects the two.
                var contextMenu = grdProfilesArchive.CommandBarHost.AddNewControlTemplate(name, name, CommandBarControlTemplateStyle.ContextMenu);
                var ruleDeleteItem = grdProfilesArchive.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchiveMail", "Löschen", CommandBarControlTemplateStyle.ShowImageAndText);
                var copyItem = grdProfilesArchive.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchiveMail", "Kopieren", CommandBarControlTemplateStyle.ShowImageAndText);

                contextMenu.AddControlTemplate(ruleDeleteItem);
                contextMenu.AddControlTemplate(copyItem);

                grdProfilesArchive.BodyContextMenuKey = name;

                // Each combo item is a KeyValuePair, and DisplayMember/ValueMember pick its parts,
                // so the enum key is stored and the text is shown. SetCmbFileTypes later selects a
                // pair from the same dictionary, and it matches this item because KeyValuePair
                // compares by value.
                foreach (var item in AttachmentsRuleTypes)
                {
                    cmbFileTypes.Items.Add(item);
                }

                cmbFileTypes.DisplayMember = "Value";
                cmbFileTypes.ValueMember = "Key";

                foreach (var item in ArchiveMailWorkflowTypes)
                {
                    cmbArchiveMailWorkflowType.Items.Add(item);
                }

                cmbArchiveMailWorkflowType.DisplayMember = "Value";
                cmbArchiveMailWorkflowType.ValueMember = "Key";
            }

            // Selects the first profile row, if there is one, before the editor is bound.
            if (grdProfilesArchive.GetRows(0).Count > 0)
            {
                grdProfilesArchive.GetRows(0)[0].Selected = true;
            }

            // Without a selected profile the editor stays unbound, and the attachments grid gets
            // neither a context menu nor rows.
            if (Controller.OiProfileArchiveMailSelectedItem != null)
            {
                _bindingSource.DataSource = Controller.OiProfileArchiveMailSelectedItem;

                SetBindings();
                // Runs after SetBindings so the combo boxes reflect the rule and the workflow
                // flags of the profile just bound.
                SetCmbFileTypes();
                SetCmbArchiveMailWorkflowType();

                if (grdAttachmentsList.Created)
                {
                    grdAttachmentsList.OwnerWorkItem = Controller.WorkItem;

                    const string name = "bodyContextMenu";
                    var contextMenu = grdAttachmentsList.CommandBarHost.AddNewControlTemplate(name, name, CommandBarControlTemplateStyle.ContextMenu);
                    var ruleDeleteItem = grdAttachmentsList.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteAttachmentArchiveMail", "Löschen", CommandBarControlTemplateStyle.ShowImageAndText);

                    contextMenu.AddControlTemplate(ruleDeleteItem);

                    grdAttachmentsList.BodyContextMenuKey = name;

                    RefreshAttachments();
                }

                // Taken after SetBindings, so it holds the bound profile's name and not the
                // designer's empty text.
                _oldProfileName = txtProfileName.Text;
            }
        }

        /// <summary>
        /// Walks every profile row. A row whose profile is in InvalidProfileList and whose usage
        /// state is IsRisky gets the error icon in the "Image" column, and that column is shown
        /// first, 30 pixels wide. Every other row has its image set to null. The grid is redrawn at
        /// the end so the changed images appear.
        /// </summary>
        private void GetValidation()
        {
            foreach (var row in grdProfilesArchive.GetRows(0))
            {
                // Rows whose bound object is not an OiProfileArchive give null here; such a row
                // matches no invalid entry and is handled by the else branch.
                var profile = row.BindedObject as OiProfileArchive;

                if (Controller.InvalidProfileList.Where(w => w.Value == profile).Any())
                {
                    if (profile?.Status?.UsageState == OiProfileUseageState.IsRisky)
                    {
                        var caption = grdProfilesArchive.GetColumn(0, "Image");

                        if (!caption.Visible)
                        {
                            caption.Visible = true;
                            caption.DisplayIndex = 0;
                            caption.Caption = "";
                            caption.Width = 30;
                            caption.ColumnStyle = GridColumnStyle.Image | GridColumnStyle.Alert;
                        }

                        foreach (var cell in grdProfilesArchive.GetCells(row))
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
                    var caption = grdProfilesArchive.GetColumn(0, "Image");

                    if (!caption.Visible)
                    {
                        caption.Visible = false;
                        caption.DisplayIndex = 0;
                        caption.Caption = "";
                        caption.Width = 30;
                        caption.ColumnStyle = GridColumnStyle.Image | GridColumnStyle.Alert;
                    }

                    foreach (var cell in grdProfilesArchive.GetCells(row))
                    {
                        if (cell.ColumnKey == "Image")
                        {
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
        /// Splits the selected profile's AttachmentsList on ';' and adds one row per part that is
        /// not blank. For example, "PDF;DOCX;" gives two rows; the empty part after the last ';' is
        /// skipped.
        /// </summary>
        private void RefreshAttachments()
        {
            _bindingList = new BindingList<AttachmentsList>();

            if (Controller.OiProfileArchiveMailSelectedItem.AttachmentsList?.Length > 0)
            {
                var items = Controller.OiProfileArchiveMailSelectedItem.AttachmentsList.Split(';');
                foreach (var item in items)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        _bindingList.Add(new AttachmentsList
                                             {
                                                     Attachment = item
                                             });
                    }
                }
            }

            // The handlers are attached only after the list has been filled, so loading the rows
            // does not rewrite the profile's AttachmentsList.
            _bindingList.AddingNew += BindingList_AddingNew;
            _bindingList.ListChanged += BindingList_ListChanged;

            _bindingList.AllowNew = true;
            _bindingList.AllowEdit = true;
            _bindingList.AllowRemove = true;

            grdAttachmentsList.DataSource = _bindingList;
            grdAttachmentsList.SetColumnHeadersVisible(0, false);
        }

        /// <summary>
        /// ContainsKey guards the lookup; without it, an unknown rule would make SingleOrDefault
        /// return a default pair that is not among the combo items.
        /// </summary>
        private void SetCmbFileTypes()
        {
            if (Controller.OiProfileArchiveMailSelectedItem != null && AttachmentsRuleTypes.ContainsKey(Controller.OiProfileArchiveMailSelectedItem.AttachmentsRule))
            {
                var suggestedItem = AttachmentsRuleTypes.SingleOrDefault(item => item.Key == Controller.OiProfileArchiveMailSelectedItem.AttachmentsRule);
                cmbFileTypes.SelectedItem = suggestedItem;
            }
        }

        /// <summary>
        /// Picks the workflow entry that matches the ArchiveOriginal/ArchiveAttachments pair. When
        /// both flags are false, no branch applies and the combo keeps its previous selection.
        /// </summary>
        private void SetCmbArchiveMailWorkflowType()
        {
            if (Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal && Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments)
            {
                var suggestedItem = ArchiveMailWorkflowTypes.SingleOrDefault(item => item.Key == ArchiveMailWorkflowType.EmailWithAttachments);
                cmbArchiveMailWorkflowType.SelectedItem = suggestedItem;
            }
            else if (Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal && !Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments)
            {
                var suggestedItem = ArchiveMailWorkflowTypes.SingleOrDefault(item => item.Key == ArchiveMailWorkflowType.EmailWithoutAttachments);
                cmbArchiveMailWorkflowType.SelectedItem = suggestedItem;
            }
            else if (!Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal && Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments)
            {
                var suggestedItem = ArchiveMailWorkflowTypes.SingleOrDefault(item => item.Key == ArchiveMailWorkflowType.OnlyAttachments);
                cmbArchiveMailWorkflowType.SelectedItem = suggestedItem;
            }
        }
        
        /// <summary>
        /// Built on first access and then reused; the texts are the ones shown in cmbFileTypes.
        /// </summary>
        private static IReadOnlyDictionary<AttachmentsRuleType, string> AttachmentsRuleTypes
        {
            get
            {
                if (_attachmentsRuleTypes == null)
                {
                    _attachmentsRuleTypes = new Dictionary<AttachmentsRuleType, string>
                                                {
                                                       {AttachmentsRuleType.All, "Alle"},
                                                       {AttachmentsRuleType.Include, "Gewählte archivieren"},
                                                       {AttachmentsRuleType.Exlude, "Gewählte ausschließen"}
                                               };
                }

                return _attachmentsRuleTypes;
            }
        }
        
        /// <summary>
        /// Built on first access the same way; each key matches one case in
        /// cmbArchiveMailWorkflowType_SelectedItemChanged.
        /// </summary>
        private static IReadOnlyDictionary<ArchiveMailWorkflowType, string> ArchiveMailWorkflowTypes
        {
            get
            {
                if (_archiveMailWorkflowTypes == null)
                {
                    _archiveMailWorkflowTypes = new Dictionary<ArchiveMailWorkflowType, string>
                                                {
                                                       {ArchiveMailWorkflowType.EmailWithAttachments, "E-Mail mit Anlagen"},
                                                       {ArchiveMailWorkflowType.EmailWithoutAttachments, "E-Mail ohne Anlagen"},
                                                       {ArchiveMailWorkflowType.OnlyAttachments, "nur Anlagen"}
                                               };
                }

                return _archiveMailWorkflowTypes;
            }
        }

        /// <summary>
        /// Rebuilds the whole attachment string after any list change: each entry is upper-cased,
        /// its dots removed, and a ';' appended. For example, rows ".pdf" and "Docx" give
        /// "PDF;DOCX;". RefreshAttachments reads this format back.
        /// </summary>
        private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            var attachments = string.Empty;

            foreach (var item in _bindingList)
            {
                if (item.Attachment == null)
                {
                    continue;
                }

                attachments += item.Attachment.ToUpper().Replace(".", "") + ";";
            }

            Controller.OiProfileArchiveMailSelectedItem.AttachmentsList = attachments;
        }

        /// <summary>
        /// Supplies an empty AttachmentsList when the grid adds a new row, since the list allows
        /// new items.
        /// </summary>
        private void BindingList_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new AttachmentsList();
        }

        /// <summary>
        /// Each control's binding collection is cleared before the new binding is added, because
        /// Windows Forms rejects a second binding to the same control property. OnPropertyChanged
        /// writes each change to the profile as soon as the control changes, without waiting for
        /// focus to leave.
        /// </summary>
        private void SetBindings()
        {
            txtProfileName.DataBindings.Clear();
            txtProfileName.DataBindings.Add(new Binding("Text", _bindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbDefinition.DataBindings.Clear();
            cmbDefinition.DataBindings.Add(new Binding("SelectedItem", _bindingSource, "Ddc", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbIndexMask.DataBindings.Clear();
            cmbIndexMask.DataBindings.Add(new Binding("SelectedItem", _bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));

            chkArchiveHideIndexMask.DataBindings.Clear();
            chkArchiveHideIndexMask.DataBindings.Add(new Binding("Checked", _bindingSource, "HideMask", true, DataSourceUpdateMode.OnPropertyChanged));

            chkBySuccessDelete.DataBindings.Clear();
            chkBySuccessDelete.DataBindings.Add(new Binding("Checked", _bindingSource, "ArchiveAndDelete", true, DataSourceUpdateMode.OnPropertyChanged));

            chkAttachmentSelection.DataBindings.Clear();
            chkAttachmentSelection.DataBindings.Add(new Binding("Checked", _bindingSource, "AttachmentSelection", true, DataSourceUpdateMode.OnPropertyChanged));

            chkAttachmentsOnlyFiles.DataBindings.Clear();
            chkAttachmentsOnlyFiles.DataBindings.Add(new Binding("Checked", _bindingSource, "AttachmentsOnlyFiles", true, DataSourceUpdateMode.OnPropertyChanged));

            chkBulkMode.DataBindings.Clear();
            chkBulkMode.DataBindings.Add(new Binding("Checked", _bindingSource, "BulkMode", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Fills cmbIndexMask for the chosen definition. "I_ARCHIV" and "I_KAMMER" take the array
        /// from the OiArchiveMasks state entry; every other value takes the OiRecordQMasks entry.
        /// Reading Result waits for that task if it has not yet finished. Only names containing
        /// "ABLAGE" are kept, sorted in ordinal-insensitive default order.
        /// </summary>
        private void cmbDefinition_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cmbDefinition.SelectedValue?.ToString()))
            {
                string[] masks;
                
                if (cmbDefinition.SelectedValue.ToString() == "I_ARCHIV" || cmbDefinition.SelectedValue.ToString() == "I_KAMMER")
                {
                    // If the state entry is missing or is not a Task<string[]>, masks is null and
                    // cmbIndexMask ends up with no data source.
                    masks = (Controller.WorkItem.State["PeldeRel.Configuration.OiArchiveMasks"] as System.Threading.Tasks.Task<string[]>)?.Result;
                }
                else
                {
                    masks = (Controller.WorkItem.State["PeldeRel.Configuration.OiRecordQMasks"] as System.Threading.Tasks.Task<string[]>)?.Result;
                }

                var indexMask = masks?.Where(item => item.Contains("ABLAGE"));

                // The Mask binding is removed before the list changes and added again afterwards,
                // so it is set up against the new items.
                cmbIndexMask.DataBindings.Clear();
                cmbIndexMask.DataSource = indexMask?.OrderBy(s => s).ToList();
                cmbIndexMask.DataBindings.Add(new Binding("SelectedItem", _bindingSource, "Mask", true, DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        /// <summary>
        /// Makes the clicked profile the selected one, rebuilds the attachment list, and records
        /// the current name. It then clears all error marks and sets them again from the
        /// InvalidProfileList entries for that profile.
        /// </summary>
        private void grdProfilesArchive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Selection.Rows.Count > 0)
            {
                // The state entry is written before RefreshAttachments, which reads the
                // controller's selected item.
                Controller.WorkItem.State["PeldeRel.Configuration.OiProfileArchiveMailSelectedItem"] = e.Selection.Rows[0].BindedObject as OiProfileArchiveMail;

                if (!_removeMode)
                {
                    _selectedRowIndex = e.Selection.Rows[0].Index;
                }

                RefreshAttachments();

                _oldProfileName = txtProfileName.Text;
            }

            errorProvider1.Clear();

            // Each InvalidProfileList key is split on ';' and is used only when it has exactly two
            // parts. The first part picks the control that gets the error: for example, a key
            // starting "Mask;" marks cmbIndexMask. Keys with any other first part are ignored.
            if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileArchiveMailSelectedItem))
            {
                foreach (var item in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileArchiveMailSelectedItem))
                {
                    var result = item.Key.Split(';');

                    if (result.Length == 2)
                    {
                        if (result[0] == "Ddc")
                        {
                            errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                        }

                        if (result[0] == "Mask")
                        {
                            errorProvider1.SetError(cmbIndexMask, ".Indexmaske ist ein Pflichtfeld");
                        }

                        if (result[0] == "Name")
                        {
                            errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to controller notifications. The list, add and remove cases, and the rebinding of
        /// the editor, run only while a child control of this tab is active. The reset and
        /// invalid-list cases run every time.
        /// </summary>
        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ActiveControl != null)
            {
                if (e.PropertyName == "PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList")
                {
                    // Reloads the profile grid from the controller's current list.
                    _gridBindingSource.ResetBindings(false);
                    _gridBindingSource.DataSource = Controller.OiProfileArchivesMailList;
                }

                if (e.PropertyName == "PeldeRel.Configuration.OiProfileAdded")
                {
                    // Selects the first row and then the last, so the selection always ends on the
                    // last row.
                    if (grdProfilesArchive.GetRows(0).Count > 0)
                    {
                        grdProfilesArchive.GetRows(0)[0].Selected = true;
                        grdProfilesArchive.GetRows(0)[grdProfilesArchive.GetRows(0).Count - 1].Selected = true;
                    }
                }

                // Moves the selection one row up from the removed row's old index. For example,
                // with index 3 removed out of 5 rows, row 2 gets the selection. Index 0 selects
                // row 0, and an index past the end falls back to the last row. With one row or
                // none, nothing is selected here.
                if (e.PropertyName == "PeldeRel.Configuration.OiProfileRemove")
                {
                    _removeMode = true;

                    if (grdProfilesArchive.GetRows(0).Count > 1)
                    {
                        if (_selectedRowIndex > 0)
                        {
                            try
                            {
                                grdProfilesArchive.GetRows(0)[_selectedRowIndex - 1].Selected = true;
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                grdProfilesArchive.GetRows(0)[grdProfilesArchive.GetRows(0).Count - 1].Selected = true;
                            }
                        }
                        else
                        {
                            grdProfilesArchive.GetRows(0)[0].Selected = true;
                        }
                    }

                    _removeMode = false;
                }

                // Rebinds the editor to whatever profile the controller now reports as selected,
                // and resyncs both combo boxes to it.
                _bindingSource.DataSource = Controller.OiProfileArchiveMailSelectedItem;

                SetCmbFileTypes();
                SetCmbArchiveMailWorkflowType();

                grdProfilesArchive.Focus();
            }

            if (e.PropertyName == "PeldeRel.Configuration.OiProfileReset")
            {
                _gridBindingSource.ResetBindings(false);
                _gridBindingSource.DataSource = Controller.OiProfileArchivesMailList;
                // Unlike the list notification, a reset also formats the grid columns again.
                Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdProfilesArchive, typeof(OiProfileArchiveListPresentation));
            }

            // Redraws the row icons and rebuilds the field error marks for the selected profile,
            // with the same key rules as the selection handler.
            if (e.PropertyName == "PeldeRel.InvalidProfileList")
            {
                GetValidation();

                errorProvider1.Clear();

                if (Controller.InvalidProfileList.ContainsValue(Controller.OiProfileArchiveMailSelectedItem))
                {
                    foreach (var item in Controller.InvalidProfileList.Where(w => w.Value == Controller.OiProfileArchiveMailSelectedItem))
                    {
                        var result = item.Key.Split(';');

                        if (result.Length == 2)
                        {
                            if (result[0] == "Ddc")
                            {
                                errorProvider1.SetError(cmbDefinition, ".Definition ist ein Pflichtfeld");
                            }

                            if (result[0] == "Mask")
                            {
                                errorProvider1.SetError(cmbIndexMask, ".Indexmaske ist ein Pflichtfeld");
                            }

                            if (result[0] == "Name")
                            {
                                errorProvider1.SetError(txtProfileName, ".Profilname ist ein Pflichtfeld");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen rule on the selected profile. The attachment type grid is disabled for
        /// All and enabled for the include and exclude rules.
        /// </summary>
        private void cmbFileTypes_SelectedItemChanged(object sender, EventArgs e)
        {
            if (cmbFileTypes.SelectedItem != null)
            {
                var selectedAttachmentsRule = (KeyValuePair<AttachmentsRuleType, string>)cmbFileTypes.SelectedItem;
                Controller.OiProfileArchiveMailSelectedItem.AttachmentsRule = selectedAttachmentsRule.Key;

                if (selectedAttachmentsRule.Key == AttachmentsRuleType.All)
                {
                    grdAttachmentsList.Enabled = false;
                }
                else
                {
                    grdAttachmentsList.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The Delete key runs the same removal as the context-menu command.
        /// </summary>
        private void grdAttachmentsList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveAttachmentItem();
            }
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteAttachmentArchiveMail")]
        public void RemoveAttachmentItem()
        {
            if (grdAttachmentsList.ActiveRow?.BindedObject != null)
            {
                _bindingList.Remove(grdAttachmentsList.ActiveRow.BindedObject as AttachmentsList);
            }
        }

        [ActionStatus("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteAttachmentArchiveMail")]
        public void RemoveAttachmentItem(CommandStatusQueryResult status)
        {
            if (grdAttachmentsList.ActiveRow?.BindedObject != null)
            {
                status.Executable = true;
            }
            else
            {
                status.Executable = false;
            }
        }

        private void grdAttachmentsList_Leave(object sender, EventArgs e)
        {
            DeactivateActionContext?.Invoke(this, new ActionContextEventArgs(this, true, true));
        }

        /// <summary>
        /// Activation is published when focus enters the attachments grid and deactivation when it
        /// leaves, so this control's action context is active only while the grid has focus.
        /// </summary>
        private void grdAttachmentsList_Enter(object sender, EventArgs e)
        {
            ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this, true, true));
        }

        /// <summary>
        /// Converts the chosen workflow into the profile's two flags:
        /// ArchiveOriginal/ArchiveAttachments are true/true, true/false or false/true. The
        /// attachments group is enabled or disabled only when bulk mode is off; with bulk mode on,
        /// it stays disabled.
        /// </summary>
        private void cmbArchiveMailWorkflowType_SelectedItemChanged(object sender, EventArgs e)
        {
            if (cmbArchiveMailWorkflowType.SelectedItem != null)
            {
                var workFlow = (KeyValuePair<ArchiveMailWorkflowType, string>)cmbArchiveMailWorkflowType.SelectedItem;

                switch (workFlow.Key)
                {
                    case ArchiveMailWorkflowType.EmailWithAttachments:
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal = true;
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments = true;

                        if (!chkBulkMode.Checked)
                        {
                            grpRevision.Enabled = true;
                        }

                        break;
                    case ArchiveMailWorkflowType.EmailWithoutAttachments:
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal = true;
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments = false;

                        // Unchecking the box also clears AttachmentSelection on the profile,
                        // because the check box's binding updates on every property change.
                        chkAttachmentSelection.Checked = false;

                        if (!chkBulkMode.Checked)
                        {
                            grpRevision.Enabled = false;
                        }

                        break;
                    case ArchiveMailWorkflowType.OnlyAttachments:
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveOriginal = false;
                        Controller.OiProfileArchiveMailSelectedItem.ArchiveAttachments = true;

                        if (!chkBulkMode.Checked)
                        {
                            grpRevision.Enabled = true;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Bulk mode always disables the attachments group. Turning it off enables the group again,
        /// except when the workflow is EmailWithoutAttachments or no workflow is selected; in those
        /// cases the group stays as it is.
        /// </summary>
        private void chkBulkMode_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBulkMode.Checked)
            {
                grpRevision.Enabled = false;
            }
            else if (cmbArchiveMailWorkflowType.SelectedItem != null)
            {
                if (((KeyValuePair<ArchiveMailWorkflowType, string>)cmbArchiveMailWorkflowType.SelectedItem).Key != ArchiveMailWorkflowType.EmailWithoutAttachments)
                {
                    grpRevision.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Checks the edited name when focus leaves the name box. A blank name or a name used by
        /// another profile gets an error mark, and a duplicate also shows message DMS90050.
        /// </summary>
        private void txtProfileName_Leave(object sender, EventArgs e)
        {
            errorProvider1.Clear();

            if (String.IsNullOrWhiteSpace(txtProfileName.Text))
            {
                errorProvider1.SetError(txtProfileName, ".Das Feld Profilname ist ein Pflichtfeld");
            }

            var correctValues = true;

            foreach (var item in Controller.OiProfileArchivesMailList)
            {
                if (item.Name == txtProfileName.Text && item != Controller.OiProfileArchiveMailSelectedItem)
                {
                    Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90050");
                    errorProvider1.SetError(txtProfileName, ".Der Profilname ist bereits vergeben");
                    correctValues = false;
                }
            }

            // Entries that still refer to a profile by the old name are pointed at the selected
            // profile. This happens even when the new name is a duplicate.
            foreach (var item in Controller.OiProfileAddList)
            {
                if (item.ArchiveMailProfile?.Name == _oldProfileName)
                {
                    item.ArchiveMailProfile = Controller.OiProfileArchiveMailSelectedItem;
                }
            }

            // _oldProfileName moves to the new name only if no other profile uses it; after a
            // duplicate, the next leave still matches entries by the earlier name.
            if (correctValues)
            {
                _oldProfileName = txtProfileName.Text;
            }
        }
    }
}
