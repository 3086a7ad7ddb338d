/*
 * Stand-in for the host control library's option set (Torderel.Framework.Windows.Controls
 * .ExtendedOptionSet): a panel with a radio button per entry of Items, in rows. SelectedValue is the value
 * of the checked entry; checking another one, by the user or by SelectedValue, raises
 * SelectedItemChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Windows.Controls.Common;

namespace Torderel.Framework.Windows.Controls
{
    public class ExtendedOptionSet : FlowLayoutPanel
    {
        private object selectedValue;

        public ExtendedOptionSet()
        {
            WrapContents = true;
            Items.CollectionChanged += (sender, e) => Build();
        }

        public event EventHandler SelectedItemChanged;

        public ObservableCollection<ControlEntry> Items { get; } = new ObservableCollection<ControlEntry>();

        public object SelectedValue
        {
            get { return selectedValue; }
            set
            {
                if (Equals(selectedValue, value))
                    return;
                selectedValue = value;
                foreach (RadioButton button in Controls)
                    button.Checked = Equals(((ControlEntry)button.Tag).Value, value);
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Build()
        {
            Controls.Clear();
            foreach (var entry in Items)
            {
                var button = new RadioButton { Text = entry.Text, Tag = entry, AutoSize = true, Margin = new Padding(3, 0, 3, 0), Checked = Equals(entry.Value, selectedValue) };
                button.CheckedChanged += (sender, e) =>
                {
                    if (button.Checked)
                        SelectedValue = entry.Value;
                };
                Controls.Add(button);
            }
        }
    }
}
