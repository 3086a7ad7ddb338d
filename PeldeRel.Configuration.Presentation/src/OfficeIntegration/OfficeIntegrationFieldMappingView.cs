/*
 * Shows the mappings of the controller's archive profile in an editable grid whose first column is
 * a combo box of the DDC fields. On load it binds OK and Cancel to the save and cancel actions,
 * fetches the field list and adds a search box. It then binds a list copy of the profile's
 * mappings to the grid and adds a delete context menu. Because the grid holds a separate list,
 * added and deleted rows are also applied to the profile's Mappings by hand, while cell edits
 * change the shared FieldMapping objects directly.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.PresentationModel.SmartParts;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.Framework.PresentationModel.CommandBars;
using PeldeRel.Configuration.Interface;
using System.Linq;
using Torderel.Framework.EventModel;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationFieldAssignmentView")]
    [ActionContext("View")]

    public partial class OfficeIntegrationFieldMappingView : UserControl, ISmartPartInfoProvider
    {
        private OfficeIntegrationFieldMappingController controller;
        private IGridSearchSmartPart gridSearchSmartPart;

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Replaced in OnLoad before the grid gets its data source, so the combo box built in
        /// InitializeLayout lists the DDC fields.
        /// </summary>
        private IEnumerable<string> fieldList = new List<string>();
        public OfficeIntegrationFieldMappingView()
        {
            this.InitializeComponent();
        }

        [CreateNew]
        public OfficeIntegrationFieldMappingController Controller
        {
            get { return this.controller; }
            set { this.controller = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // If the action source does not exist, the button stays unbound and clicking it does
            // nothing.
            IActionSource actionSourceD = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationSaveFieldMapping");
            if (actionSourceD != null)
                actionSourceD.AddNewActionTargetBinding(this.btnOk, "Click");

            IActionSource actionSourceE = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.OfficeIntegrationCancelFieldMapping");
            if (actionSourceE != null)
                actionSourceE.AddNewActionTargetBinding(this.btnCancel, "Click");

            // Event-Handler für das Event "RowUpdated" des GridControls, das eine Zeile erweitert, wird zugewiesen.
            this.grdFieldMapping.RowUpdated += new EventHandler<Torderel.Framework.Windows.Controls.RowEventArgs>
                (this.GrdFieldAssignment_RowUpdated);

            // Liste der Fields aus dem DDC ist verfügbar.
            fieldList = this.Controller.WorkItem.Services.Get<ISaperionAccessController>().GetDdcFields(this.Controller.OiProfileArchive.Ddc);

            // Without a created grid this block is skipped, and the grid gets no data, no search
            // box and no context menu.
            if (this.grdFieldMapping.Created)
            {
                // Hinzufügen eines GridSearch-Smartparts für die Feldzuordnung.
                this.gridSearchSmartPart = this.Controller.WorkItem.Services.Get<ISmartPartManager>().AddNewSmartPart<IGridSearchSmartPart>(
                        typeof(IGridSearchSmartPart).FullName, this.Controller.WorkItem);
                this.gridSearchSmartPart.SetTextSearchableAdaptee(this.grdFieldMapping);
                // These keys are the grid columns that the text search checks.
                string[] columnKeys = new string[] { "MaskField", "SourceField" };
                this.gridSearchSmartPart.SetSearchColumnKeys(columnKeys);
                this.gridSearchSmartPart.Prompt = "TORDEREL-DMS Feld oder Quellfeld eingeben";
                this.gridSearchSmartPart.IsGotoSearchEnabled = false;
                this.gridSearchSmartPart.GroupByActive = false;
                this.gridSearchSmartPart.GroupByVisible = false;
                this.gridSearchSmartPart.ComplexSearchActive = false;
                this.gridSearchSmartPart.ComplexSearchVisible = false;
                this.deckWorkspaceSearchFields.Show(gridSearchSmartPart);

                // Verlinkung des Grid und der Feldzuordnungswerte
                this.grdFieldMapping.DataSource = this.Controller.OiProfileArchive.Mappings.ToList();

                this.Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(this.grdFieldMapping, typeof(FieldMappingListPresentation));

                this.grdFieldMapping.ReadOnly = false;
            }

            if (this.grdFieldMapping.Created)
            {
                this.grdFieldMapping.OwnerWorkItem = Controller.WorkItem;
                // The menu item's key equals the ActionTarget name of DeleteSelectedGridRow, which
                // ties the "Löschen" entry to that method.
                ICommandBarControlTemplate bodyContextMenu = grdFieldMapping.CommandBarHost.AddNewControlTemplate("bodyContextMenu", "bodyContextMenu", CommandBarControlTemplateStyle.ContextMenu);
                ICommandBarControlTemplate deleteFieldMapping = grdFieldMapping.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteFieldMapping", "Löschen", CommandBarControlTemplateStyle.ContextMenuItem);
                bodyContextMenu.AddControlTemplate(deleteFieldMapping);
                grdFieldMapping.BodyContextMenuKey = "bodyContextMenu";

                // Queries the action status first and then publishes ActivateActionContext with
                // this view, marked with the "View" action context.
                this.Controller.WorkItem.Services.Get<Torderel.Framework.ActionModel.IActionManager>().QueryStatus(this);
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
                if (handler != null)
                    handler(this, new ActionContextEventArgs(this));
            }
        }

        /// <summary>
        /// Im Event "RowUpdated" wird aus dem Grid die zuletzt hinzugefügte, leere AddRow, wieder entfernt.
        /// </summary>
        private void GrdFieldAssignment_RowUpdated(object sender, Torderel.Framework.Windows.Controls.RowEventArgs e)
        {
            // Index 0 is the same band that AddNewRow and GetColumns use.
            this.grdFieldMapping.RemoveNewRow(0);
        }

        private void grdFieldAssignment_InitializeLayout(object sender, EventArgs e)
        {
            // The first column of band 0 becomes a combo box. If fieldList is null, the box has no
            // value list.
            this.grdFieldMapping.GetColumns(0)[0].ColumnStyle = Torderel.Framework.Windows.Controls.GridColumnStyle.ComboBox;

            if (fieldList != null)
            {
                this.grdFieldMapping.GetColumns(0)[0].SetValueList(fieldList.ToArray());
            }
        }

        /// <summary>
        /// Im Event "LinkClicked" wird eine leere AddRow angehängt.
        /// </summary>
        private void lnkFieldAssignmentAdd_LinkClicked(object sender, EventArgs e)
        {
            // Once the new row is committed, RowAdded puts its object into Mappings and RowUpdated
            // removes the empty add row.
            this.grdFieldMapping.AddNewRow(0);
        }

        private void grdFieldMapping_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The key is handled only when a row is selected; Handled stops the grid from
                // processing Delete itself.
                if (this.grdFieldMapping.Selection.Rows.Count > 0)
                {
                    DeleteSelectedGridRow();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Reads the active row, not the selection. Mappings is changed only if it is an
        /// IList&lt;FieldMapping&gt;; otherwise only the grid row goes away.
        /// </summary>
        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteFieldMapping")]
        public void DeleteSelectedGridRow()
        {
            // Selektierte Zeile holen
            FieldMapping field = this.grdFieldMapping.GetActiveRow(0).BindedObject as FieldMapping;
            
            // Selektierte Zeile aus Liste entfernen
            (this.Controller.OiProfileArchive.Mappings as IList<FieldMapping>)?.Remove(field);

            // Selektierte Zeile im Grid löschen
            this.grdFieldMapping.DeleteSelectedRow(false);
        }

        /// <summary>
        /// Im Event "RowAdded" wird eine hinzugefügte AddRow in die Liste aufgenommen. 
        /// </summary>
        private void GrdFieldMapping_RowAdded(object sender, RowEventArgs e)
        {
            // Only committed add rows with a bound object are taken, so ordinary row events add
            // nothing.
            if (e.CurrentRow != null && e.CurrentRow.BindedObject != null &&
                e.CurrentRow.IsAddRow)
            {
                FieldMapping field = e.CurrentRow.BindedObject as FieldMapping;
                (this.Controller.OiProfileArchive.Mappings as IList<FieldMapping>)?.Add(field);
            }
        }

        #region IInfoProvider Members

        public event EventHandler RefreshSmartPartInfo;
        WindowSmartPartInfo windowSmartPartInfo;
        SmartPartInfoProvider infoProvider;

        /// <summary>
        /// Hands the request to infoProvider, which holds the designer's modal, fixed-dialog window
        /// info titled "Feldzuordnungen".
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        private void grdFieldMapping_CellUpdating(object sender, CellUpdatingEventArgs e)
        {
            // Cancelling keeps the cell's previous value when a SourceType or MaskField cell is
            // emptied.
            if ((e.CurrentCell.ColumnKey == "SourceType" && string.IsNullOrEmpty(e.CurrentCell.Text)) ||
                (e.CurrentCell.ColumnKey == "MaskField" && string.IsNullOrEmpty(e.CurrentCell.Text)))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raises RefreshSmartPartInfo only when a handler is attached.
        /// </summary>
        protected virtual void OnRefreshSmartPartInfo()
        {
            this.RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same effect as OnRefreshSmartPartInfo, using a local copy of the handler before the null
        /// check.
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            EventHandler handler = this.RefreshSmartPartInfo;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
