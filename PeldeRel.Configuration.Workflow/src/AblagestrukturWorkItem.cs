/*
 * Runs the filing-structure screen as a work item and hands the selected entry to child dialog
 * work items. On run it creates its view once, updates counters through IArpManager, stores the
 * Bereich collection in State and activates, which shows the view in the injected deck workspace
 * and publishes its action context. Each action method reads the selected grid row from State and
 * picks a branch by the runtime class name of the row's bound object. It then registers the
 * selected object or a parent as a named dependency, adds and runs the child work item, and
 * unregisters the dependency. After the dialog it replaces the collection in State.
 */
using PeldeRel.Configuration.Interface.Business.ARP;
using System;
using System.Diagnostics.CodeAnalysis;
using PeldeRel.Configuration.Interface;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ActionModel;
using System.ComponentModel;



#pragma warning disable AZ5011 // Externally visible methods should have parameter validation
#pragma warning disable AZ5001 // Check for null before using
#pragma warning disable AZ5004 // Use using statement
#pragma warning disable AZ5003 // Implementation of IDisposable missing
#pragma warning disable AZ5019 // Conditionally implementing IDisposable

using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Workflow
{
    /// <summary>
    /// The main workitem for the ARP view
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.AblagestrukturWorkItem")]
    public sealed class AblagestrukturWorkItem: UIWorkItem
    {
        /// <summary>
        /// The action context for the ARP
        /// </summary>
        private AblagestrukturActionContext actionContext;

        /// <summary>
        /// Workspace for the deck
        /// </summary>
        readonly IWorkspace deckWorkspace;
        /// <summary>
        /// The SmartPart for the ARP view;
        /// </summary>
        ISmartPart smartPart;


        /// <summary>
        /// Constructor for the AblagestrukturWorkItem class.
        /// </summary>
        /// <param name="deckWorkspace">The deck workspace</param>
        public AblagestrukturWorkItem(
           [Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace)
        {
            // The workspace comes from the named dependency on the constructor parameter. It may
            // be null: OnActivated checks it and then skips showing the view, but still activates
            // the action context.
            this.deckWorkspace = deckWorkspace;
        }

        /// <summary>
        /// Raised when the current workitem requests activation of an action context.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// Raised when the current workitem requests deactivation of an action context.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// Raised when the current workitem requests removal of an action context.
        /// </summary>
        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;


        /// <summary>
        /// Called after this object has been created and initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            // The recorder scope is opened with the method name and disposed by the using block on
            // every exit, including early returns and exceptions; every method below uses the same
            // pattern with its own name.
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // The action context is created once, after base initialization, and kept in a
                // field. The activate, deactivate and remove events all pass this same instance,
                // so every published event refers to one context for the life of the work item.
                this.actionContext = this.Items.AddNew<AblagestrukturActionContext>();
            }
        }

        /// <summary>
        ///  Called after the WorkItem is added to the workItems collection of the work item that spawned it.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // The null check means the SmartPart is created only on the first run; a later run
                // reuses the existing view instead of adding a second one with the same name.
                if (this.smartPart == null)
                {
                    this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart("PeldeRel.Configuration.Presentation.AblagestrukturView", "PeldeRel.Configuration.Presentation.AblagestrukturView", this);
                }

                // The counters are updated before the collection is fetched, so the collection
                // stored next is read after that update.
                this.Services.Get<IArpManager>().UpdateArpCounters();

                // This is the same State key that RefreshList overwrites after every dialog. The
                // selected row lives under a separate State key, which the action methods read.
                State["PeldeRel.Configuration.Ablagestruktur.Data"] = this.Services.Get<IArpManager>().GetBereichCollection(); 
                // Activation is requested last, once the view exists and the data is in State, so
                // OnActivated has a SmartPart to show.
                this.Activate();
            }
        }

        /// <summary>
        ///  Called after the WorkItem is activation.
        /// </summary>
        protected override void OnActivated()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // With no injected workspace the view is not shown, but the ActivateActionContext
                // event below is still raised.
                if (this.deckWorkspace != null)
                {
                    this.deckWorkspace.Show(this.smartPart);
                }

                // The event is copied to a local before the null check, so a subscriber that
                // unsubscribes between the check and the call cannot cause a null reference. The
                // deactivate and terminate handlers use the same pattern.
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;

                if (handler != null)
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }

        /// <summary>
        ///  Invoked when <see cref="P:Microsoft.Practices.CompositeUI.WorkItems.WorkItem.State"/> of this work item is no longer Active and it has moved to the <see cref="F:Microsoft.Practices.CompositeUI.WorkItems.WorkItemState.Deactivating"/> state. 
        /// </summary>
        [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "It is intentially used by third party module.")]
        protected override void OnDeactivated()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                // Deactivation passes the same actionContext instance that OnActivated published,
                // after base deactivation has run.
                EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;

                if (handler != null)
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }

        /// <summary>
        /// Called when this work item is ending its life.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method allows the work item to perform cleanup before it is terminated. It offers a 
        /// <see cref="T:System.ComponentModel.CancelEventArgs"/> object that allows the work item 
        /// to cancel the termination.  If the work item is terminated because of a call to <see cref="WorkItem.CancelRun"/>,
        ///  <see cref="WorkItem.State"/> will be <see cref="WorkItemState.TerminatingCancelled"/>.
        /// </para>
        /// </remarks>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);

                // Removal is published after base termination handling, again with the context
                // created in OnInitialized.
                EventHandler<ActionContextEventArgs> handler = this.RemoveActionContext;

                if (handler != null)
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
            }
        }

        #region BereichActions
        public void OpenNewBereichView()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OpenNewBereichView", "PeldeRel.Configuration", this))
            {
                // Creating a Bereich needs no selection, so no dependency is registered before the
                // child work item is added and run.
                AblagestrukturNewEditBereichWorkItem newBereichWorkItem = WorkItems.AddNew<AblagestrukturNewEditBereichWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditBereichWorkItem");

                newBereichWorkItem.Run();
                // RefreshList runs as soon as Run returns and replaces the collection in State,
                // whether or not the dialog saved anything.
                RefreshList();
            }
        }
        #endregion

        #region OrdnerActions
        public void OpenNewOrdnerView()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OpenNewOrdnerView", "PeldeRel.Configuration", this))
            {
                // If no row is selected, the cast yields null, no dialog opens, and only the list
                // is refreshed.
                Framework.Windows.Controls.GridRow gridRow = State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as Framework.Windows.Controls.GridRow;

                if (gridRow != null)
                {
                    // The branch is chosen by the class name of the bound object, not by the
                    // interface it implements. A class with any other name, even one implementing
                    // IArpBereich, falls to the final else.
                    Type rowType = gridRow.BindedObject.GetType();

                    if (rowType.Name == "ArpBereich")
                    {
                        // Bereich is selected
                        IArpBereich selectedBereich = (gridRow.BindedObject as IArpBereich);

                        if (selectedBereich != null)
                        {
                            // The Bereich must be registered before AddNew, because dependencies
                            // such as the one on this class's own constructor are resolved when
                            // the object is built. The returned key is kept so that exactly this
                            // registration can be removed later.
                            var key = Items.RegisterDependency(typeof(IArpBereich), "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichOrdner", selectedBereich);

                            // Create NewEditOrdnerWorkItem
                            AblagestrukturNewEditOrdnerWorkItem newOrdnerWorkItem = WorkItems.AddNew<AblagestrukturNewEditOrdnerWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem");

                            newOrdnerWorkItem.Run();

                            // Unregistering after Run stops this selection from reaching a later
                            // dialog that resolves the same key.
                            Items.UnregisterDependency(key);
                        }
                    }
                    else if (rowType.Name == "ArpOrdner")
                    {
                        // Ordner is selected
                        IArpOrdner selectedOrdner = (gridRow.BindedObject as IArpOrdner);

                        if (selectedOrdner != null)
                        {
                            // For an Ordner row the parent Bereich is registered, under the same
                            // key and as IArpBereich. This dependency always carries a Bereich,
                            // never the Ordner itself.
                            var key = Items.RegisterDependency(typeof(IArpBereich), "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichOrdner", selectedOrdner.Bereich);

                            // Create NewEditOrdnerWorkItem
                            AblagestrukturNewEditOrdnerWorkItem newOrdnerWorkItem = WorkItems.AddNew<AblagestrukturNewEditOrdnerWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem");

                            newOrdnerWorkItem.Run();

                            Items.UnregisterDependency(key);
                        }
                    }
                    else if (rowType.Name == "ArpRegister")
                    {
                        // Register is selected
                        IArpRegister selectedRegister = (gridRow.BindedObject as IArpRegister);

                        if (selectedRegister != null)
                        {
                            // A Register row walks two levels up. For a Register in Ordner O of
                            // Bereich B, the registered object is B.
                            var key = Items.RegisterDependency(typeof(IArpBereich), "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichOrdner", selectedRegister.Ordner.Bereich);

                            // Create NewEditOrdnerWorkItem
                            AblagestrukturNewEditOrdnerWorkItem newOrdnerWorkItem = WorkItems.AddNew<AblagestrukturNewEditOrdnerWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem");

                            newOrdnerWorkItem.Run();

                            Items.UnregisterDependency(key);
                        }
                    }
                    else
                    {
                        // no matching row type, so just create NewEditOrdnerWorkItem
                        AblagestrukturNewEditOrdnerWorkItem newOrdnerWorkItem = WorkItems.AddNew<AblagestrukturNewEditOrdnerWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem");

                        // Any other bound type opens the Ordner dialog with no Bereich registered.
                        newOrdnerWorkItem.Run();
                    }
                }

                // Refresh runs on every path, including when no row was selected.
                RefreshList();
            }
        }
        #endregion

        #region RegisterActions
        public void OpenNewRegisterView()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "OpenNewRegisterView", "PeldeRel.Configuration", this))
            {
                // Works like OpenNewOrdnerView one level down: the dependency is an IArpOrdner
                // under the SelectedOrdnerRegister key.
                Framework.Windows.Controls.GridRow gridRow = State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as Framework.Windows.Controls.GridRow;
                if (gridRow != null)
                {
                    Type rowType = gridRow.BindedObject.GetType();

                    // A Bereich row is not matched here. It goes to the else branch and opens the
                    // dialog with no Ordner registered.
                    if (rowType.Name == "ArpOrdner")
                    {
                        // Ordner is selected
                        IArpOrdner selectedOrdner = (gridRow.BindedObject as IArpOrdner);

                        if (selectedOrdner != null)
                        {
                            // A selected Ordner is registered as itself, as the parent for the new
                            // Register.
                            var key = Items.RegisterDependency(typeof(IArpOrdner), "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerRegister", selectedOrdner);

                            AblagestrukturNewEditRegisterWorkItem newRegisterWorkItem = WorkItems.AddNew<AblagestrukturNewEditRegisterWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditRegisterWorkItem");

                            newRegisterWorkItem.Run();

                            Items.UnregisterDependency(key);
                        }
                    }
                    else if (rowType.Name == "ArpRegister")
                    {
                        // Register is selected
                        IArpRegister selectedRegister = (gridRow.BindedObject as IArpRegister);

                        if (selectedRegister != null)
                        {
                            // For a Register row its own Ordner is registered. For a Register in
                            // Ordner O, O is passed.
                            var key = Items.RegisterDependency(typeof(IArpOrdner), "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerRegister", selectedRegister.Ordner);

                            AblagestrukturNewEditRegisterWorkItem newRegisterWorkItem = WorkItems.AddNew<AblagestrukturNewEditRegisterWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditRegisterWorkItem");

                            newRegisterWorkItem.Run();

                            Items.UnregisterDependency(key);
                        }
                    }
                    else
                    {
                        // no matching row type, so just create NewEditRegisterWorkItem
                        AblagestrukturNewEditRegisterWorkItem newRegisterWorkItem = WorkItems.AddNew<AblagestrukturNewEditRegisterWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditRegisterWorkItem");

                        // Any unmatched type, including ArpBereich, opens the Register dialog with
                        // no Ordner registered.
                        newRegisterWorkItem.Run();
                    }
                }

                // The list is refreshed even when no row was selected and nothing was opened.
                RefreshList();
            }
        }
        #endregion

        #region Delete
        public void DeleteEntry()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "DeleteEntry", "PeldeRel.Configuration", this))
            {
                // With no selected row, the method does nothing, not even a refresh.
                Framework.Windows.Controls.GridRow gridRow = State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as Framework.Windows.Controls.GridRow;
                if (gridRow != null)
                {
                    Type rowType = gridRow.BindedObject.GetType();

                    // Each case only runs the multiple-use check for its type. An unmatched type
                    // name skips every check and goes straight to the delete dialog.
                    switch (rowType.Name)
                    {
                        case "ArpBereich":
                            // Bereich is selected
                            IArpBereich selectedBereich = (gridRow.BindedObject as IArpBereich);
                            if (selectedBereich != null)
                            {
                                // If the id is used more than once, message DMS90031 is shown and
                                // the method returns before anything is registered, so no delete
                                // dialog opens and the list is not refreshed.
                                if (this.Services.Get<IArpManager>().ExistBereichIdMultiple(selectedBereich.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }
                            }
                            break;
                        case "ArpOrdner":
                            // Ordner is selected
                            IArpOrdner selectedOrdner = (gridRow.BindedObject as IArpOrdner);
                            if (selectedOrdner != null)
                            {
                                // The same check for the Ordner id, with the same message and
                                // early return.
                                if (this.Services.Get<IArpManager>().ExistOrdnerIdMultiple(selectedOrdner.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }
                            }
                            break;
                        case "ArpRegister":
                            // Register is selected
                            IArpRegister selectedRegister = (gridRow.BindedObject as IArpRegister);
                            if (selectedRegister != null)
                            {
                                // The same check for the Register id.
                                if (this.Services.Get<IArpManager>().ExistRegisterIdMultiple(selectedRegister.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }
                            }
                            break;
                    }

                    // set selected gridRow fpr Delete work item
                    var key = Items.RegisterDependency(typeof(Framework.Windows.Controls.GridRow), "DependencyResolutionLocatorKey.AblagestrukturSelectedDeleteRow", gridRow);

                    // The whole GridRow is registered under the SelectedDeleteRow key, not its
                    // bound object. The delete work item therefore receives the row for every
                    // type, including unmatched ones.
                    AblagestrukturDeleteWorkItem deleteWorkItem = WorkItems.AddNew<AblagestrukturDeleteWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturDeleteWorkItem");

                    deleteWorkItem.Run();

                    // The row registration is removed before the list is reloaded.
                    Items.UnregisterDependency(key);
                    RefreshList();
                }
            }
        }
        #endregion

        #region Edit
        public void EditEntry()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "EditEntry", "PeldeRel.Configuration", this))
            {
                // Edit registers the selected object itself, each under its own type and an Id
                // key. The create actions instead use the SelectedBereichOrdner and
                // SelectedOrdnerRegister keys for a parent. The same NewEdit work items are
                // created in both cases.
                Framework.Windows.Controls.GridRow gridRow = State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as Framework.Windows.Controls.GridRow;
                if (gridRow != null)
                {
                    Type rowType = gridRow.BindedObject.GetType();

                    switch (rowType.Name)
                    {
                        case "ArpBereich":
                            // Bereich is selected
                            IArpBereich selectedBereich = (gridRow.BindedObject as IArpBereich);
                            if (selectedBereich != null)
                            {
                                // The multiple-use check comes first. If it fails, the message is
                                // shown and the method returns with nothing registered and no
                                // refresh.
                                if (this.Services.Get<IArpManager>().ExistBereichIdMultiple(selectedBereich.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }

                                // The Bereich is registered only after the check passes, so the
                                // edit dialog never receives an entry that failed it.
                                var key = Items.RegisterDependency(typeof(IArpBereich), "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichId", selectedBereich);

                                AblagestrukturNewEditBereichWorkItem editBereichWorkItem = WorkItems.AddNew<AblagestrukturNewEditBereichWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditBereichWorkItem");

                                editBereichWorkItem.Run();

                                Items.UnregisterDependency(key);
                            }
                            break;
                        case "ArpOrdner":
                            // Ordner is selected
                            IArpOrdner selectedOrdner = (gridRow.BindedObject as IArpOrdner);
                            if (selectedOrdner != null)
                            {
                                if (this.Services.Get<IArpManager>().ExistOrdnerIdMultiple(selectedOrdner.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }

                                // The Ordner itself is passed as IArpOrdner under
                                // SelectedOrdnerId, not its parent Bereich as when creating.
                                var key = Items.RegisterDependency(typeof(IArpOrdner), "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerId", selectedOrdner);

                                AblagestrukturNewEditOrdnerWorkItem editOrdnerWorkItem = WorkItems.AddNew<AblagestrukturNewEditOrdnerWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem");

                                editOrdnerWorkItem.Run();

                                Items.UnregisterDependency(key);
                            }
                            break;
                        case "ArpRegister":
                            // Register is selected
                            IArpRegister selectedRegister = (gridRow.BindedObject as IArpRegister);
                            if (selectedRegister != null)
                            {
                                if (this.Services.Get<IArpManager>().ExistRegisterIdMultiple(selectedRegister.Id))
                                {
                                    // check multiple usage
                                    Services.Get<IMessageManager>().Show(this, "DMS90031");
                                    return;
                                }

                                // The Register itself is passed as IArpRegister under
                                // SelectedRegisterId.
                                var key = Items.RegisterDependency(typeof(IArpRegister), "DependencyResolutionLocatorKey.AblagestrukturSelectedRegisterId", selectedRegister);

                                AblagestrukturNewEditRegisterWorkItem editRegisterWorkItem = WorkItems.AddNew<AblagestrukturNewEditRegisterWorkItem>("PeldeRel.Configuration.Workflow.AblagestrukturNewEditRegisterWorkItem");

                                editRegisterWorkItem.Run();

                                Items.UnregisterDependency(key);
                            }
                            break;
                    }
                    // Reached for any selected row, including an unmatched type name where no
                    // dialog opened; only the early returns skip it.
                    RefreshList();
                }
            }
        }
        #endregion

        private void RefreshList()
        {
            using (Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder.RecordScope(Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons.Functional, PeldeRel.Configuration.Interface.OpCodes.KonfigToolWorkflowModule.AblagestrukturWorkItem, "RefreshList", "PeldeRel.Configuration", this))
            {
                // A fresh collection is fetched and overwrites the State value. Only the
                // collection is fetched again; the counter update done in OnRunStarted is not
                // repeated here.
                State["PeldeRel.Configuration.Ablagestruktur.Data"] = this.Services.Get<IArpManager>().GetBereichCollection();
            }
        }
    }
}
