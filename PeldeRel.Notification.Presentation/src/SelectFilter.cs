/*
 * Shows a wizard page where the user ticks saved filters in a tree of check boxes. On load,
 * PrepareItemExplorerUsage builds an item explorer work item through the notification settings
 * manager and shows it in the deck workspace. It then turns on check boxes in the explorer tree
 * and subscribes to AfterCheck, and MarkSelectedItems ticks every node whose entry in
 * Controller.Filter is already selected. Each later tick change spreads down to the node's
 * children and up to its ancestors, and is written back to the matching filter's IsSelected. The
 * itemExplorerWorkItemMain field links these steps, so the explorer must be prepared before the
 * tree is marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.PeldeRel.Business.Queries;
using PeldeRel.Notification.Interface;

using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.MicroParts.ItemExplorer;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Smart part to set the filter and folders.
    /// </summary>
    [SmartPart("PeldeRel.Notification.Smartpart.SettingsWizardFilter")]
    public class SelectFilter : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// Set while UpdateCheckBoxes spreads a change through the tree, so that a nested call
        /// during that time returns at once instead of starting a second cascade.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// Set by PrepareItemExplorerUsage and read by MarkSelectedItems to reach the explorer
        /// tree.
        /// </summary>
        private IItemExplorerWorkItem itemExplorerWorkItemMain;
        /// <summary>
        /// Kept as the raw injected string. OnLoad selects user mode only for the exact value
        /// "User.File", and any other value, including null, selects the other mode.
        /// </summary>
        string isUserFile;
        private System.ComponentModel.IContainer components;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private Torderel.Framework.Windows.Forms.DeckWorkspace deckWorkspaceItemExplorer;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;
        /// <summary>
        /// Created once for each instance and returned unchanged by Key, so every instance reports
        /// its own distinct key.
        /// </summary>
        private readonly string key = Guid.NewGuid().ToString();


        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectFilter"/> class.
        /// </summary>
        /// <param name="isUserFile">Determines whether select the user or common filter</param>
        public SelectFilter([Dependency(Name = "isUserFile")]string isUserFile)
        {
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".ctor", this, isUserFile))
            {
                InitializeComponent();
                this.isUserFile = isUserFile;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [Dependency(NotPresentBehavior = NotPresentBehavior.CreateNew)]
        public SettingsWizardPageController Controller { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e">Event arguments for OnLoad</param>
        protected override void OnLoad(EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".OnLoad", this, e))
            {
                base.OnLoad(e);
                // Replaces the "SelectFilter" name that InitializeComponent assigned.
                Name = "SchedulerWizardView";
                var isUserMode = false;
                if (this.isUserFile == "User.File") isUserMode = true;
                // The explorer tree must exist before MarkSelectedItems can search it, so this
                // call must come first.
                PrepareItemExplorerUsage(this.deckWorkspaceItemExplorer, isUserMode);
                MarkSelectedItems();
            }
        }

        #endregion

        #region FindTreeNodeByTagGuidInternal

        /// <summary>
        /// Depth-first search that returns the first node whose tag data carries an IQuery under
        /// "LocatorKey.Filter" with the given Guid and entry type. Only filter entries set
        /// filterId, so a search for Folder never matches anything. A node's children are searched
        /// only when its data is IItemExplorerStandardData. The direct cast of Tag throws
        /// InvalidCastException for a node whose tag is not a HierarchicalCollectionItem.
        /// </summary>
        private static ExtendedTreeNode FindTreeNodeByTagGuidInternal(IEnumerable<ExtendedTreeNode> extendedTreeNodesCollection,
            Guid tagGuid, ItemExplorerEntryType itemExplorerEntryType)
        {
            using (var trace = Tracer.TraceMethod(Level.Verbose, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." +
                                                     MethodBase.GetCurrentMethod().Name, null, extendedTreeNodesCollection, tagGuid,
                itemExplorerEntryType))
            {
                ExtendedTreeNode returnExtendedTreeNode = null;

                foreach (var extendedTreeNode in extendedTreeNodesCollection)
                {
                    // Once a match is found, the loop keeps running but skips every later node, so
                    // when a Guid appears twice the first node in pre-order wins.
                    if (returnExtendedTreeNode == null)
                    {
                        Guid? filterId = null;
                        var entryType = ItemExplorerEntryType.Other;
                        var queryData = ((HierarchicalCollectionItem)extendedTreeNode.Tag).Data as IItemExplorerStandardData;
                        if (queryData != null)
                        {
                            var customData = queryData.CustomDataDictionary;
                            if (customData != null)
                            {
                                // The folder key is tested first, so a node that carries both keys
                                // is never treated as a filter.
                                if (customData.ContainsKey("LocatorKey.Folder"))
                                {
                                    if (customData["LocatorKey.Folder"] is Torderel.PeldeRel.Business.Queries.IDMSContext)
                                        entryType = ItemExplorerEntryType.Folder;
                                }
                                else if (customData.ContainsKey("LocatorKey.Filter"))
                                {
                                    var query = customData["LocatorKey.Filter"] as IQuery;
                                    if (query != null)
                                    {
                                        filterId = query.Guid;
                                        entryType = ItemExplorerEntryType.Filter;
                                    }
                                }

                                if (filterId.HasValue && itemExplorerEntryType == entryType && filterId.Equals(tagGuid))
                                    returnExtendedTreeNode = extendedTreeNode;
                            }

                            // Recursion happens only after the node itself has failed to match, so
                            // a matching parent is returned ahead of any matching child.
                            if (returnExtendedTreeNode == null && extendedTreeNode.Nodes.Count > 0)
                                returnExtendedTreeNode = FindTreeNodeByTagGuidInternal(extendedTreeNode.Nodes, tagGuid,
                                    itemExplorerEntryType);
                        }
                    }
                }

                Tracer.SetMethodReturnValue(trace, returnExtendedTreeNode);
                return returnExtendedTreeNode;
            }
        }

        /// <summary>
        /// Runs one whole-tree search for each entry in Controller.Filter, because the search in
        /// the Select step also runs for unselected entries. It then ticks the nodes of selected
        /// entries. Entries that have no node in the tree are skipped without error.
        /// </summary>
        private void MarkSelectedItems()
        {
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".MarkSelectedItems", this))
            {
                // Returns without doing anything when the explorer tree is not an ExtendedTree or
                // has no node collection.
                if (!(this.itemExplorerWorkItemMain?.ItemExplorerSmartPart.ExplorerTree is ExtendedTree tree) || tree.Nodes == null) return;

                foreach (var node in this.Controller.Filter
                    .Select(item => new
                    {
                        item,
                        node = FindTreeNodeByTagGuidInternal(tree.Nodes, item.Identifier,
                            ItemExplorerEntryType.Filter)
                    })
                    .Where(e => e.node != null && e.item.IsSelected)
                    .Select(e => e.node))
                {
                    // This method only ticks nodes. Nodes for unselected filters keep whatever
                    // state they already had.
                    node.CheckedState = CheckState.Checked;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepare the control usage of the item explorer.
        /// </summary>
        /// <param name="itemExplorerWorkspace">The item explorer workspace.</param>
        public void PrepareItemExplorerUsage(IWorkspace itemExplorerWorkspace, bool isUserFile)
        {
            // The work item from IWorkItemManager serves only as an existence check. The one
            // actually used is created by the settings manager, which receives the isUserFile
            // flag. Each early return leaves the tree without check boxes and without the
            // AfterCheck handler.
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".PrepareItemExplorerUsage", this,
                itemExplorerWorkspace, isUserFile))
            {
                // Create new WorkItem for ItemExplorer
                this.itemExplorerWorkItemMain =
                    this.Controller.WorkItem.Services.Get<IWorkItemManager>()
                        .GetWorkItem(this.Controller.WorkItem, typeof(IItemExplorerWorkItem)) as
                        IItemExplorerWorkItem;

                if (this.itemExplorerWorkItemMain == null) return;

                var settingsManager = this.Controller.WorkItem.Services.Get<INotificationSettingsManager>();
                if (settingsManager == null) return;
                // Overwrites the work item fetched above with the one built for the given explorer
                // key and mode.
                this.itemExplorerWorkItemMain =
                    settingsManager.CreateItemExplorerEntries(
                        "PeldeRel.Notification.ObjectExplorerClientKey.OverviewFilter", this.Controller.WorkItem,
                        isUserFile);

                // Shows the explorer in the given workspace. Its ExplorerTree is read after this
                // call.
                this.itemExplorerWorkItemMain.Run(itemExplorerWorkspace);

                if (!(this.itemExplorerWorkItemMain.ItemExplorerSmartPart.ExplorerTree is ExtendedTree extendedTreeMain))
                    return;
                extendedTreeMain.CheckBoxes = true;
                // From now on every tick change goes through ExtendedTreeAfterCheck. Calling this
                // method again adds another handler to the new tree.
                extendedTreeMain.AfterCheck += ExtendedTreeAfterCheck;
                extendedTreeMain.SingleClickMode = false;
                extendedTreeMain.ShowNodeToolTips = true;
                extendedTreeMain.ShowPlusMinus = true;
                extendedTreeMain.CommandBarHost = null;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Spreads the check state through the tree first, then syncs only the node that raised the
        /// event. If a nested AfterCheck arrives during a cascade, UpdateCheckBoxes returns at once
        /// because of isUpdating, but the filter sync below still runs for that node.
        /// </summary>
        private void ExtendedTreeAfterCheck(object sender, Torderel.Framework.Windows.Controls.ExtendedTreeEventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".ExtendedTreeAfterCheck", this, sender, e))
            {
                UpdateCheckBoxes(e.Node);
                var data = ((HierarchicalCollectionItem)e.Node.Tag).Data as IItemExplorerStandardData;
                if (data == null) return;
                // Folder entries and other entries stop here, so only nodes that carry a filter
                // query change a selection.
                if (!data.CustomDataDictionary.ContainsKey("LocatorKey.Filter")) return;
                var filter = data.CustomDataDictionary["LocatorKey.Filter"] as IQuery;
                if (filter == null) return;
                {
                    // Updates every entry with the same Identifier, so duplicate entries stay
                    // consistent. Only Checked counts as selected, so Indeterminate clears
                    // IsSelected. The cast throws if an entry is not a SchedulerFilter.
                    foreach (var schedulerFilter in Controller.Filter.Where(schedulerFilter => schedulerFilter.Identifier == filter.Guid))
                    {
                        ((SchedulerFilter)schedulerFilter).IsSelected = e.Node.CheckedState == CheckState.Checked;
                    }
                }
            }
        }

        #endregion

        #region UpdateCheckBoxes

        /// <summary>
        /// Pushes the node's state down to its descendants first, then recomputes each ancestor.
        /// The isUpdating flag is reset only when both steps finish normally.
        /// </summary>
        private void UpdateCheckBoxes(ExtendedTreeNode treeNode)
        {
            using (Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".UpdateCheckBoxes", this, treeNode))
            {
                if (isUpdating) return;
                isUpdating = true;
                SetSubCheckBoxes(treeNode);
                SetParentCheckBoxes(treeNode);
                isUpdating = false;
            }
        }

        /// <summary>
        /// Recomputes the parent from the changed node and its siblings, then walks up one level
        /// per call. For example, if the node is Checked and every sibling is Checked, the parent
        /// becomes Checked. If the node is Unchecked and every sibling is Unchecked, the parent
        /// becomes Unchecked unless it is already Checked, in which case it stays Checked. Any mix
        /// of states, or an Indeterminate node, makes the parent Indeterminate.
        /// </summary>
        private static void SetParentCheckBoxes(ExtendedTreeNode treeNode)
        {
            using (Tracer.TraceMethod(Level.Verbose, typeof(SelectFilter).FullName + "." + MethodBase.GetCurrentMethod().Name,
                null, treeNode))
            {
                var parentChecked = treeNode.CheckedState;
                var parentNode = treeNode.Parent;
                if (parentNode == null) return;
                var allSiblingsTheSame = true;
                switch (parentChecked)
                {
                    case CheckState.Checked:
                    case CheckState.Unchecked:
                        // Any() also visits the changed node itself, and that node always equals
                        // its own state, so only its siblings can break the match.
                        if (parentNode.Nodes.Any(siblingNode => siblingNode.CheckedState != parentChecked))
                            allSiblingsTheSame = false;
                        break;
                    case CheckState.Indeterminate:
                        allSiblingsTheSame = false;
                        break;
                    default:
                        break;
                }

                if (allSiblingsTheSame)
                {
                    if (parentNode.CheckedState != CheckState.Checked)
                        parentNode.CheckedState = parentChecked;
                }
                else
                {
                    parentNode.CheckedState = CheckState.Indeterminate;
                }

                // Recursion stops when the parent is a top-level node, which has already been
                // updated in this call. For example, with A > B > C, ticking C updates B, then A,
                // and then stops.
                if (parentNode.Parent != null)
                    SetParentCheckBoxes(parentNode);
            }
        }

        /// <summary>
        /// Copies the node's state to all of its descendants, recursing one level per call.
        /// Unchecked always spreads down. Checked spreads down unless Ctrl alone is held, so a
        /// Ctrl+click ticks only the clicked node. Ctrl+Shift still spreads down, because the test
        /// compares against Keys.Control exactly. Indeterminate leaves the children unchanged.
        /// </summary>
        private static void SetSubCheckBoxes(ExtendedTreeNode treeNode)
        {
            using (Tracer.TraceMethod(Level.Verbose, typeof(SelectFilter).FullName + "." + MethodBase.GetCurrentMethod().Name,
                null, treeNode))
            {
                var check = treeNode.CheckedState;
                switch (check)
                {
                    case CheckState.Unchecked:
                    // The guarded case must come before the plain Checked case below, which
                    // catches only the Ctrl-held clicks.
                    case CheckState.Checked when ModifierKeys != Keys.Control:
                        foreach (ExtendedTreeNode childNode in treeNode.Nodes)
                        {
                            childNode.CheckedState = check;
                            SetSubCheckBoxes(childNode);
                        }
                        break;
                    case CheckState.Checked:
                        return;
                    case CheckState.Indeterminate:
                        return;
                }
            }
        }

        #endregion

        #region Implementation of ISmartPart

        [ServiceDependency]
        public ISmartPartManager SmartPartManager { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is adapter.
        /// </summary>
        /// <value><c>true</c> if this instance is adapter; otherwise, <c>false</c>.</value>
        public bool IsAdapter
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".get_IsAdapter", this))
                {
                    Tracer.SetMethodReturnValue(trace, false);
                    // Always false. The control itself is the platform object, as PlatformObject
                    // shows.
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the platform object.
        /// </summary>
        /// <value>The platform object.</value>
        public object PlatformObject
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".get_PlatformObject", this))
                {
                    // Returns the control itself, not a wrapped object.
                    object retvalue = this;
                    Tracer.SetMethodReturnValue(trace, retvalue);
                    return retvalue;
                }
            }
        }

        /// <summary>
        /// Gets the key which is used by Torderel.Framework.PresentationModel.Workspaces.IWorkspaceManager to identify type of this SmartPart.
        /// </summary>
        public string Key
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".get_Key", this))
                {
                    Tracer.SetMethodReturnValue(trace, this.key);
                    return this.key;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo" /> for
        /// the given type of <see cref="Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo" />.
        /// </summary>
        /// <param name="smartPartInfoType"><see cref="Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo" />Type of value to get\set.</param>
        /// <returns>
        /// Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo of the given type.
        /// </returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            using (var trace = Tracer.TraceMethod(Level.Verbose, GetType().ToString() + ".GetSmartPartInfo", this,
                smartPartInfoType))
            {
                // Delegates to infoProvider, which holds only the windowSmartPartInfo that
                // InitializeComponent registers with an empty title and description.
                var returnValue = infoProvider.GetSmartPartInfo(smartPartInfoType);
                Tracer.SetMethodReturnValue(trace, returnValue);
                return returnValue;
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns extendedPanel1, which InitializeComponent created with this
                // container.
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Creates the panel, the deck workspace and the label, and registers the window info with
        /// infoProvider. It runs in the constructor because OnLoad and GetSmartPartInfo rely on
        /// these fields. The label text is read from the class's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFilter));
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.extendedPanel1 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.deckWorkspaceItemExplorer = new Torderel.Framework.Windows.Forms.DeckWorkspace();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel1)).BeginInit();
            this.extendedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.Title = "";
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // extendedPanel1
            // 
            this.extendedPanel1.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.Normal;
            this.extendedPanel1.BackColor = System.Drawing.Color.White;
            this.extendedPanel1.Controls.Add(this.deckWorkspaceItemExplorer);
            this.extendedPanel1.Controls.Add(this.extendedLabel1);
            this.extendedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedPanel1.Location = new System.Drawing.Point(0, 0);
            this.extendedPanel1.Name = "extendedPanel1";
            this.extendedPanel1.Size = new System.Drawing.Size(430, 370);
            this.extendedPanel1.TabIndex = 0;
            // 
            // deckWorkspaceItemExplorer
            // 
            this.deckWorkspaceItemExplorer.Location = new System.Drawing.Point(3, 3);
            this.deckWorkspaceItemExplorer.Name = "deckWorkspaceItemExplorer";
            this.deckWorkspaceItemExplorer.Size = new System.Drawing.Size(424, 255);
            this.deckWorkspaceItemExplorer.TabIndex = 2;
            this.deckWorkspaceItemExplorer.TabStop = false;
            this.deckWorkspaceItemExplorer.Text = "deckWorkspace1";
            this.deckWorkspaceItemExplorer.WorkItem = null;
            this.deckWorkspaceItemExplorer.WorkspaceManager = null;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Location = new System.Drawing.Point(12, 264);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(403, 86);
            this.extendedLabel1.TabIndex = 1;
            this.extendedLabel1.Text = resources.GetString("extendedLabel1.Text");
            // 
            // SelectFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.extendedPanel1);
            this.Name = "SelectFilter";
            this.Size = new System.Drawing.Size(430, 370);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel1)).EndInit();
            this.extendedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
