/*
 * Stand-in for a column of the host grid (Torderel.Framework.Windows.Controls.GridColumn). A column
 * of the shown rows (band 0) stands for a DataGridView column: key (its data property), caption,
 * visibility, width, format, alignment, editing and order write through to it. A column of a child
 * band (rows of a list property, which the stand-in grid does not show) keeps its settings only.
 * Sort comparer, search comparer, editor style and summaries are kept, not used. A value list turns
 * the column into a drop-down column offering its values; the check box display style shows the
 * cells as check boxes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Torderel.Framework.Windows.Controls
{
    public class GridColumn
    {
        private DataGridViewColumn column;
        private string caption;
        private bool visible = true;
        private int width;
        private string format;
        private Alignment dataAlignment;
        private Activation cellActivation;
        private int displayIndex;

        internal GridColumn(DataGridViewColumn column)
        {
            this.column = column;
            Key = string.IsNullOrEmpty(column.DataPropertyName) ? column.Name : column.DataPropertyName;
            DataType = column.ValueType ?? typeof(object);
        }

        internal GridColumn(string key, Type dataType)
        {
            Key = key;
            DataType = dataType;
            caption = key;
        }

        public string Key { get; }

        public Type DataType { get; }

        public object PlatformObject => column;

        public string Caption
        {
            get { return column != null ? column.HeaderText : caption; }
            set
            {
                if (column != null)
                    column.HeaderText = value;
                caption = value;
            }
        }

        public bool Visible
        {
            get { return column != null ? column.Visible : visible; }
            set
            {
                if (column != null)
                    column.Visible = value;
                visible = value;
            }
        }

        public int Width
        {
            get { return column != null ? column.Width : width; }
            set
            {
                if (column != null)
                    column.Width = Math.Max(value, column.MinimumWidth);
                width = value;
            }
        }

        public string Format
        {
            get { return column != null ? column.DefaultCellStyle.Format : format; }
            set
            {
                if (column != null)
                    column.DefaultCellStyle.Format = value;
                format = value;
            }
        }

        public Alignment DataAlignment
        {
            get { return dataAlignment; }
            set
            {
                dataAlignment = value;
                if (column != null)
                    column.DefaultCellStyle.Alignment = value == Alignment.Center ? DataGridViewContentAlignment.MiddleCenter
                        : value == Alignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
        }

        public Activation CellActivation
        {
            get { return cellActivation; }
            set
            {
                cellActivation = value;
                if (column != null)
                    column.ReadOnly = value == Activation.NoEdit;
            }
        }

        public int DisplayIndex
        {
            get { return column != null ? column.DisplayIndex : displayIndex; }
            set
            {
                if (column != null && column.DataGridView != null)
                    column.DisplayIndex = Math.Min(value, column.DataGridView.Columns.Count - 1);
                displayIndex = value;
            }
        }

        public GridColumnStyle ColumnStyle { get; set; }

        public GridCellDisplayStyle GridCellDisplayStyle { get; set; }

        /// <summary>Offers the values in a drop-down in each cell of the column.</summary>
        public void SetValueList(object[] values)
        {
            var grid = column?.DataGridView;
            if (grid == null)
                return;
            var list = new DataGridViewComboBoxColumn
            {
                Name = column.Name,
                DataPropertyName = column.DataPropertyName,
                HeaderText = column.HeaderText,
                Width = column.Width,
                Visible = column.Visible,
                FlatStyle = FlatStyle.Flat,
                Tag = this
            };
            list.Items.AddRange(values ?? new object[0]);
            int index = column.Index;
            grid.Columns.RemoveAt(index);
            grid.Columns.Insert(index, list);
            column = list;
        }

        public IComparer SortComparer { get; set; }

        public IGridCellTextComparer GridCellTextComparer { get; set; }

        public bool ExcludeFromSettingsDialog { get; set; }

        public bool AllowCountCalculation { get; set; }

        public bool AllowAverageCalculation { get; set; }

        public bool AllowMaxCalculation { get; set; }

        public bool AllowMinCalculation { get; set; }

        public bool AllowSumCalculation { get; set; }
    }
}
