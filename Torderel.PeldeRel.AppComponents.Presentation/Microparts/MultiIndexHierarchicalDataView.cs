/*
 * The tree picker of the multi-index dialog (the filing plan: areas, folders, registers): the items
 * of the work item's DialogData state as a tree (each under its Parent), with the caption and hint
 * of its PresentationInfo state. OK (or a double click) hands the chosen item to the work item and
 * closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.Microparts
{
    [SmartPart("Microparts.MultiIndexHierarchicalDataView")]
    public class MultiIndexHierarchicalDataView : UserControl
    {
        private readonly WorkItem workItem;
        /// <summary>
        /// Receives the chosen item in Choose.
        /// </summary>
        private readonly IDmsMultiIndexHierarchicalDataWorkflowHandler handler;
        /// <summary>
        /// The form the view was last set up in, so the setup runs once per hosting form.
        /// </summary>
        private Form shownIn;

        [InjectionConstructor]
        public MultiIndexHierarchicalDataView([ServiceDependency] WorkItem workItem, [ServiceDependency] IDmsMultiIndexHierarchicalDataWorkflowHandler handler)
        {
            this.workItem = workItem;
            this.handler = handler;
            Hint = new Label { Name = "Hint", Dock = DockStyle.Top, Height = 36 };
            Items = new TreeView { Name = "Items", Dock = DockStyle.Fill, HideSelection = false };
            Ok = new Button { Name = "Ok", Text = "OK" };
            Cancel = new Button { Name = "Cancel", Text = "Abbrechen" };
            Items.NodeMouseDoubleClick += (sender, e) => Choose();
            Ok.Click += (sender, e) => Choose();
            Cancel.Click += (sender, e) => ParentForm?.Close();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { Cancel, Ok });
            // Items is added first, so it is docked last and fills the space between the hint and
            // the buttons.
            Controls.Add(Items);
            Controls.Add(Hint);
            Controls.Add(buttons);
            Size = new System.Drawing.Size(400, 450);
        }

        public Label Hint { get; }

        public TreeView Items { get; }

        public Button Ok { get; }

        public Button Cancel { get; }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || ParentForm == null || ParentForm == shownIn)
                return;
            shownIn = ParentForm;
            // Enter chooses the selected node, and Escape cancels.
            shownIn.AcceptButton = Ok;
            shownIn.CancelButton = Cancel;
            var presentation = workItem.State["Microparts.PresentationInfo"] as MultiIndexHierarchicalDataPresentationInfo;
            Hint.Text = presentation?.HintText ?? string.Empty;
            // The caption replaces the form's title only when it is non-empty.
            if (!string.IsNullOrEmpty(presentation?.Caption))
                shownIn.Text = presentation.Caption;
            // Elements of other types are skipped, and a missing state gives an empty tree.
            ShowItems((workItem.State["Microparts.State.DialogData"] as IEnumerable)?.OfType<MultiIndexHierarchicalDataItem>().ToList()
                      ?? new List<MultiIndexHierarchicalDataItem>());
        }

        private void ShowItems(IList<MultiIndexHierarchicalDataItem> items)
        {
            Items.BeginUpdate();
            Items.Nodes.Clear();
            // All nodes are created before any is linked. The dictionary is keyed by the items
            // themselves, so it relies on their Equals and GetHashCode, and two equal items make
            // ToDictionary throw.
            var nodes = items.ToDictionary(item => item, item => new TreeNode(item.Name) { Tag = item });
            foreach (MultiIndexHierarchicalDataItem item in items)
            {
                TreeNode parent;
                // An item whose Parent is among the items goes under that parent's node; an item
                // with no parent, or whose parent is not in the list, becomes a root. Because
                // every node already exists, list order does not matter: the items [register R
                // (parent F), folder F (parent A), area A] give A, then F below it, then R below
                // F.
                if (item.Parent != null && nodes.TryGetValue(item.Parent, out parent))
                    parent.Nodes.Add(nodes[item]);
                else
                    Items.Nodes.Add(nodes[item]);
            }
            // BeginUpdate and EndUpdate let the tree repaint once after all nodes are added.
            Items.EndUpdate();
        }

        private void Choose()
        {
            var item = Items.SelectedNode?.Tag as MultiIndexHierarchicalDataItem;
            // With no node selected, OK and a double click do nothing and the dialog stays open.
            if (item == null)
                return;
            handler.SelectHierarchicalDataItem(item);
            // The dialog closes only after the handler has received the item.
            ParentForm?.Close();
        }
    }
}
