/*
 * Stand-in for the host's search box of a grid (see IGridSearchSmartPart), registered as the smart
 * part of that interface: a text box with its prompt; typing selects the first row of the grid
 * whose value in one of the search columns contains the text (ignoring letter case). Go-to,
 * group-by and complex search of the host are not rebuilt: their switches are kept.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.Windows.Controls
{
    [SmartPart(typeof(IGridSearchSmartPart))]
    public class GridSearchView : UserControl, IGridSearchSmartPart
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Top };
        private ExtendedGrid grid;
        private string[] columnKeys = new string[0];

        public GridSearchView()
        {
            Height = text.Height;
            Controls.Add(text);
            text.TextChanged += (sender, e) => Search(text.Text);
        }

        public string Prompt
        {
            get { return text.AccessibleDescription; }
            set { text.AccessibleDescription = value; }
        }

        public bool IsGotoSearchEnabled { get; set; }

        public bool GroupByActive { get; set; }

        public bool GroupByVisible { get; set; }

        public bool ComplexSearchActive { get; set; }

        public bool ComplexSearchVisible { get; set; }

        public void SetTextSearchableAdaptee(ExtendedGrid grid)
        {
            this.grid = grid;
        }

        public void SetSearchColumnKeys(string[] columnKeys)
        {
            this.columnKeys = columnKeys ?? new string[0];
        }

        /// <summary>Selects the first row whose search columns contain the text; the row that matches, else null.</summary>
        public DataGridViewRow Search(string searchText)
        {
            if (grid == null || string.IsNullOrEmpty(searchText))
                return null;
            var columns = grid.Columns.Cast<DataGridViewColumn>().Where(column => columnKeys.Contains(column.DataPropertyName)).ToList();
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(candidate => columns.Any(column =>
                CultureInfo.CurrentCulture.CompareInfo.IndexOf(Convert.ToString(candidate.Cells[column.Index].Value) ?? string.Empty, searchText, CompareOptions.IgnoreCase) >= 0));
            if (row != null)
            {
                grid.ClearSelection();
                row.Selected = true;
            }
            return row;
        }
    }
}
