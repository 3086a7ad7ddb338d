/*
 * The host stand-in's view of the item selector (see ItemSelectorWorkItem): the source items
 * beside the target items, each list under its header, and the buttons that move the selected
 * items: "Hinzufügen" to the targets, "Entfernen" back to the sources (when the target collection
 * lets them go).
 */
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Collections;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    public class ItemSelectorView : UserControl
    {
        private readonly ItemSelectorWorkItem selector;

        public ItemSelectorView(ItemSelectorWorkItem selector)
        {
            this.selector = selector;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = selector.SourceHeader, AutoSize = true }, 0, 0);
            layout.Controls.Add(new Label { Text = selector.TargetHeader, AutoSize = true }, 2, 0);
            layout.Controls.Add(Source, 0, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            var add = new Button { Text = "Hinzufügen", AutoSize = true };
            var remove = new Button { Text = "Entfernen", AutoSize = true };
            add.Click += (sender, e) => Add();
            remove.Click += (sender, e) => Remove();
            buttons.Controls.Add(add);
            buttons.Controls.Add(remove);
            layout.Controls.Add(buttons, 1, 1);
            layout.Controls.Add(Target, 2, 1);
            Controls.Add(layout);
            Show(Source, selector.SourceItems);
            Show(Target, selector.TargetItems);
        }

        public ListBox Source { get; } = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };

        public ListBox Target { get; } = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };

        /// <summary>Moves the selected source items to the targets.</summary>
        public void Add()
        {
            foreach (HierarchicalCollectionItem item in Source.SelectedItems.Cast<HierarchicalCollectionItem>().ToList())
            {
                selector.SourceItems.Remove(item);
                selector.TargetItems.Add(item);
            }
            Show(Source, selector.SourceItems);
            Show(Target, selector.TargetItems);
        }

        /// <summary>Moves the selected target items back to the sources, as far as the targets let them go.</summary>
        public void Remove()
        {
            foreach (HierarchicalCollectionItem item in Target.SelectedItems.Cast<HierarchicalCollectionItem>().ToList())
            {
                if (selector.TargetItems.RemoveItem(item))
                    selector.SourceItems.Add(item);
            }
            Show(Source, selector.SourceItems);
            Show(Target, selector.TargetItems);
        }

        private static void Show(ListBox list, HierarchicalCollection items)
        {
            list.Items.Clear();
            list.Items.AddRange(items.Cast<object>().ToArray());
        }
    }
}
