/*
 * Shows the controller's status list in a grid that is always sorted by the order column. It adds
 * a rename/delete context menu and wires the "new entry" link to an action. Context and Koli cells
 * are disabled for non-editable statuses and, in install scenarios 5 and 7, for every row. These
 * locks are reapplied on layout init and on each list change. The up/down buttons swap order
 * values with the neighbouring row, resort the grid, reselect the moved row and then save every
 * row's order. Controller must be assigned before load and before GridPresentation is read,
 * because both dereference it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.ActionModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.BelegstatusView")]
    public partial class BelegstatusView : UserControl
    {
        private IGridPresentation gridPresentation;
        /// <summary>
        /// Fetched from the work item services on first access and cached afterwards.
        /// </summary>
        public IGridPresentation GridPresentation { get { return gridPresentation ?? (gridPresentation = Controller.WorkItem.Services.Get<IGridPresentation>()); } }
        private BelegstatusController controller;
        /// <summary>
        /// The one binding source between the controller's list and the grid; it gets its data
        /// source only in OnLoad.
        /// </summary>
        private readonly BindingSource bindingSourceBelegstatus = new BindingSource();
        
        public BelegstatusView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Injected by the object builder. The setter subscribes to PropertyChanged so that context
        /// and Koli edits are saved at once.
        /// </summary>
        [CreateNew]
        public BelegstatusController Controller
        { 
            get { return controller; } 
            set 
            { 
                controller = value; 
                controller.PropertyChanged += controller_PropertyChanged;
            } 
        }

        /// <summary>
        /// Only STATUS_KONTEXT and STATUS_KOLI changes are saved, and only when the controller has
        /// a selected row. That selected row is what gets saved, not the sender.
        /// </summary>
        void controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "STATUS_KONTEXT" || e.PropertyName == "STATUS_KOLI")
                if (Controller.SelectedRowBelegstatus != null)
                    Controller.WorkItem.Services.Get<Interface.Services.IDmsDataManger>().
                        SaveBelegStatusKontextOrKoliChanges(Controller.SelectedRowBelegstatus);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The binding and menu setup run only once the grid control exists. The link binding
            // below runs in either case.
            if (gridBelegstatus.Created)
            {
                bindingSourceBelegstatus.DataSource = Controller.BelegstatusData;
                gridBelegstatus.DataSource = bindingSourceBelegstatus;
                // Reapplies the cell locks after each add, remove or item change, so new or
                // reloaded rows get them too.
                Controller.BelegstatusData.ListChanged += BelegstatusDataListChanged;
                // Header clicks are turned off so the order column stays the only sort. Row index
                // then matches the status order, which SaveReihenfolge relies on.
                gridBelegstatus.HeaderClickAction = GridHeaderClickAction.None;
                gridBelegstatus.AddSortedColumns(0, new[] { "STATUS_REIHENFOLGE" });
                gridBelegstatus.OwnerWorkItem = Controller.WorkItem;

                // BodyContextMenu
                var bodyMenu = gridBelegstatus.CommandBarHost.AddNewControlTemplate("Belegstatus.bodyContextMenu",
                                                                                     "Belegstatus.bodyContextMenu",
                                                                                     CommandBarControlTemplateStyle.ContextMenu);

                // Both items are registered as templates keyed by their action ids and then placed
                // in the context menu template. That menu serves both the body and the header.
                var itemBelegstatusRenameTmpl = gridBelegstatus.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.BelegstatusRenameAction", "Umbenennen", CommandBarControlTemplateStyle.Normal);
                var itemBelegstatusDeleteTmpl = gridBelegstatus.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.BelegstatusDeleteAction", "Löschen", CommandBarControlTemplateStyle.Normal);
                bodyMenu.AddControlTemplate(itemBelegstatusRenameTmpl);
                bodyMenu.AddControlTemplate(itemBelegstatusDeleteTmpl);
                gridBelegstatus.BodyContextMenuKey = "Belegstatus.bodyContextMenu";
                gridBelegstatus.HeaderContextMenuKey = "Belegstatus.bodyContextMenu";
            }

            // If no action source is registered under this key, the link stays unbound.
            var actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusNewEntryAction");
            if (actionSource != null)
            {
                actionSource.AddNewActionTargetBinding(lnkAddBelegstatus, "LinkClicked");
            }
        }

        private void BelegstatusDataListChanged(object sender, ListChangedEventArgs e)
        {
            // Both methods only ever set cells to Disabled and never enable them again.
            NoEditStatusDisableCells();
            IsUMarktRpDisableKontextAndKoli();
        }

        private void GridBelegstatusInitializeLayout(object sender, EventArgs e)
        {
            GridPresentation.FormatGrid(gridBelegstatus, typeof(IStatus));

            // Renames this one caption after the generic IStatus formatting has run.
            foreach (var column in gridBelegstatus.GetColumns())
                if (column.Caption == "Dokumentstatus erstellt von")
                    column.Caption = "Belegstatus erstellt von";
            NoEditStatusDisableCells();
            IsUMarktRpDisableKontextAndKoli();
        }

        /// <summary>
        /// Disables the context and Koli cells in rows whose bound IStatus has
        /// StatusNichteditierbar set. Rows bound to anything else are skipped.
        /// </summary>
        private void NoEditStatusDisableCells()
        {
            foreach (GridRow row in gridBelegstatus.GetRows())
            {
                var bindedObject = row.BindedObject as IStatus;
                if (bindedObject != null && bindedObject.StatusNichteditierbar)
                {
                    foreach (var cell in gridBelegstatus.GetCells(row))
                    {
                        if (cell.ColumnKey == "STATUS_KONTEXT" || cell.ColumnKey == "STATUS_KOLI")
                        {
                            cell.Activation = Activation.Disabled;
                        }
                    }
                }
            }
        }

        private void IsUMarktRpDisableKontextAndKoli()
        {
            // The scenario is queried from the service on every call, so each list change makes
            // another service call.
            int szenario = Controller.WorkItem.Services.Get<Interface.Services.IDmsDataManger>().GetInstallSzenario();
            if (szenario == 5 || szenario == 7)
            {
                foreach (GridRow row in gridBelegstatus.GetRows())
                {
                    foreach (var cell in gridBelegstatus.GetCells(row))
                    {
                        if (cell.ColumnKey == "STATUS_KONTEXT" || cell.ColumnKey == "STATUS_KOLI")
                        {
                            cell.Activation = Activation.Disabled;
                        }
                    }
                }

                // In these scenarios the data manager's SetBelegstatusForUMarktRp is also called
                // on every run of this method.
                Controller.WorkItem.Services.Get<Interface.Services.IDmsDataManger>().
                          SetBelegstatusForUMarktRp();
            }

        }
        
        private void BtnUpBelegstatusClick(object sender, EventArgs e)
        {
            // The buttons start enabled, so no row may be active yet.
            if (gridBelegstatus.ActiveRow == null)
                return;
            var selectedRow = gridBelegstatus.ActiveRow.BindedObject as IStatus;
            IStatus previousRow = null;
            foreach (var item in gridBelegstatus.GetRows())
            {
                var status = item.BindedObject as IStatus;

                // Looks for the status whose order is one less, e.g. selected 3 finds 2, and after
                // the swap they hold 2 and 3. If there is a gap or it is the first row, nothing is
                // swapped, but the grid is still resorted and saved.
                if (selectedRow != null && status != null && status.StatusReihenfolge == selectedRow.StatusReihenfolge - 1)
                {
                    previousRow = item.BindedObject as IStatus;
                    break;
                }                    
            }

            if(selectedRow != null && previousRow != null)
            {
                var tempReihe = previousRow.StatusReihenfolge;
                previousRow.StatusReihenfolge = selectedRow.StatusReihenfolge;
                selectedRow.StatusReihenfolge = tempReihe;
            }

            // Resorts first so that row positions reflect the swapped orders before reselecting
            // and saving.
            gridBelegstatus.RefreshSort();

            // Reselects the moved status at its new position and refreshes the buttons. Only the
            // first match is used.
            foreach (var row in gridBelegstatus.GetRows().Where(row => row.BindedObject == selectedRow))
            {
                row.Selected = true;
                row.Activate();
                RefreshUpDownBelegstatusButtons(row);
                break;
            }
            // Persists the order by position, so any gaps in the numbering are closed as well.
            SaveReihenfolge();
        }


        /// <summary>
        /// Mirrors the up handler but looks for order plus one, e.g. selected 2 swaps with 3.
        /// </summary>
        private void BtnDownBelegstatusClick(object sender, EventArgs e)
        {
            if (gridBelegstatus.ActiveRow == null)
                return;
            var selectedRow = gridBelegstatus.ActiveRow.BindedObject as IStatus;
            IStatus previousRow = null;
            foreach (var item in gridBelegstatus.GetRows())
            {
                var status = item.BindedObject as IStatus;

                if (selectedRow != null && status != null && status.StatusReihenfolge == selectedRow.StatusReihenfolge + 1)
                {
                    previousRow = item.BindedObject as IStatus;
                    break;
                }
            }

            if (selectedRow != null && previousRow != null)
            {
                var tempReihe = previousRow.StatusReihenfolge;
                previousRow.StatusReihenfolge = selectedRow.StatusReihenfolge;
                selectedRow.StatusReihenfolge = tempReihe;
            }

            gridBelegstatus.RefreshSort();

            foreach (var row in gridBelegstatus.GetRows().Where(row => row.BindedObject == selectedRow))
            {
                row.Selected = true;
                row.Activate();
                RefreshUpDownBelegstatusButtons(row);
                break;
            }
            SaveReihenfolge();
        }

        private void RefreshUpDownBelegstatusButtons(GridRow selectedRow)
        {
            // With 4 visible rows, index 0 disables Up and index 3 disables Down.
            if (selectedRow.Index == 0)
                btnUpBelegstatus.Enabled = false;
            else
                btnUpBelegstatus.Enabled = true;

            if (selectedRow.Index == gridBelegstatus.VisibleRowCount - 1)
                btnDownBelegstatus.Enabled = false;
            else
                btnDownBelegstatus.Enabled = true;
        }

        private void GridBelegstatusSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (gridBelegstatus.ActiveRow != null)
            {
                // Publishes the first selected status in work item state under this key, where
                // other handlers of the work item can read it.
                if (e.Selection.Rows.Count > 0)
                    Controller.WorkItem.State[@"PeldeRel.Configuration.BelegstatusSelectedRow"] = e.Selection.Rows[0].BindedObject as IStatus;

                RefreshUpDownBelegstatusButtons(gridBelegstatus.ActiveRow);
            }
        }
        /// <summary>
        /// Renumbers each row as its index plus one and saves each status with a separate call.
        /// Rows at indices 0, 1 and 2 get orders 1, 2 and 3.
        /// </summary>
        private void SaveReihenfolge()
        {
            foreach (GridRow item in gridBelegstatus.GetRows())
            {
                var status = item.BindedObject as IStatus;
                if (status != null)
                {
                    status.StatusReihenfolge = item.Index + 1;
                    Controller.WorkItem.Services.Get<Interface.Services.IDmsDataManger>()
                        .SaveReihenfolgeBelegstatus(status);
                }
            }
        }
        private void GridBelegstatusKeyDown(object sender, KeyEventArgs e)
        {
            // F5 runs the refresh action, but only if one is registered; otherwise the key does
            // nothing.
            if (e.KeyCode == Keys.F5)
            {
                var actionSource = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.RefreshBelege");
                if (actionSource != null)
                {
                    actionSource.Execute();
                }
            }
        }
    }
}
