/*
 * Runs the dialog step that creates one filing description or edits one or several existing ones,
 * and writes the result back through the data manager. When the run starts, it opens a workspace
 * and view, loads the lookup lists into the WorkItem State, and stores the object to edit under
 * one State key. That object is a fresh one when no rows were passed, the grid row's own object
 * for one row, or a merged object for several rows, where any value that differs between rows is
 * replaced by the "<mehrfache Werte>" marker. SaveChanges reads that object back, checks the name
 * and the format rule, then adds it, updates the single row, or copies every non-marker value onto
 * each selected row. The action context created at initialization is published on activation,
 * deactivation and termination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Configuration.Data.Business.ARP;
using PeldeRel.Configuration.Data.Business;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Interfaces;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace PeldeRel.Configuration.Workflow
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;

    using PeldeRel.Configuration.Data.Business.ARP;
    using PeldeRel.Configuration.Interface.Business.ARP;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.WorkItemModel;
    using PeldeRel.Configuration.Interface.OpCodes;
    using PeldeRel.Configuration.Data.Business;

    /// <summary>
    /// new workitem for changing data
    /// </summary>
    [WorkItem("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem")]

    public sealed class VerschlagwortungskniggeNewEditWorkItem : UIWorkItem
    {
        #region private Fields

        /// <summary>
        /// Created once in OnInitialized and passed unchanged to the activate, deactivate and
        /// remove publications, so all three refer to the same context.
        /// </summary>
        private VerschlagwortungskniggeNewEditActionContext actionContext;
        /// <summary>
        /// Backing field for ArpManager; stays null until an access finds the service.
        /// </summary>
        private IArpManager arpManager;
        /// <summary>
        /// Backing field for SaperionAccessController, which only CheckFormatregel uses.
        /// </summary>
        private ISaperionAccessController saperionAccessController = null;
        /// <summary>
        /// Rows handed over from the grid: null means create mode, one row means plain edit, and
        /// more rows mean merged multi-edit. SaveChanges reads Count again, so the mode chosen at
        /// start also decides how saving works.
        /// </summary>
        private readonly IList<GridRow> selectedRow;

        /// <summary>
        /// View created in OnRunStarted; ShellWorkspaceSmartPartClosing compares against its
        /// PlatformObject so that it reacts only when this view closes.
        /// </summary>
        private ISmartPart smartPart;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initializes a new instance of the VerschlagwortungskniggeNewEditWorkItem class.
        /// </summary>
        /// <param name="selectedRow">Sender for selection</param>
        public VerschlagwortungskniggeNewEditWorkItem(
            [Dependency(Name = "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", NotPresentBehavior = NotPresentBehavior.ReturnDefault)]
            IList<GridRow> selectedRow)
        {
            // With NotPresentBehavior.ReturnDefault the list is null when no selection was
            // registered, and OnRunStarted treats that as create mode.
            this.selectedRow = selectedRow;
        }

        #endregion

        #region Event Publications

        /// <summary>
        /// The activate action context.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        /// <summary>
        /// The deactivate action context.
        /// </summary>
        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        /// <summary>
        /// The remove action context.
        /// </summary>
        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Properties und Methoden

        /// <summary>
        /// Fetches the service on first use and caches it. While the service is missing the field
        /// stays null, every access asks again, and callers check the result for null.
        /// </summary>
        private IArpManager ArpManager
        {
            get
            {
                if (this.arpManager == null)
                {
                    this.arpManager = this.Services.Get<IArpManager>();
                }

                return this.arpManager;
            }
        }

        /// <summary>
        /// Same lazy lookup and caching as ArpManager, for the controller that tells whether a name
        /// is a database field.
        /// </summary>
        private ISaperionAccessController SaperionAccessController
        {
            get
            {
                if (saperionAccessController == null)
                {
                    saperionAccessController = this.Services.Get<ISaperionAccessController>();
                }

                return saperionAccessController;
            }
        }

        /// <summary>
        /// Use this method to initialize the WorkItem after loading and referencing (during <see cref="M:Microsoft.Practices.CompositeUI.UIComposition`1.Compose" />).
        /// </summary>
        protected override void OnInitialized()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // Items.AddNew builds the context and keeps it as an item of this WorkItem; the
                // field must be set before the activate publication sends it out.
                this.actionContext = this.Items.AddNew<VerschlagwortungskniggeNewEditActionContext>();
            }
        }

        /// <summary>
        /// Activity started.
        /// </summary>
        protected override void OnActivated()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();
                // Copying the event to a local before the null check makes the check and the call
                // use the same delegate list.
                EventHandler<ActionContextEventArgs> handler = this.ActivateActionContext;
                if (handler != null)
                {
                    // Publishes this WorkItem's context on the activate topic each time the
                    // WorkItem becomes active.
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// All members of the WorkItem tree have been connected and tested (services have been published,
        /// UI components have been created). Since UIComposition is top-down and SmartParts are
        /// aggregated Items, created bottom-up, this will be called after SmartParts have been created.
        /// This is the place for a top-most WorkItem to create workspaces and show top-level SmartParts.
        /// It is also the place for a WorkItem to subscribe to services or events, register event
        /// handlers, and begin creating Controllers.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // Display workspace and view
                var workspace = this.Services.Get<IWorkspaceManager>().AddNewWorkspace(System.Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                // The new SDI workspace is only used as an IShellWorkspace. If the cast yields
                // null, the window is not named, no closing handler is attached, and the view is
                // never shown at the end of this method.
                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "VerschlagwortungskniggeNewEditView";
                    // Closing the window then terminates this WorkItem through
                    // ShellWorkspaceSmartPartClosing.
                    workspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                // The view is created now but shown only at the end of this method, after every
                // State entry below has been filled.
                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditView", this);

                // Without the area service the area collection entry stays unset, and the
                // multi-edit merge skips its area, folder and register checks.
                if (this.ArpManager != null)
                {
                    // Area collection with its folders and registers; the multi-edit merge below
                    // may replace it with a collection that carries marker entries.
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = this.ArpManager.GetBereichCollection();
                }

                // The data manager supplies the lookup lists, the new object in create mode, and
                // every later save operation.
                var manager = this.Services.Get<IDmsDataManger>();
                if (manager != null)
                {
                    // Each lookup list is stored under its own fixed key, and the merge below may
                    // overwrite single keys with lists that contain a marker entry.
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder"] = manager.GetFieldsList();
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData"] = manager.GetPeDokuArt();
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData"] = manager.GetPaDokuArt();
                    // Sender and recipient come from two separate GetAbsEmpf calls, and the merge
                    // replaces each of the two keys independently.
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData"] = manager.GetAbsEmpf();
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData"] = manager.GetAbsEmpf();
                    // The format rules from the data manager are stored under the Beschreibungen
                    // key.
                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen"] = manager.GetFormatregeln();
                }

                // Null selection leads to create mode in the else branch; any list, even an empty
                // one, leads to edit mode.
                if (this.selectedRow != null)
                {
                    // With a single row, the grid's own object becomes the edit target instead of
                    // a copy. If BindedObject is not an IBetreff, null is stored and SaveChanges
                    // then does nothing.
                    if (this.selectedRow.Count == 1)
                    {
                        var betreff = this.selectedRow[0].BindedObject as IBetreff;
                        this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = betreff;
                    }
                    else
                    {
                        // Multi-edit: a fresh Betreff collects the values common to all rows. An
                        // empty list also ends up here and yields a default Betreff with nothing
                        // merged.
                        IBetreff generalBetreff = new Betreff();

                        if (this.selectedRow.Count > 0)
                        {
                            // The first row seeds every compared field, so a field keeps the first
                            // row's value unless a later row differs from it.
                            var firstRow = this.selectedRow[0].BindedObject as IBetreff;

                            if (firstRow != null)
                            {
                                // BetreffExt is not copied, so the merged object has no
                                // description name; SaveChanges does not ask for one when several
                                // rows are edited.
                                generalBetreff.ArpBereichBez = firstRow.ArpBereichBez;
                                generalBetreff.ArpBereichId = firstRow.ArpBereichId;
                                generalBetreff.ArpOrdnerBez = firstRow.ArpOrdnerBez;
                                generalBetreff.ArpOrdnerId = firstRow.ArpOrdnerId;
                                generalBetreff.ArpRegisterBez = firstRow.ArpRegisterBez;
                                generalBetreff.ArpRegisterId = firstRow.ArpRegisterId;

                                generalBetreff.Formatregel = firstRow.Formatregel;
                                generalBetreff.HandakteCheck = firstRow.HandakteCheck;

                                generalBetreff.PaDokuartBez = firstRow.PaDokuartBez;
                                generalBetreff.PaDokuartNr = firstRow.PaDokuartNr;
                                generalBetreff.PaEmpfaengerBez = firstRow.PaEmpfaengerBez;
                                generalBetreff.PaStatus = firstRow.PaStatus;

                                generalBetreff.PeAbsenderBez = firstRow.PeAbsenderBez;
                                generalBetreff.PeDokuartBez = firstRow.PeDokuartBez;
                                generalBetreff.PeDokuartNr = firstRow.PeDokuartNr;
                                generalBetreff.PeStatus = firstRow.PeStatus;

                                generalBetreff.WiBez = firstRow.WiBez;
                            }
                        }

                        // Compares every row, the first one included, against the merged object; a
                        // row that matches changes nothing.
                        foreach (var gridRow in this.selectedRow)
                        {
                            var rowBetreff = gridRow.BindedObject as IBetreff;

                            if (rowBetreff != null)
                            {
                                // Set when the area is already marked, or once the area or folder
                                // of this row was marked, which skips the folder and register
                                // checks for this row.
                                bool ordnerRnVorhanden = generalBetreff.ArpBereichBez == "<mehrfache Werte>";

                                // Area differs: a marker area with Id 99999 is added to the
                                // collection returned by a new GetBereichCollection call, and the
                                // merged object is pointed at it. Because the merged value is
                                // tested for the marker, this branch does not run again once the
                                // area is marked.
                                if (rowBetreff.ArpBereichBez != generalBetreff.ArpBereichBez && generalBetreff.ArpBereichBez != "<mehrfache Werte>" && ArpManager != null)
                                {
                                    var arpBereichCollection = ArpManager.GetBereichCollection();
                                    arpBereichCollection.Add(new ArpBereich { Name = ("<mehrfache Werte>"), NameDms = "<mehrfache Werte>", Id = 99999});
                                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereichCollection;
                                    generalBetreff.ArpBereichBez = "<mehrfache Werte>";
                                    generalBetreff.ArpBereichId = 99999;
                                    ordnerRnVorhanden = true;
                                }

                                // Folder differs while the areas agree: the marker folder is added
                                // below the area whose Id matches this row's area, so it appears
                                // under that area.
                                if (generalBetreff.ArpOrdnerBez != rowBetreff.ArpOrdnerBez && rowBetreff.ArpOrdnerBez != "<mehrfache Werte>" && !ordnerRnVorhanden && ArpManager != null)
                                {
                                    var arpBereichCollection = ArpManager.GetBereichCollection();

                                    foreach (var arpBereich in arpBereichCollection)
                                    {
                                        if (arpBereich.Id == rowBetreff.ArpBereichId)
                                        {
                                            // The marker folder is built with its parent area like
                                            // any other folder, with Id 99999.
                                            arpBereich.Ordner.Add(new ArpOrdner(arpBereich) { Name = ("<mehrfache Werte>"), Id = 99999 });
                                            this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereichCollection;
                                            generalBetreff.ArpOrdnerBez = "<mehrfache Werte>";
                                            generalBetreff.ArpOrdnerId = 99999;
                                            ordnerRnVorhanden = true;
                                        }
                                    }
                                }

                                // Register differs: the marker register is added to every folder
                                // whose Id matches the row's folder Id, in a newly fetched
                                // collection. This branch does not set the skip flag.
                                if (generalBetreff.ArpRegisterBez != rowBetreff.ArpRegisterBez && rowBetreff.ArpRegisterBez != "<mehrfache Werte>" && !ordnerRnVorhanden && ArpManager != null)
                                {
                                    var arpBereichCollection = ArpManager.GetBereichCollection();

                                    foreach (var arpBereich in arpBereichCollection)
                                    {
                                        foreach (var arpOrdner in arpBereich.Ordner)
                                        {
                                            if (arpOrdner.Id == rowBetreff.ArpOrdnerId)
                                            {
                                                arpOrdner.Register.Add(new ArpRegister(arpOrdner) { Name = ("<mehrfache Werte>"), Id = 99999 });
                                                this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereichCollection;
                                                generalBetreff.ArpRegisterBez = "<mehrfache Werte>";
                                                generalBetreff.ArpRegisterId = 99999;
                                            }
                                        }
                                    }
                                }

                                // Example: rows with PaDokuartBez "A" and "B". The merged object
                                // starts at "A", the second row differs, so the list gets a marker
                                // entry numbered 99999 and the merged object takes the marker and
                                // 99999.
                                if (generalBetreff.PaDokuartBez != rowBetreff.PaDokuartBez && rowBetreff.PaDokuartBez != "<mehrfache Werte>")
                                {
                                    var paDokuArtList = manager.GetPaDokuArt();

                                    // The marker entry has an empty Guid and number 99999, and
                                    // SaveChanges recognises it by those values.
                                    paDokuArtList.Add(new PaDokuArt() { PaDokuartBez = "<mehrfache Werte>", PaDokuartGuid = "", PaDokuartNr = 99999 });
                                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData"] = paDokuArtList;
                                    generalBetreff.PaDokuartBez = "<mehrfache Werte>";
                                    generalBetreff.PaDokuartNr = 99999;
                                }

                                // Recipient differs: the marker entry is added to a fresh
                                // sender/recipient list that is stored under the recipient key
                                // only.
                                if (generalBetreff.PaEmpfaengerBez != rowBetreff.PaEmpfaengerBez && rowBetreff.PaEmpfaengerBez != "<mehrfache Werte>")
                                {
                                    var absEmpfList = manager.GetAbsEmpf();

                                    // AbsEmpfNr is a string here, so the marker number is the text
                                    // "99999".
                                    absEmpfList.Add(new AbsenderEmpfaenger() { AbsEmpfBez = "<mehrfache Werte>", AbsEmpfNr = "99999" });
                                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData"] = absEmpfList;
                                    generalBetreff.PaEmpfaengerBez = "<mehrfache Werte>";
                                }

                                // Same handling as the PA document type, for the PE document type
                                // list and key.
                                if (generalBetreff.PeDokuartBez != rowBetreff.PeDokuartBez && rowBetreff.PeDokuartBez != "<mehrfache Werte>")
                                {
                                    var peDokuArtList = manager.GetPeDokuArt();

                                    peDokuArtList.Add(new PeDokuArt() { PeDokuartBez = "<mehrfache Werte>", PeDokuartGuid = "", PeDokuartNr = 99999 });
                                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData"] = peDokuArtList;
                                    generalBetreff.PeDokuartBez = "<mehrfache Werte>";
                                    generalBetreff.PeDokuartNr = 99999;
                                }

                                // Sender differs: same as for the recipient, but stored under the
                                // sender key only.
                                if (generalBetreff.PeAbsenderBez != rowBetreff.PeAbsenderBez && rowBetreff.PeAbsenderBez != "<mehrfache Werte>")
                                {
                                    var absEmpfList = manager.GetAbsEmpf();

                                    absEmpfList.Add(new AbsenderEmpfaenger() { AbsEmpfBez = "<mehrfache Werte>", AbsEmpfNr = "99999" });
                                    this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData"] = absEmpfList;
                                    generalBetreff.PeAbsenderBez = "<mehrfache Werte>";
                                }

                                // WiBez has no lookup list, so only the merged value is set to the
                                // marker.
                                if (generalBetreff.WiBez != rowBetreff.WiBez && rowBetreff.WiBez != "<mehrfache Werte>")
                                {
                                    generalBetreff.WiBez = "<mehrfache Werte>";
                                }

                                // For the two status fields and HandakteCheck, a difference sets
                                // the merged value to null instead of a marker. A row whose own
                                // value is null never changes the merged value.
                                if (generalBetreff.PaStatus != rowBetreff.PaStatus && rowBetreff.PaStatus != null)
                                {
                                    generalBetreff.PaStatus = null;
                                }

                                if (generalBetreff.PeStatus != rowBetreff.PeStatus && rowBetreff.PeStatus != null)
                                {
                                    generalBetreff.PeStatus = null;
                                }

                                if (generalBetreff.HandakteCheck != rowBetreff.HandakteCheck && rowBetreff.HandakteCheck != null)
                                {
                                    generalBetreff.HandakteCheck = null;
                                }

                                // The format rule uses the text marker; SaveChanges skips both the
                                // check and the copy for a marked rule.
                                if (generalBetreff.Formatregel != rowBetreff.Formatregel && rowBetreff.Formatregel != null)
                                {
                                    generalBetreff.Formatregel = "<mehrfache Werte>";
                                }
                            }
                        }

                        // The merged object becomes the edit target; the rows themselves stay
                        // untouched until SaveChanges copies values onto them.
                        this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = generalBetreff;
                    }
                }
                else
                {
                    // Create mode: the data manager builds the object, and IsNew makes SaveChanges
                    // add it instead of updating.
                    if (manager != null)
                    {
                        var betreff = manager.CreateNewBetreff();
                        betreff.IsNew = true;
                        this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = betreff;
                    }
                }

                // The view is shown only when both the shell workspace and the view exist.
                if (workspace != null && this.smartPart != null)
                {
                    workspace.Show(this.smartPart);
                }
            }
        }

        /// <summary>
        /// Runs for every view that closes in this workspace, because the handler is attached to
        /// the workspace as a whole.
        /// </summary>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Ignores other views, and also a closing while the WorkItem is already
                // terminated, so Terminate is not called a second time.
                if (e.SmartPart != this.smartPart.PlatformObject || this.Status == WorkItemStatus.Terminated)
                {
                    return;
                }

                // Closing the window counts as cancel: nothing is saved.
                this.Terminate();
            }
        }

        /// <summary>
        /// Called when activity completed.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                // Same pattern as OnActivated, on the deactivate topic.
                EventHandler<ActionContextEventArgs> handler = this.DeactivateActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Indicates that the object is being terminated and gives to opportunity to performance
        /// evaluations and memory deallocations.
        /// </summary>
        /// <param name="args">The arguments for the event.</param>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                // Once termination has begun, the context is published on the remove topic so the
                // action manager can drop it.
                base.OnTerminating(args);

                EventHandler<ActionContextEventArgs> handler = this.RemoveActionContext;
                if (handler != null)
                {
                    handler(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Saves the edited data.
        /// </summary>
        public void SaveChanges()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "SaveChanges", "PeldeRel.Configuration", this))
            {
                // Without the data manager nothing is checked or saved, and the dialog stays open.
                var manager = this.Services.Get<IDmsDataManger>();
                if (manager != null)
                {
                    var betreff = this.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] as IBetreff;
                    if (betreff != null)
                    {
                        // An empty description name is refused with DMS90010 for a new entry or a
                        // single edit. In multi-edit the name is never copied to the rows, so an
                        // empty one passes.
                        if (string.IsNullOrEmpty(betreff.BetreffExt))
                        {
                            if (betreff.IsNew || this.selectedRow.Count == 1)
                            {
                                this.Services.Get<IMessageManager>().Show(this, "DMS90010");
                                return;
                            }
                        }

                        // The format rule is checked only when it is set and is not the multi-edit
                        // marker.
                        if (!string.IsNullOrEmpty(betreff.Formatregel) && betreff.Formatregel != "<mehrfache Werte>")
                        {
                            string checkedFormatregelString = string.Empty;
                            // On failure CheckFormatregel has already shown its own message box,
                            // and returning here keeps the dialog open with nothing saved.
                            var checkFormatregelResult = this.CheckFormatregel(betreff.Formatregel, ref checkedFormatregelString);

                            if (checkFormatregelResult == false)
                            {
                                return;
                            }

                            // The normalized rule replaces the typed text before anything is
                            // stored; for example "name+vorname" becomes "NAME+VORNAME+" when both
                            // are fields.
                            betreff.Formatregel = checkedFormatregelString;
                        }

                        if (betreff.IsNew)
                        {
                            // Names must be unique for new entries; the check uses BetreffExt as
                            // the key.
                            if (manager.ExistBeschreibung(betreff.BetreffExt) == false)
                            {
                                // Before the add, any "<Keine Angabe>" area, folder or register
                                // choice becomes a null name with id 0.
                                betreff = this.ChangeKeineAngabeToNullValues(betreff);
                                manager.AddBeschreibung(betreff);
                                // The dialog ends only after a successful add; a duplicate leaves
                                // it open for correction.
                                this.Terminate();
                            }
                            else
                            {
                                // The duplicate message receives the rejected name as its
                                // argument.
                                this.Services.Get<IMessageManager>().Show(this, "DMS90011", betreff.BetreffExt);
                            }
                        }
                        else
                        {
                            // Multi-edit copies onto each row only the fields the user set to a
                            // concrete value. Fields still holding the marker, id 99999 or null
                            // are skipped, so each row keeps its own value there.
                            if (this.selectedRow.Count > 1)
                            {
                                betreff = this.ChangeKeineAngabeToNullValues(betreff);

                                foreach (var gridRow in this.selectedRow)
                                {
                                    var rowBetreff = gridRow.BindedObject as IBetreff;
                                    if (rowBetreff != null)
                                    {
                                        // Area, folder and register are nested: folder values are
                                        // copied only together with a concrete area, and the
                                        // register name only together with a concrete folder.
                                        if (betreff.ArpBereichBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.ArpBereichBez = betreff.ArpBereichBez;

                                            // The id is checked apart from the name, because the
                                            // marker area carries Id 99999.
                                            if (betreff.ArpBereichId != 99999)
                                            {
                                                rowBetreff.ArpBereichId = betreff.ArpBereichId;
                                            }

                                            if (betreff.ArpOrdnerBez != "<mehrfache Werte>")
                                            {
                                                rowBetreff.ArpOrdnerBez = betreff.ArpOrdnerBez;

                                                if (betreff.ArpOrdnerId != 99999)
                                                {
                                                    rowBetreff.ArpOrdnerId = betreff.ArpOrdnerId;
                                                }

                                                if (betreff.ArpRegisterBez != "<mehrfache Werte>")
                                                {
                                                    rowBetreff.ArpRegisterBez = betreff.ArpRegisterBez;
                                                }

                                                // The register id is copied whenever it is not
                                                // 99999, within the folder block but independent of
                                                // the register name check.
                                                if (betreff.ArpRegisterId != 99999)
                                                {
                                                    rowBetreff.ArpRegisterId = betreff.ArpRegisterId;
                                                }
                                            }
                                        }

                                        // Document types: the name is tested against the marker
                                        // and the number against 99999, each on its own.
                                        if (betreff.PaDokuartBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.PaDokuartBez = betreff.PaDokuartBez;
                                        }

                                        if (betreff.PaDokuartNr != 99999)
                                        {
                                            rowBetreff.PaDokuartNr = betreff.PaDokuartNr;
                                        }

                                        if (betreff.PaEmpfaengerBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.PaEmpfaengerBez = betreff.PaEmpfaengerBez;
                                        }

                                        // Null here means the rows differed and the user picked no
                                        // value, so each row keeps its own status.
                                        if (betreff.PaStatus != null)
                                        {
                                            rowBetreff.PaStatus = betreff.PaStatus;
                                        }

                                        if (betreff.PeDokuartBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.PeDokuartBez = betreff.PeDokuartBez;
                                        }

                                        if (betreff.PeDokuartNr != 99999)
                                        {
                                            rowBetreff.PeDokuartNr = betreff.PeDokuartNr;
                                        }

                                        if (betreff.PeAbsenderBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.PeAbsenderBez = betreff.PeAbsenderBez;
                                        }

                                        if (betreff.PeStatus != null)
                                        {
                                            rowBetreff.PeStatus = betreff.PeStatus;
                                        }

                                        if (betreff.HandakteCheck != null)
                                        {
                                            rowBetreff.HandakteCheck = betreff.HandakteCheck;
                                        }

                                        if (betreff.WiBez != "<mehrfache Werte>")
                                        {
                                            rowBetreff.WiBez = betreff.WiBez;
                                        }

                                        // A rule still equal to the marker was not checked and is
                                        // not copied.
                                        if (betreff.Formatregel != "<mehrfache Werte>")
                                        {
                                            rowBetreff.Formatregel = betreff.Formatregel;
                                        }

                                        // Each row is saved with its own update call.
                                        manager.UpdateBeschreibung(rowBetreff);
                                    }
                                }
                            }
                            else
                            {
                                // Single edit: the grid row object itself is converted and saved.
                                betreff = this.ChangeKeineAngabeToNullValues(betreff);
                                manager.UpdateBeschreibung(betreff);
                            }

                            // The dialog closes after the update calls, whether one row or several
                            // were saved.
                            this.Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a "&lt;Keine Angabe&gt;" choice of area, folder or register into a null name with
        /// id 0. Each level is checked on its own, so a concrete area with a "&lt;Keine Angabe&gt;"
        /// folder keeps its area and only loses the folder.
        /// </summary>
        private IBetreff ChangeKeineAngabeToNullValues(IBetreff betreff)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "ChangeKeineAngabeToNullValues", "PeldeRel.Configuration", this))
            {
                if (betreff.ArpBereichBez == "<Keine Angabe>")
                {
                    betreff.ArpBereichBez = null;
                    betreff.ArpBereichId = 0;
                }

                if (betreff.ArpOrdnerBez == "<Keine Angabe>")
                {
                    betreff.ArpOrdnerBez = null;
                    betreff.ArpOrdnerId = 0;
                }

                if (betreff.ArpRegisterBez == "<Keine Angabe>")
                {
                    betreff.ArpRegisterBez = null;
                    betreff.ArpRegisterId = 0;
                }

                // Returns the same instance it was given, changed in place.
                return betreff;
            }
        }

        /// <summary>
        /// The close form.
        /// </summary>
        public void CloseForm()
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "CloseForm", "PeldeRel.Configuration", this))
            {
                // Ends the dialog without any save call to the data manager.
                this.Terminate();
            }
        }

        /// <summary>
        /// Checks a format rule made of '+'-joined parts, each either a quoted literal or a
        /// database field name, and builds the normalized rule into formattedValue. On the first
        /// problem it shows a message box and returns false; formattedValue is only written after
        /// every part has passed.
        /// </summary>
        private bool CheckFormatregel(string value, ref string formattedValue)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.DebugRecord, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "CheckFormatregel", "PeldeRel.Configuration", this))
            {
                // An odd number of '"' characters means an unclosed literal and is refused before
                // any splitting; for example "\"abc" contains one quote.
                if (value.Count(c => c == '"') % 2 > 0)
                {
                    MessageBox.Show("Fehler in der Formatregel: \nBitte überprüfen Sie die enthaltenen Anführungszeichen!", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                //Doppeltes Plus durch einfaches Plus ersetzen
                value = value.Replace("++", "+").Replace("+ +", "+");
                // After doubled pluses are collapsed, every '+' is padded with spaces and used to
                // split, so parts keep the spaces around them; "name+vorname" gives "name " and "
                // vorname". A '+' inside a quoted literal also splits it, and the halves then fail
                // the quote checks below.
                string[] valueArray = value.Replace("+", " + ").Split('+');

                for (var index = 0; index < valueArray.Length; index++)
                {
                    // The checks use the trimmed part; valueArray keeps the untrimmed text unless
                    // the part turns out to be a field.
                    var item_new = valueArray[index].Trim();

                    // Empty parts, such as the one "a+++b" leaves between its pluses, are skipped
                    // without a check.
                    if (item_new.Length > 0)
                    {
                        //Falls Element nach dem Trimmen mit einem Anführungszeichen beginnt UND endet
                        if (item_new[0].ToString(CultureInfo.InvariantCulture) == "\"" && item_new[item_new.Length - 1].ToString(CultureInfo.InvariantCulture) == "\"")
                        {
                            //OK
                            continue;
                        }

                        //Falls Element nach dem Trimmen mit einem Anführungszeichen beginnt, aber NICHT mit einem Anführungszeichen endet
                        if (item_new[0].ToString(CultureInfo.InvariantCulture) == "\"" && item_new[item_new.Length - 1].ToString(CultureInfo.InvariantCulture) != "\"")
                        {
                            // The part starts with a quote but does not end with one.
                            MessageBox.Show("Fehler in der Formatregel: \nDer Wert <" + item_new + "> konnte nicht validiert werden. Bitte prüfen Sie den Wert.", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }

                        //Falls Element nach dem Trimmen NICHT mit einem Anführungszeichen beginnt, aber mit einem Anführungszeichen endet
                        if (item_new[0].ToString(CultureInfo.InvariantCulture) != "\"" && item_new[item_new.Length - 1].ToString(CultureInfo.InvariantCulture) == "\"")
                        {
                            // The part ends with a quote but does not start with one.
                            MessageBox.Show("Fehler in der Formatregel: \nDer Wert <" + item_new + "> konnte nicht validiert werden. Bitte prüfen Sie den Wert.", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }

                        //Falls Element nach dem Trimmen nicht mit einem Anführungszeichen beginnt. Ansonsten ist es eine Zeichenkette, die nicht geprüft werden muss.
                        if (item_new[0].ToString() != "\"")
                        {
                            // The table to search depends on IsBo from the data manager: I_KAMMER
                            // when true, otherwise I_ARCHIV.
                            string database = string.Empty;

                            if (this.Services.Get<IDmsDataManger>().IsBo())
                            {
                                database = "I_KAMMER";
                            }
                            else
                            {
                                database = "I_ARCHIV";
                            }

                            // The field test uses the uppercased part. On success the stored part
                            // is that uppercased name with all spaces removed, so an accepted "vor
                            // name" is stored as "VORNAME".
                            if (SaperionAccessController.IsDdcField(item_new.ToUpper(), database))
                            {
                                valueArray[index] = item_new.ToUpper().Replace(" ", "");
                            }
                            else
                            {
                                // The first part that is neither a literal nor a known field stops
                                // the check; the message tells the user to put literal text in
                                // quotes.
                                MessageBox.Show("Fehler in der Formatregel: \n<" + item_new + "> konnte nicht als Tabellenfeld in I_ARCHIV identifiziert werden. Bitte überprüfen Sie den Wert. Wenn der Wert kein Tabellenfeld, sondern eine Zeichenkette darstellen soll, muss er in Anführungszeichen geschrieben werden.", "Formatregel Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                        }
                    }
                }

                // Every part except a lone space gets a '+' appended, so the result always ends in
                // '+'. A lone space comes from a leading or trailing '+', as "+a" splits into " "
                // and " a".
                foreach (var item in valueArray)
                {
                    if (item != " ")
                    {
                        formattedValue = formattedValue + item + "+";
                    }
                }

                // Removes the space on either side of each '+' that untouched literal parts still
                // carry. Example: "\"x\"+name" becomes "\"x\" +NAME+" and then "\"x\"+NAME+".
                formattedValue = formattedValue.Replace("+ ", "+");
                formattedValue = formattedValue.Replace(" +", "+");
                // True means formattedValue now holds the normalized rule, which SaveChanges
                // stores in place of the typed one.
                return true;
            }
        }

        #endregion
    }
}
