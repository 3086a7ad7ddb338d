/*
 * The quick-info list of the receipt booking: the receipts (I_BELEG) or the documents (I_ARCHIV)
 * of one client in the archive, as the work item's State names them when the view is made
 * (QuickInfoType "Belege" or "Dokumente", FilterNumber: the client number), read with the
 * workplace user logged in to the archive. Selecting another row
 * publishes its unique document id (topic://SelectionChangedInGrid), a double click publishes it
 * again (topic://DoubleClickInGrid). The list follows the topics of the document management
 * addressed to its quick info (the sender is the quick info's name): select the next or previous
 * row, reload, remember the selected row and select the one after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader
{
    [SmartPart("Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfo")]
    public class QuickInfoView : UserControl
    {
        private static readonly IDictionary<string, string[]> Columns = new Dictionary<string, string[]>
        {
            { "I_BELEG", new[] { "UNIQUE_DOK_ID", "BUCHUNGSTEXT", "BELEG_STATUS", "MANDANT_NR", "MANDANT_BEZ" } },
            { "I_ARCHIV", new[] { "UNIQUE_DOK_ID", "BETREFF", "DOKU_STATUS", "MANDANT_NR", "MANDANT_BEZ" } }
        };

        private readonly DataGridView grid = new DataGridView();
        private readonly ISaperionAccessController accessController;
        private readonly string clientNumber;
        private int rememberedRow = -1;
        private string publishedId;
        private bool binding;

        public QuickInfoView([ServiceDependency] UIWorkItem workItem, [ServiceDependency] ISaperionAccessController accessController)
        {
            this.accessController = accessController;
            QuickInfoType = workItem.State["QuickInfoType"] as string;
            clientNumber = Convert.ToString(workItem.State["FilterNumber"], CultureInfo.InvariantCulture);
            Table = QuickInfoType == "Belege" ? "I_BELEG" : "I_ARCHIV";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.SelectionChanged += (sender, e) => PublishSelection();
            grid.CellDoubleClick += (sender, e) => Publish(DoubleClickInGrid);
            Controls.Add(grid);
            Name = "QuickInfoView";
        }

        [EventPublication("topic://SelectionChangedInGrid")]
        public event EventHandler<DataEventArgs<string>> SelectionChangedInGrid;

        [EventPublication("topic://DoubleClickInGrid")]
        public event EventHandler<DataEventArgs<string>> DoubleClickInGrid;

        public string QuickInfoType { get; }

        public string Table { get; }

        /// <summary>The unique document id of the selected row, null when none is selected.</summary>
        public string SelectedId => grid.CurrentRow == null ? null : Convert.ToString(grid.CurrentRow.Cells["UNIQUE_DOK_ID"].Value);

        public int RowCount => grid.Rows.Count;

        /// <summary>Reads the client's documents of the table from the archive.</summary>
        public void Reload()
        {
            string selected = SelectedId;
            var rows = new DataTable();
            foreach (string column in Columns[Table])
                rows.Columns.Add(column);
            if (!accessController.IsUserLogged)
                accessController.UserLogin();
            var application = DmsServiceProvider.GetService<ISaperionApplication>();
            using (ICursor cursor = application.SelectQuery(Table, "MANDANT_NR = '" + clientNumber.Replace("'", "''") + "'"))
            {
                for (bool found = cursor.First(); found; found = cursor.Next())
                {
                    using (IDocument document = cursor.Document)
                    {
                        DataRow row = rows.NewRow();
                        foreach (string column in Columns[Table])
                            row[column] = document.GetProperty(column);
                        rows.Rows.Add(row);
                    }
                }
            }
            binding = true;
            grid.DataSource = rows;
            Select(selected);
            binding = false;
            PublishSelection();
        }

        [EventSubscription("topic://SelectNextInGrid", ThreadOption.UserInterface)]
        public void OnSelectNext(object sender, EventArgs e)
        {
            if (IsAddressed(sender))
                SelectRow(grid.CurrentRow == null ? 0 : grid.CurrentRow.Index + 1);
        }

        [EventSubscription("topic://SelectPreviousInGrid", ThreadOption.UserInterface)]
        public void OnSelectPrevious(object sender, EventArgs e)
        {
            if (IsAddressed(sender))
                SelectRow(grid.CurrentRow == null ? 0 : grid.CurrentRow.Index - 1);
        }

        [EventSubscription("topic://ForceRefreshList", ThreadOption.UserInterface)]
        public void OnForceRefreshList(object sender, EventArgs e)
        {
            if (IsAddressed(sender))
                Reload();
        }

        [EventSubscription("topic://RememberSelectionNextInGrid", ThreadOption.UserInterface)]
        public void OnRememberSelection(object sender, EventArgs e)
        {
            if (IsAddressed(sender))
                rememberedRow = grid.CurrentRow == null ? -1 : grid.CurrentRow.Index;
        }

        [EventSubscription("topic://MarkNextDocumentInGrid", ThreadOption.UserInterface)]
        public void OnMarkNextDocument(object sender, EventArgs e)
        {
            if (IsAddressed(sender))
                SelectRow(rememberedRow + 1);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Reload();
        }

        /// <summary>A topic is for this list when it names no quick info or this one.</summary>
        private bool IsAddressed(object sender)
        {
            var name = sender as string;
            return string.IsNullOrEmpty(name) || name == QuickInfoType;
        }

        private void Select(string id)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (id != null && string.Equals(Convert.ToString(row.Cells["UNIQUE_DOK_ID"].Value), id, StringComparison.OrdinalIgnoreCase))
                {
                    grid.CurrentCell = row.Cells[0];
                    return;
                }
            }
        }

        private void SelectRow(int index)
        {
            if (index >= 0 && index < grid.Rows.Count)
                grid.CurrentCell = grid.Rows[index].Cells[0];
        }

        /// <summary>
        /// The grid reports selections while it binds its rows (none, its first row, then the row
        /// selected before); only the selection after binding is published, and only a change.
        /// </summary>
        private void PublishSelection()
        {
            if (binding || SelectedId == publishedId)
                return;
            publishedId = SelectedId;
            Publish(SelectionChangedInGrid);
        }

        private void Publish(EventHandler<DataEventArgs<string>> topic)
        {
            topic?.Invoke(this, new DataEventArgs<string>(SelectedId));
        }
    }
}
