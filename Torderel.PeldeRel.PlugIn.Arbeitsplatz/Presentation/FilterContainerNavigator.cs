/*
 * The navigation tree of the workplace plug-in (see IFilterContainerNavigator), in the DAP panel:
 * BuildContent lists the DMS contexts of the navigation (the contexts of the role the user works
 * in) with their saved queries below them, once. Choosing a query (double click or Enter) makes it
 * the chosen one, whose FilterId, DmsContextId and IndexTableName the DAP entry reads to build the
 * execute key of its list, and reports it (QueryChosen).
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Business.Queries;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation
{
    public class FilterContainerNavigator : UserControl, IFilterContainerNavigator
    {
        private readonly IContextManager contextManager;
        private readonly IQueryManager queryManager;

        public FilterContainerNavigator([ServiceDependency] IContextManager contextManager, [ServiceDependency] IQueryManager queryManager)
        {
            this.contextManager = contextManager;
            this.queryManager = queryManager;
            Tree.Dock = DockStyle.Fill;
            Tree.HideSelection = false;
            Tree.NodeMouseDoubleClick += (sender, e) => Choose(e.Node);
            Tree.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Choose(Tree.SelectedNode);
            };
            Controls.Add(Tree);
            Name = "FilterContainerNavigator";
        }

        public event EventHandler QueryChosen;

        public TreeView Tree { get; } = new TreeView();

        public string TreeSource { get; private set; } = string.Empty;

        public string DapEntry { get; private set; }

        public int FilterId { get; private set; }

        public int DmsContextId { get; private set; }

        public string IndexTableName { get; private set; }

        public void BuildContent(string dapEntry, string key)
        {
            DapEntry = dapEntry;
            TreeSource = key;
            Tree.Nodes.Clear();
            foreach (IDMSContext context in contextManager.GetNavDMSContextCollection())
            {
                TreeNode folder = Tree.Nodes.Add(context.Label);
                folder.Tag = context;
                foreach (IQuery query in queryManager.GetQueriesByContext(context))
                {
                    TreeNode filter = folder.Nodes.Add(query.Name);
                    filter.Tag = query;
                    filter.ToolTipText = query.Description;
                }
            }
            Tree.ExpandAll();
        }

        /// <summary>Chooses the query of the node; a context's node chooses nothing.</summary>
        public void Choose(TreeNode node)
        {
            var query = node?.Tag as IQuery;
            if (query == null)
                return;
            var context = (IDMSContext)node.Parent.Tag;
            FilterId = query.Id;
            DmsContextId = context.ID;
            IndexTableName = context.IndexTableName;
            QueryChosen?.Invoke(this, EventArgs.Empty);
        }
    }
}
