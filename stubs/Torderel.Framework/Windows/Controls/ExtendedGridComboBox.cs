/*
 * Stand-in for the host control library's combo box with a grid as its drop-down
 * (Torderel.Framework.Windows.Controls.ExtendedGridComboBox): a Windows Forms combo box whose items
 * are the rows of its data source; the drop-down grid (DropDownControl, not shown) holds the same
 * rows and the column settings. An item shows the value of the first visible column of that grid
 * (else its text), a change of the selected item raises SelectedItemChanged. The columns searched
 * while typing and the input prompt are kept. The empty entry (null) of a list stands for no
 * selection: it is no row of the combo box, whose selection is then empty, and a value set from outside
 * (by a binding) is not reported back as a change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedGridComboBox : ComboBox
    {
        private int currentGridRowIndex = -1;
        private bool settingValue;

        public ExtendedGridComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            FormattingEnabled = true;
            DropDownControl.BindingContext = new BindingContext();
            Format += (sender, e) =>
            {
                var column = DropDownControl.GetColumns(0).FirstOrDefault(c => c.Visible && c.PlatformObject is DataGridViewColumn);
                var property = column == null || e.ListItem == null ? null : e.ListItem.GetType().GetProperty(column.Key);
                if (property != null)
                    e.Value = Convert.ToString(property.GetValue(e.ListItem, null));
            };
        }

        public event EventHandler SelectedItemChanged;

        public ExtendedGrid DropDownControl { get; } = new ExtendedGrid();

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                var list = value as IList;
                if (list != null && list.Contains(null))
                {
                    var entries = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ListBindingHelper.GetListItemType(value)));
                    foreach (object entry in list)
                    {
                        if (entry != null)
                            entries.Add(entry);
                    }
                    value = entries;
                }
                DropDownControl.DataSource = value;
                base.DataSource = value;
            }
        }

        public WorkItem OwnerWorkItem { get; set; }

        public bool PerformColumnsAutoResizeOnDropDown { get; set; }

        public SearchColumnsOption SearchColumnsOption { get; set; }

        public string InputPrompt { get; set; }

        public AutoValidate AutoValidate { get; set; }

        public string[] SearchColumns { get; private set; } = new string[0];

        public void SetSearchColumns(params string[] columnKeys)
        {
            SearchColumns = columnKeys ?? new string[0];
        }

        public GridRow SelectedRow
        {
            get { return SelectedIndex >= 0 && SelectedIndex < DropDownControl.Rows.Count ? new GridRow(DropDownControl.Rows[SelectedIndex]) : null; }
            set { SelectedIndex = value == null ? -1 : value.Index; }
        }

        /// <summary>The value of the selected row; a value given from outside (null: no selection) is not reported back as a change.</summary>
        public new object SelectedValue
        {
            get { return base.SelectedValue; }
            set
            {
                settingValue = true;
                try
                {
                    if (value == null || value is DBNull)
                        SelectedIndex = -1;
                    else
                        base.SelectedValue = value;
                }
                finally
                {
                    settingValue = false;
                }
            }
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (!settingValue)
                base.OnSelectedValueChanged(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            currentGridRowIndex = SelectedIndex;
            SelectedItemChanged?.Invoke(this, e);
        }
    }
}
