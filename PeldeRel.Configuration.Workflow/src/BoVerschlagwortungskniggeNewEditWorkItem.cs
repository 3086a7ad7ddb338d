/*
 * Runs the dialog that creates one new subject entry (IBoBetreff), edits one selected grid row, or
 * edits several rows at once. OnRunStarted opens an SDI workspace with the view and stores lookup
 * collections and the entry being edited in State under fixed string keys. It also fills a user
 * item selector whose target list holds the assigned notified users. For several rows it merges
 * them into one entry in which every differing field holds the "<mehrfache Werte>" marker.
 * SaveChanges reads that entry back from State, validates it, then inserts, updates one entry or
 * copies every non-marker field onto each selected row, and terminates the work item.
 */
using PeldeRel.Configuration.Data.Business;
using PeldeRel.Configuration.Data.Business.ARP;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Models;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Services;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.Common.Extensions;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.MicroParts.ItemSelector;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Workflow

{
    /// <summary>
    /// Workitem zur Verschlagwortungsknigge-Verwaltung (Bearbeitung)
    /// </summary> 
    [Torderel.Framework.WorkItemModel.WorkItem("PeldeRel.Configuration.Workflow.BOVerschlagwortungskniggeNewEditWorkItem")]
    public sealed class BoVerschlagwortungskniggeNewEditWorkItem : UIWorkItem
    {
        #region Private Fields

        /// <summary>
        /// Created once in OnInitialized and passed in the activate, deactivate and remove events,
        /// so all three events refer to the same context object.
        /// </summary>
        private BoVerschlagwortungskniggeNewEditActionContext actionContext;
        /// <summary>
        /// Backing field for ArpManager; filled on first successful lookup from Services.
        /// </summary>
        private IArpManager arpManager;
        private ISaperionAccessController saperionAccessController;
        /// <summary>
        /// Grid rows injected at construction. Null means no selection and leads to a new entry,
        /// one row means single edit, and more rows mean bulk edit.
        /// </summary>
        private readonly IList<Framework.Windows.Controls.GridRow> selectedRow;
        /// <summary>
        /// The view shown in the workspace; ShellWorkspaceSmartPartClosing compares against its
        /// PlatformObject so that it reacts only when this view closes.
        /// </summary>
        private ISmartPart smartPart;
        /// <summary>
        /// Child work item for picking notified users. It stays null when no implementation is
        /// registered in the type catalog, and the code that fills it in OnRunStarted checks for
        /// that.
        /// </summary>
        private IItemSelectorWorkItem itemSelectorWorkItem;
        /// <summary>
        /// Scratch buffer for the semicolon-joined user names built in SaveChanges; it is reset to
        /// empty before each build.
        /// </summary>
        private string userTargetList = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// NotPresentBehavior.ReturnNull makes the parameter null instead of failing when the
        /// dialog is opened without a row selection.
        /// </summary>
        public BoVerschlagwortungskniggeNewEditWorkItem(
            [Dependency(Name = "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", NotPresentBehavior = NotPresentBehavior.ReturnNull)]
            IList<Framework.Windows.Controls.GridRow> selectedRow)
        {
            this.selectedRow = selectedRow;
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Raised from OnActivated, OnDeactivated and OnTerminating, always with the same
        /// actionContext and both flags true.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        #endregion

        #region Private Properties

        /// <summary>
        /// Resolved lazily and cached. If the service is missing, the field stays null and the
        /// lookup repeats on every access, which is why callers test the result for null.
        /// </summary>
        private IArpManager ArpManager
        {
            get
            {
                if (arpManager == null)
                {
                    arpManager = Services.Get<IArpManager>();
                }

                return arpManager;
            }
        }

        /// <summary>
        /// Resolved lazily like ArpManager; used only by CheckFormatregel to check field names.
        /// </summary>
        private ISaperionAccessController SaperionAccessController
        {
            get
            {
                if (saperionAccessController == null)
                {
                    saperionAccessController = Services.Get<ISaperionAccessController>();
                }

                return saperionAccessController;
            }
        }

        #endregion

        #region Protected Methods
        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(OnInitialized), "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // The context must exist before OnActivated raises ActivateActionContext, because
                // that event passes this field.
                actionContext = Items.AddNew<BoVerschlagwortungskniggeNewEditActionContext>();
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(OnActivated), "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Copying the delegate to a local keeps the null check and the call on the same
                // instance, even if the last handler detaches in between.
                var activateActionContext = ActivateActionContext;
                if (activateActionContext != null)
                    activateActionContext(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        /// <summary>
        /// Builds the whole dialog in order: workspace and view, lookup data in State, user
        /// selector, then the entry to edit in one of three branches. The view is shown last, after
        /// State and the selector are filled.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(OnRunStarted), "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                IWorkspaceManager workspaceManager = Services.Get<IWorkspaceManager>();

                // Each dialog gets its own SDI workspace with a fresh GUID name. If the created
                // workspace is not an IShellWorkspace, the cast yields null; then no form name or
                // closing handler is set, and the view is not shown at the end.
                var workspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "VerschlagwortungskniggeNewEditView";
                    workspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }

                smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.BOVerschlagwortungskniggeNewEditView", this);

                if (ArpManager != null)
                {
                    // Initial filing-area tree. The bulk-edit branch may later replace this State
                    // entry with a collection that contains a marker placeholder.
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = ArpManager.GetBoBereichCollection();
                }

                // Each list is stored under its own key. The bulk-edit branch may overwrite the
                // status, user, priority and client keys with fresh lists that include a
                // placeholder.
                var dataProvider = Services.Get<IDmsDataManger>();
                if (dataProvider != null)
                {
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder"] = dataProvider.GetFieldsList();
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen"] = dataProvider.GetFormatregeln();

                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData"] = dataProvider.GetDmsUsers(false);
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData"] = dataProvider.GetBoPrioritaet();
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData"] = dataProvider.GetBoMandant();
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData"] = dataProvider.GetBoDokumentstatus();
                }

                // The selector type comes from the type catalog rather than a direct construction.
                // If none is registered, itemSelectorWorkItem and dataItem stay null and options
                // stay None.
                var type = Services.Get<Framework.Collections.ITypeCatalog>()
                    .GetRegisteredType(typeof(IItemSelectorWorkItem));

                if (type != null)
                {
                    itemSelectorWorkItem = Items.AddNew(type) as IItemSelectorWorkItem;
                }

                // Workspace that hosts the selector grid; every Run call below uses it.
                IWorkspace workspaceUsers = Workspaces.Get("deckWorkspaceUsers");
                ItemSelectorOptions options = ItemSelectorOptions.None;
                IItemSelectorData dataItem = null;
                if (itemSelectorWorkItem != null)
                {
                    // Options fix the selector's behaviour for all three branches; they are built
                    // only when a selector exists.
                    options = ItemSelectorOptions.AllowDragAndDrop | ItemSelectorOptions.AutoWidthColumns;
                    options |= ItemSelectorOptions.NoSearchFields | ItemSelectorOptions.NoSortButton;
                    options |= ItemSelectorOptions.ReplaceHistoryWhenMoving | ItemSelectorOptions.SortHighestRankComesFirst;
                    options |= ItemSelectorOptions.AllowItemCountDisplay;
                    dataItem = itemSelectorWorkItem.DataItem;
                    // Removing an entry from the target list goes through TargetItems_ItemRemove,
                    // which asks for confirmation before the multi-value placeholder is removed.
                    dataItem.DataProvider.TargetItems.ItemRemove += TargetItems_ItemRemove;
                    dataItem.SourceHeader = "Verfügbare Kenntnisnehmer:";
                    dataItem.TargetHeader = "Zugeordnete Kenntnisnehmer:";
                    dataItem.SourceStatus = string.Empty;
                    dataItem.TargetStatus = string.Empty;
                    dataItem.DataProvider.SourceItems.AddColumn(typeof(PeldeRel.Configuration.Interface.Business.IDmsUser), "Data.Langname", "Name", false);
                    dataItem.DataProvider.TargetItems.AddColumn(typeof(PeldeRel.Configuration.Interface.Business.IDmsUser), "Data.Langname", "Name", false);
                    dataItem.DataProvider.SearchItems.AddColumn(typeof(PeldeRel.Configuration.Interface.Business.IDmsUser), "Data.Langname", "Name", false);
                    // Both lists start empty, and each branch below fills them itself.
                    dataItem.DataProvider.TargetItems.Clear();
                    dataItem.DataProvider.SourceItems.Clear();
                }

                // All users are fetched here and reused by every branch to build the source list.
                IList<IDmsUser> dmsUsers = Services.Get<IDmsDataManger>().GetDmsUsers(false);
                if (selectedRow != null)
                {
                    // Single edit. The object cast from the row is stored in State as it is, so
                    // the view and SaveChanges work on the grid row's own object.
                    if (selectedRow.Count == 1)
                    {
                        IBoBetreff boBetreff = (selectedRow[0].BindedObject as IBoBetreff);
                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = boBetreff;
                        foreach (IDmsUser dmsUser in dmsUsers)
                        {
                            // Every user is offered in the source list. Users already named in
                            // KenntnisBez are also cloned into the target list and their source
                            // entry is hidden, so each user is visible in only one list.
                            HierarchicalCollectionItem collectionItem = new HierarchicalCollectionItem(null)
                            {
                                Data = dmsUser,
                                Presentation = new GenericPresentation { Text = dmsUser.Langname }
                            };
                            if (dataItem != null)
                            {
                                dataItem.DataProvider.SourceItems.Add(collectionItem);
                            }

                            if (boBetreff != null && !string.IsNullOrEmpty(boBetreff.KenntnisBez))
                            {
                                // KenntnisBez is stored with a trailing separator (SaveChanges
                                // writes "A;B;"), so one trailing ';' is cut off on the object
                                // itself before splitting. Otherwise Split would yield an extra
                                // empty piece.
                                if (boBetreff.KenntnisBez.EndsWith(";"))
                                {
                                    boBetreff.KenntnisBez = boBetreff.KenntnisBez.Remove(boBetreff.KenntnisBez.Length - 1);
                                }

                                // Matching uses exact Langname. For example, "A;B" splits into
                                // ["A","B"] and moves only the users named exactly A or B to the
                                // target list.
                                List<string> knenntnisNehmerBezList = boBetreff.KenntnisBez.Split(';').ToList();
                                if (knenntnisNehmerBezList.Count > 0 && knenntnisNehmerBezList.Contains(dmsUser.Langname))
                                {
                                    if (dataItem != null)
                                    {
                                        dataItem.DataProvider.TargetItems.Add(collectionItem.Clone() as HierarchicalCollectionItem);
                                    }

                                    collectionItem.Presentation.Visible = false;
                                }
                            }
                        }

                        // The selector starts only after both lists are filled.
                        itemSelectorWorkItem?.Run(workspaceUsers, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                    }
                    else
                    {
                        // Bulk edit. A fresh BoBetreff holds the merged values and starts as a
                        // field copy of the first row. If that row is not an IBoBetreff, the
                        // fields keep whatever new BoBetreff() sets.
                        IBoBetreff boBetreff = new BoBetreff();
                        IBoBetreff firstElementOfList = selectedRow[0].BindedObject as IBoBetreff;
                        if (firstElementOfList != null)
                        {
                            boBetreff.ArpBereichBez = firstElementOfList.ArpBereichBez;
                            boBetreff.ArpBereichId = firstElementOfList.ArpBereichId;
                            boBetreff.ArpOrdnerBez = firstElementOfList.ArpOrdnerBez;
                            boBetreff.ArpOrdnerId = firstElementOfList.ArpOrdnerId;
                            boBetreff.ArpRegisterBez = firstElementOfList.ArpRegisterBez;
                            boBetreff.ArpRegisterId = firstElementOfList.ArpRegisterId;
                            boBetreff.DokuStatusBez = firstElementOfList.DokuStatusBez;
                            boBetreff.ErledigungBez = firstElementOfList.ErledigungBez;
                            boBetreff.PrioBez = firstElementOfList.PrioBez;
                            boBetreff.Formatregel = firstElementOfList.Formatregel;
                            boBetreff.WiBez = firstElementOfList.WiBez;
                            boBetreff.MandantBez = firstElementOfList.MandantBez;
                            boBetreff.KenntnisBez = firstElementOfList.KenntnisBez;
                        }

                        // Each row is compared with the merged entry. Once a field holds the
                        // marker it is not compared again, so one differing row is enough to mark
                        // that field for the whole selection.
                        foreach (var row in selectedRow)
                        {
                            var gridRowBeschreibung = row.BindedObject as IBoBetreff;
                            if (gridRowBeschreibung != null)
                            {
                                // isChanged records that area or folder is already mixed. It stops
                                // the folder and register comparisons below, so nothing is merged
                                // further down the area, folder and register hierarchy.
                                bool isChanged = false;
                                if (gridRowBeschreibung.ArpBereichBez != boBetreff.ArpBereichBez && boBetreff.ArpBereichBez != "<mehrfache Werte>" && ArpManager != null)
                                {
                                    var arpBereiche = ArpManager.GetBereichCollection();
                                    // A fresh area collection gets a placeholder with the marker
                                    // name and Id 99999 and replaces the State entry, so the
                                    // marker value has a matching item. SaveChanges never copies
                                    // an area, folder or register Id of 99999.
                                    arpBereiche.Add(new ArpBereich() { Name = "<mehrfache Werte>", NameDms = "<mehrfache Werte>", Id = 99999 });
                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereiche;
                                    boBetreff.ArpBereichBez = "<mehrfache Werte>";
                                    boBetreff.ArpBereichId = 99999;
                                    isChanged = true;
                                }

                                // Re-set for later rows, whose own area may equal the marker check
                                // but the selection as a whole is already mixed.
                                if (boBetreff.ArpBereichBez == "<mehrfache Werte>")
                                {
                                    isChanged = true;
                                }

                                // Reached only while the area is not mixed. The folder placeholder
                                // goes under the area whose Id equals this row's area Id.
                                if (boBetreff.ArpOrdnerBez != gridRowBeschreibung.ArpOrdnerBez && gridRowBeschreibung.ArpOrdnerBez != "<mehrfache Werte>" && !isChanged && ArpManager != null)
                                {
                                    var arpBereiche = ArpManager.GetBereichCollection();
                                    foreach (var arpBereich in arpBereiche)
                                    {
                                        if (arpBereich.Id == gridRowBeschreibung.ArpBereichId)
                                        {
                                            arpBereich.Ordner.Add(new ArpOrdner(arpBereich) { Name = "<mehrfache Werte>", Id = 99999 });
                                            State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereiche;
                                            boBetreff.ArpOrdnerBez = "<mehrfache Werte>";
                                            boBetreff.ArpOrdnerId = 99999;
                                            isChanged = true;
                                        }
                                    }
                                }

                                // A marked folder stops the register comparison for this and all
                                // later rows.
                                if (boBetreff.ArpOrdnerBez == "<mehrfache Werte>")
                                {
                                    isChanged = true;
                                }

                                // The register is handled like the folder, one level down. The
                                // placeholder is added to every folder whose Id matches this row's
                                // folder Id. isChanged is not set here.
                                if (boBetreff.ArpRegisterBez != gridRowBeschreibung.ArpRegisterBez && gridRowBeschreibung.ArpRegisterBez != "<mehrfache Werte>" && !isChanged && ArpManager != null)
                                {
                                    var arpBereiche = ArpManager.GetBereichCollection();
                                    foreach (var arpBereich in arpBereiche)
                                    {
                                        foreach (var arpOrdner in arpBereich.Ordner)
                                        {
                                            if (arpOrdner.Id == gridRowBeschreibung.ArpOrdnerId)
                                            {
                                                arpOrdner.Register.Add(new ArpRegister(arpOrdner) { Name = "<mehrfache Werte>", Id = 99999 });
                                                State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = arpBereiche;
                                                boBetreff.ArpRegisterBez = "<mehrfache Werte>";
                                                boBetreff.ArpRegisterId = 99999;
                                            }
                                        }
                                    }
                                }

                                // WiBez and Formatregel have no lookup list, so only the marker is
                                // set. For Formatregel a null row value does not count as a
                                // difference: with first row "X" and second row null, the merged
                                // value stays "X".
                                if (boBetreff.WiBez != gridRowBeschreibung.WiBez && gridRowBeschreibung.WiBez != "<mehrfache Werte>")
                                {
                                    boBetreff.WiBez = "<mehrfache Werte>";
                                }

                                if (boBetreff.Formatregel != gridRowBeschreibung.Formatregel && gridRowBeschreibung.Formatregel != null)
                                {
                                    boBetreff.Formatregel = "<mehrfache Werte>";
                                }
                                // Status, completing user, priority and client each load a fresh
                                // lookup list, add a marker placeholder with Id 99999 and replace
                                // the matching State entry. The client Id is the string "99999",
                                // and the completing user uses the DMS user list and key.
                                if (gridRowBeschreibung.DokuStatusBez != boBetreff.DokuStatusBez && boBetreff.DokuStatusBez != "<mehrfache Werte>" && dataProvider != null)
                                {
                                    var boDokumentStatusCollection = dataProvider.GetBoDokumentstatus();
                                    boDokumentStatusCollection.Add(new BoDokumentstatus { DokuStatusBez = "<mehrfache Werte>", DokuStatusId = 99999 });
                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData"] = boDokumentStatusCollection;
                                    boBetreff.DokuStatusBez = "<mehrfache Werte>";
                                }

                                if (gridRowBeschreibung.ErledigungBez != boBetreff.ErledigungBez && boBetreff.ErledigungBez != "<mehrfache Werte>" && dataProvider != null)
                                {
                                    var dmsUsersCollection = dataProvider.GetDmsUsers(false);
                                    dmsUsersCollection.Add(new DmsUser { Langname = "<mehrfache Werte>", Id = 99999 });
                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData"] = dmsUsersCollection;
                                    boBetreff.ErledigungBez = "<mehrfache Werte>";
                                }

                                if (gridRowBeschreibung.PrioBez != boBetreff.PrioBez && boBetreff.PrioBez != "<mehrfache Werte>" && dataProvider != null)
                                {
                                    var boPrioritaetCollection = dataProvider.GetBoPrioritaet();
                                    boPrioritaetCollection.Add(new BoPrioritaet { PrioBez = "<mehrfache Werte>", PrioId = 99999 });
                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData"] = boPrioritaetCollection;
                                    boBetreff.PrioBez = "<mehrfache Werte>";
                                }

                                if (gridRowBeschreibung.MandantBez != boBetreff.MandantBez && boBetreff.MandantBez != "<mehrfache Werte>" && dataProvider != null)
                                {
                                    var boMandantCollection = dataProvider.GetBoMandant();
                                    boMandantCollection.Add(new BoMandant { MandantBez = "<mehrfache Werte>", MandantId = "99999" });
                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData"] = boMandantCollection;
                                    boBetreff.MandantBez = "<mehrfache Werte>";
                                }
                            }

                            // Once a row differs, boBetreff.KenntnisBez is set to the marker and
                            // later rows leave the selector lists as they are. Until then both
                            // branches clear and rebuild the selector lists.
                            if (gridRowBeschreibung.KenntnisBez != boBetreff.KenntnisBez && boBetreff.KenntnisBez != "<mehrfache Werte>")
                            {
                                if (dataItem != null)
                                {
                                    dataItem.DataProvider.SourceItems.Clear();
                                }

                                if (dataItem != null)
                                {
                                    dataItem.DataProvider.TargetItems.Clear();
                                }

                                foreach (IDmsUser dmsUser in dmsUsers)
                                {
                                    HierarchicalCollectionItem collectionItem = new HierarchicalCollectionItem(null)
                                    {
                                        Data = dmsUser,
                                        Presentation = new GenericPresentation { Text = dmsUser.Langname }
                                    };
                                    if (dataItem != null)
                                    {
                                        dataItem.DataProvider.SourceItems.Add(collectionItem);
                                    }
                                }

                                // A placeholder user with Id 99999 and the marker name goes into
                                // the target list, and its source copy is hidden. Removing the
                                // target copy triggers TargetItems_ItemRemove, and SaveChanges
                                // uses its presence to decide between merging and overwriting.
                                IDmsUser multipleValuesUser = new DmsUser();
                                multipleValuesUser.Id = 99999;
                                multipleValuesUser.Langname = "<mehrfache Werte>";
                                HierarchicalCollectionItem multipleValuesItem = new HierarchicalCollectionItem(null)
                                {
                                    Data = multipleValuesUser,
                                    Presentation = new GenericPresentation { Text = multipleValuesUser.Langname }
                                };
                                if (dataItem != null)
                                {
                                    dataItem.DataProvider.SourceItems.Add(multipleValuesItem);
                                    dataItem.DataProvider.TargetItems.Add(multipleValuesItem.Clone() as HierarchicalCollectionItem);
                                }

                                multipleValuesItem.Presentation.Visible = false;
                                boBetreff.KenntnisBez = "<mehrfache Werte>";
                            }
                            else if (boBetreff.KenntnisBez != "<mehrfache Werte>")
                            {
                                // Rows whose list equals the first row's get the ordinary layout,
                                // built from the merged KenntnisBez. The trailing separator is not
                                // trimmed here, so the resulting empty piece matches no user, and
                                // users with an empty Langname are skipped.
                                if (dataItem != null)
                                {
                                    dataItem.DataProvider.SourceItems.Clear();
                                }

                                if (dataItem != null)
                                {
                                    dataItem.DataProvider.TargetItems.Clear();
                                }

                                foreach (IDmsUser dmsUser in dmsUsers)
                                {
                                    HierarchicalCollectionItem collectionItem = new HierarchicalCollectionItem(null)
                                    {
                                        Data = dmsUser,
                                        Presentation = new GenericPresentation { Text = dmsUser.Langname }
                                    };
                                    if (dataItem != null)
                                    {
                                        dataItem.DataProvider.SourceItems.Add(collectionItem);
                                    }

                                    if (boBetreff != null && !string.IsNullOrEmpty(boBetreff.KenntnisBez))
                                    {
                                        List<string> knenntnisNehmerBezList = boBetreff.KenntnisBez.Split(';').ToList();
                                        if (knenntnisNehmerBezList.Count > 0 && !string.IsNullOrEmpty(dmsUser.Langname) && knenntnisNehmerBezList.Contains(dmsUser.Langname))
                                        {
                                            if (dataItem != null)
                                            {
                                                dataItem.DataProvider.TargetItems.Add(collectionItem.Clone() as HierarchicalCollectionItem);
                                            }

                                            collectionItem.Presentation.Visible = false;
                                        }
                                    }
                                }
                            }

                            // Run and the State assignment sit inside the row loop, so they repeat
                            // for every row. State always receives the same merged object.
                            itemSelectorWorkItem?.Run(workspaceUsers, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");

                            State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = boBetreff;
                        }
                    }
                }
                else if (dataProvider != null)
                {
                    // No selection. A new entry from the data manager is flagged IsNew, so
                    // SaveChanges inserts it and requires a name. Only the source list is filled.
                    // If the data manager is missing, nothing is stored under the edit key and
                    // SaveChanges does nothing.
                    IBoBetreff newBeschreibung = dataProvider.CreateNewBoBetreff();
                    newBeschreibung.IsNew = true;
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = newBeschreibung;
                    foreach (IDmsUser dmsUser in dmsUsers)
                    {
                        HierarchicalCollectionItem collectionItem = new HierarchicalCollectionItem(null)
                        {
                            Data = dmsUser,
                            Presentation = new GenericPresentation { Text = dmsUser.Langname }
                        };
                        if (dataItem != null)
                        {
                            dataItem.DataProvider.SourceItems.Add(collectionItem);
                        }
                    }

                    itemSelectorWorkItem?.Run(workspaceUsers, options, "Torderel.Framework.MicroParts.ItemSelector.ItemSelectorHorizontalGridSmartPart");
                }

                // Shown only when both workspace and view were created.
                if (workspace != null && smartPart != null)
                {
                    workspace.Show(smartPart);
                }
            }
        }

        /// <summary>
        /// Guards removal of the multi-value placeholder from the target list; other items are
        /// removed without a prompt.
        /// </summary>
        private void TargetItems_ItemRemove(object sender, CollectionItemChangeCancelEventArgs e)
        {
            if (e.Item != null)
            {
                var dmsUser = e.Item.Data as IDmsUser;
                if (dmsUser != null && dmsUser.Langname == "<mehrfache Werte>")
                {
                    // Asks with message DMS90049. Yes lets the removal go ahead (Cancel false);
                    // any other answer cancels it. In both cases the item is passed to
                    // SourceItems.Remove.
                    MessageResult messageResult = Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90049");
                    if (messageResult == MessageResult.Yes)
                    {
                        itemSelectorWorkItem.DataItem.DataProvider.SourceItems.Remove(e.Item);
                        e.Cancel = false;
                    }
                    else
                    {
                        itemSelectorWorkItem.DataItem.DataProvider.SourceItems.Remove(e.Item);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Terminates the work item when its own view closes.
        /// </summary>
        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(ShellWorkspaceSmartPartClosing), "PeldeRel.Configuration", this))
            {
                // Skips closing events for other smart parts, and events that arrive after
                // termination, so Terminate is not called twice.
                if (e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated)
                    return;

                Terminate();
            }
        }

        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(OnDeactivated), "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();
                // Mirrors OnActivated with the deactivate event and the same context.
                var activateActionContext = DeactivateActionContext;
                if (activateActionContext != null)
                    activateActionContext(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(OnTerminating), "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);

                // Tells listeners to drop the context; this runs for every termination path,
                // including SaveChanges and CloseForm.
                var removeActionContext = RemoveActionContext;
                if (removeActionContext != null)
                    removeActionContext(this, new ActionContextEventArgs(actionContext, true, true));
            }
        }

        /// <summary>
        /// Speichert die Änderungen
        /// </summary>
        public void SaveChanges()
        {
            // Takes the notified users from the selector, validates name and format rule, then
            // saves. Every validation failure returns early without Terminate, so the dialog stays
            // open for correction.
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(SaveChanges), "PeldeRel.Configuration", this))
            {
                var dataProvider = Services.Get<IDmsDataManger>();
                if (dataProvider != null)
                {
                    var boBetreff = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] as IBoBetreff;
                    if (boBetreff != null)
                    {
                        // The target list is serialised as each Langname followed by ';'. Users A
                        // and B give "A;B;", and an empty list gives "". In bulk edit the
                        // placeholder is included, for example "A;<mehrfache Werte>;".
                        if (itemSelectorWorkItem?.DataItem?.DataProvider != null)
                        {
                            userTargetList = string.Empty;
                            foreach (HierarchicalCollectionItem item in itemSelectorWorkItem.DataItem.DataProvider.TargetItems)
                            {
                                IDmsUser dmsUser = item.Data as IDmsUser;
                                if (dmsUser != null)
                                {
                                    userTargetList += dmsUser.Langname + ";";
                                }
                            }

                            boBetreff.KenntnisBez = userTargetList;
                        }

                        // A missing name blocks saving for new and single entries with message
                        // DMS90010. Bulk edit skips this check, and BetreffExt is never copied to
                        // the rows.
                        if (string.IsNullOrEmpty(boBetreff.BetreffExt))
                        {
                            if (boBetreff.IsNew || (selectedRow != null && selectedRow.Count == 1))
                            {
                                Services.Get<IMessageManager>().Show(this, "DMS90010");
                                return;
                            }
                        }

                        // The marker is not validated, and it is never written to a row either.
                        if (!string.IsNullOrEmpty(boBetreff.Formatregel) && boBetreff.Formatregel != "<mehrfache Werte>")
                        {
                            string formattedValue = string.Empty;
                            // On failure CheckFormatregel has already shown a message box. On
                            // success the normalised text replaces the entry's rule.
                            if (!CheckFormatregel(boBetreff.Formatregel, ref formattedValue))
                                return;

                            boBetreff.Formatregel = formattedValue;
                        }

                        if (boBetreff.IsNew)
                        {
                            // Duplicates are detected by BetreffExt. On a duplicate, message
                            // DMS90011 shows the name and the dialog stays open.
                            if (!dataProvider.ExistBeschreibung(boBetreff.BetreffExt))
                            {
                                // "<Keine Angabe>" filing choices become null with Id 0 before
                                // insertion.
                                boBetreff = ChangeKeineAngabeToNullValues(boBetreff);

                                dataProvider.AddBoBeschreibung(boBetreff);
                                Terminate();
                            }
                            else
                            {
                                Services.Get<IMessageManager>().Show(this, "DMS90011", boBetreff.BetreffExt);
                            }
                        }
                        else
                        {
                            // Bulk edit writes each row separately; single edit falls to the else
                            // branch.
                            if (selectedRow != null && selectedRow.Count > 1)
                            {
                                foreach (var row in selectedRow)
                                {
                                    var gridRowBeschreibung = row.BindedObject as IBoBetreff;
                                    if (gridRowBeschreibung != null)
                                    {
                                        // Area, folder and register are applied as a chain. The
                                        // folder is written only when the area is not the marker,
                                        // and the register only when the folder is not. Id 99999
                                        // belongs to a placeholder and is never copied.
                                        if (boBetreff.ArpBereichBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.ArpBereichBez = boBetreff.ArpBereichBez;
                                            if (boBetreff.ArpBereichId != 99999)
                                            {
                                                gridRowBeschreibung.ArpBereichId = boBetreff.ArpBereichId;
                                            }

                                            if (boBetreff.ArpOrdnerBez != "<mehrfache Werte>")
                                            {
                                                gridRowBeschreibung.ArpOrdnerBez = boBetreff.ArpOrdnerBez;
                                                if (boBetreff.ArpOrdnerId != 99999)
                                                {
                                                    gridRowBeschreibung.ArpOrdnerId = boBetreff.ArpOrdnerId;
                                                }

                                                if (boBetreff.ArpRegisterBez != "<mehrfache Werte>")
                                                {
                                                    gridRowBeschreibung.ArpRegisterBez = boBetreff.ArpRegisterBez;
                                                }

                                                // The register Id is copied whenever it is not
                                                // 99999, independently of the register name check
                                                // above.
                                                if (boBetreff.ArpRegisterId != 99999)
                                                {
                                                    gridRowBeschreibung.ArpRegisterId = boBetreff.ArpRegisterId;
                                                }

                                                // Acts on this row after it received its
                                                // filing values above.
                                                gridRowBeschreibung = ChangeKeineAngabeToNullValues(gridRowBeschreibung);
                                            }
                                        }

                                        if (boBetreff.DokuStatusBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.DokuStatusBez = boBetreff.DokuStatusBez;
                                        }

                                        if (boBetreff.ErledigungBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.ErledigungBez = boBetreff.ErledigungBez;
                                        }

                                        if (boBetreff.PrioBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.PrioBez = boBetreff.PrioBez;
                                        }

                                        if (boBetreff.MandantBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.MandantBez = boBetreff.MandantBez;
                                        }

                                        if (boBetreff.WiBez != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.WiBez = boBetreff.WiBez;
                                        }

                                        // The target list is read again for every row and gives
                                        // the same string each time.
                                        userTargetList = string.Empty;
                                        foreach (HierarchicalCollectionItem item in itemSelectorWorkItem.DataItem.DataProvider.TargetItems)
                                        {
                                            IDmsUser dmsUser = item.Data as IDmsUser;
                                            if (dmsUser != null)
                                            {
                                                userTargetList += dmsUser.Langname + ";";
                                            }
                                        }

                                        // Without the placeholder, the target list replaces the
                                        // row's notified users outright: "A;B;" overwrites "C;".
                                        string kenntnisBezTmp = userTargetList;
                                        if (!kenntnisBezTmp.Contains("<mehrfache Werte>"))
                                        {
                                            gridRowBeschreibung.KenntnisBez = kenntnisBezTmp;
                                        }
                                        else
                                        {
                                            // With the placeholder, each row keeps its own users
                                            // and only gains the listed ones. "C;<mehrfache
                                            // Werte>;" splits into ["C", marker, ""]; the marker
                                            // and the empty piece are skipped. A row holding
                                            // "A;B" becomes "A;B;C;".
                                            // Length is at least 2 because of the trailing
                                            // separator.
                                            string[] kenntnisListe = kenntnisBezTmp.Split(';');
                                            if (kenntnisListe.Length > 1)
                                            {
                                                foreach (string kenntnisBezItem in kenntnisListe)
                                                {
                                                    if (!string.IsNullOrEmpty(kenntnisBezItem) && kenntnisBezItem != "<mehrfache Werte>" && !(gridRowBeschreibung.KenntnisBez ?? string.Empty).Split(';').Contains(kenntnisBezItem))
                                                    {
                                                        if (string.IsNullOrEmpty(gridRowBeschreibung.KenntnisBez) || gridRowBeschreibung.KenntnisBez.EndsWith(";"))
                                                        {
                                                            gridRowBeschreibung.KenntnisBez = gridRowBeschreibung.KenntnisBez + kenntnisBezItem + ";";
                                                        }
                                                        else
                                                        {
                                                            gridRowBeschreibung.KenntnisBez = gridRowBeschreibung.KenntnisBez + ";" + kenntnisBezItem + ";";
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A rule validated and normalised above is copied to every
                                        // row; the marker leaves each row's own rule.
                                        if (boBetreff.Formatregel != "<mehrfache Werte>")
                                        {
                                            gridRowBeschreibung.Formatregel = boBetreff.Formatregel;
                                        }

                                        // Each row is saved on its own; the merged entry itself is
                                        // never saved.
                                        dataProvider.UpdateBoBeschreibung(gridRowBeschreibung);
                                    }
                                }
                            }
                            else
                            {
                                // Single edit saves the grid row's own object that was placed in
                                // State.
                                boBetreff = ChangeKeineAngabeToNullValues(boBetreff);
                                dataProvider.UpdateBoBeschreibung(boBetreff);
                            }

                            // Terminate runs only after the updates return; the insert path
                            // terminates by itself above.
                            Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the "&lt;Keine Angabe&gt;" choice at each filing level into null with Id 0, level
        /// by level. An area that is set with folder "&lt;Keine Angabe&gt;" clears only the folder.
        /// The same object is changed and returned.
        /// </summary>
        private IBoBetreff ChangeKeineAngabeToNullValues(IBoBetreff betreff)
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(ChangeKeineAngabeToNullValues), "PeldeRel.Configuration", this))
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

                return betreff;
            }
        }

        /// <summary>
        /// Schließt den Dialog
        /// </summary>
        public void CloseForm()
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(CloseForm), "PeldeRel.Configuration", this))
            {
                // Closes without saving; OnTerminating still raises RemoveActionContext.
                Terminate();
            }
        }

        /// <summary>
        /// Validates a rule of '+'-joined parts, each either a quoted literal or a field of the
        /// archive table, and appends the normalised rule to formattedValue, which callers pass in
        /// empty. Returns false after one message box at the first error.
        /// </summary>
        private bool CheckFormatregel(string value, ref string formattedValue)
        {
            using (DmsRecorder.RecordScope(Reasons.Presentation, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, nameof(CheckFormatregel), "PeldeRel.Configuration", this))
            {
                // An odd number of '"' means an unclosed literal. '"a' has one quote and fails
                // here before any splitting.
                if (value.Count(c => c == '"') % 2 > 0)
                {
                    MessageBox.Show("Fehler in der Formatregel: \nBitte überprüfen Sie die enthaltenen Anführungszeichen!", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // Collapses doubled '+' first. Each '+' is then padded with spaces and used as
                // separator, so "a+b" gives ["a ", " b"]. A literal cannot contain '+', because
                // splitting happens before quotes are examined.
                value = value.Replace("++", "+").Replace("+ +", "+");
                var wordList = value.Replace("+", " + ").Split('+');
                // Index of the current part, used to overwrite that part in wordList.
                int splitCounter = 0;
                foreach (string word in wordList)
                {
                    var wordItem = word.Trim();
                    if (wordItem.Length > 0)
                    {
                        // A part quoted at both ends is kept as it stands, padding included. A
                        // quote at only one end is rejected, for example '"a b' or 'a b"'.
                        if (wordItem[0].ToString() == "\"" && wordItem[wordItem.Length - 1].ToString() == "\"")
                        {
                        }
                        else if (wordItem[0].ToString() == "\"" && wordItem[wordItem.Length - 1].ToString() != "\"")
                        {
                            MessageBox.Show("Fehler in der Formatregel: \nDer Wert <" + wordItem + "> konnte nicht validiert werden. Bitte prüfen Sie den Wert.", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                        else if (wordItem[0].ToString() != "\"" && wordItem[wordItem.Length - 1].ToString() == "\"")
                        {
                            MessageBox.Show("Fehler in der Formatregel: \nDer Wert <" + wordItem + "> konnte nicht validiert werden. Bitte prüfen Sie den Wert.", "Validierung Formatregel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                        else if (wordItem[0].ToString() != "\"")
                        {
                            // Unquoted parts must be fields of I_KAMMER when IsBo() is true,
                            // otherwise of I_ARCHIV. The check uses the upper-cased text, and an
                            // accepted field is stored upper-cased with all spaces removed.
                            string dmsTableName = Services.Get<IDmsDataManger>().IsBo() ? "I_KAMMER" : "I_ARCHIV";
                            if (SaperionAccessController.IsDdcField(wordItem.ToUpper(), dmsTableName))
                            {
                                wordList[splitCounter] = wordItem.ToUpper().Replace(" ", string.Empty);
                            }
                            else
                            {
                                MessageBox.Show("Fehler in der Formatregel: \n<" + wordItem + "> konnte nicht als Tabellenfeld in " + dmsTableName + " identifiziert werden. Bitte überprüfen Sie den Wert. Wenn der Wert kein Tabellenfeld, sondern eine Zeichenkette darstellen soll, muss er in Anführungszeichen geschrieben werden.", "Formatregel Validierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                        }
                    }

                    splitCounter++;
                }

                // Parts equal to a single space are dropped; they come from a trailing '+'. Every
                // kept part gets a '+' appended, so "a+b" with both fields known gives "A+B+", and
                // "a+" gives "A+".
                foreach (var item in wordList)
                {
                    if (item != " ")
                    {
                        formattedValue += item + "+";
                    }
                }

                // Removes one space after and one before each '+', left over from the padding kept
                // on quoted parts; the trailing '+' stays.
                formattedValue = formattedValue.Replace("+ ", "+");
                formattedValue = formattedValue.Replace(" +", "+");
                return true;
            }
        }

        #endregion
    }
}
