/*
 * Stand-in for the master-data system's browsing window: the records to choose from in a list, one
 * row each with its key; one row may be chosen, or several with multiselect. "Übernehmen" or a
 * double click on a row takes the chosen rows, "Abbrechen" none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.Sdd.UI.ClientPlugIn
{
    public sealed class BrowsingWindow : Form
    {
        private readonly DataGridView list = new DataGridView
        {
            Name = "Liste", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        private BrowsingWindow(string title, bool multiselect, string[] columns, IEnumerable<KeyValuePair<object, string[]>> rows)
        {
            Text = title;
            Width = 640;
            Height = 400;
            StartPosition = FormStartPosition.CenterScreen;
            list.MultiSelect = multiselect;
            foreach (string column in columns)
                list.Columns.Add(column, column);
            foreach (var row in rows)
                list.Rows[list.Rows.Add(row.Value)].Tag = row.Key;
            list.CellDoubleClick += (sender, e) => DialogResult = e.RowIndex >= 0 ? DialogResult.OK : DialogResult.None;
            var ok = new Button { Name = "Uebernehmen", Text = "Übernehmen", DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Name = "Abbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the window; the keys of the chosen rows in the list's order, null when nothing was taken.</summary>
        public static IList<object> Choose(string title, bool multiselect, string[] columns, IEnumerable<KeyValuePair<object, string[]>> rows)
        {
            using (var window = new BrowsingWindow(title, multiselect, columns, rows))
            {
                if (window.ShowDialog() != DialogResult.OK)
                    return null;
                var chosen = window.list.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).Select(row => row.Tag).ToList();
                return chosen.Count == 0 ? null : chosen;
            }
        }

        public static KeyValuePair<object, string[]> Row(object key, params string[] cells)
        {
            return new KeyValuePair<object, string[]>(key, cells);
        }
    }
}
