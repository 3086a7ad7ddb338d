/*
 * Runs the dialog that creates one subject description (IBetreff) or edits one or several selected
 * grid rows. OnRunStarted opens an SDI workspace with the edit view and puts the record to edit,
 * plus the lookup lists, into State under fixed keys that the view and SaveChanges share. With no
 * rows, a new record comes from IDmsDataManger; with one row, that row's bound object is used;
 * with several, a merged record marks every differing field with "<mehrfache Werte>" (Id or Nr
 * 99999), or null for flag fields. SaveChanges validates the record, adds or writes it back, and
 * terminates the work item.
 */
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.PresentationModel.Workspaces;
using System.Windows.Forms;
using Torderel.Framework.Messages;
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface.OpCodes;

namespace PeldeRel.Configuration.Workflow
{
    [WorkItem("PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckEditWorkItem")]
    public sealed class VerschlagwortungskniggeCheckEditWorkItem : UIWorkItem
    {
        /// <summary>
        /// Created in OnInitialized and passed with every action-manager event, so that the save
        /// and close actions reach this work item.
        /// </summary>
        private VerschlagwortungskniggeCheckEditActionContext actionContext;
        /// <summary>
        /// Filled lazily by the ArpManager property. It stays null if the service is absent, and
        /// every use checks for that.
        /// </summary>
        private IArpManager arpManager;
        /// <summary>
        /// Rows selected in the grid. This is null when the named dependency is not present, and
        /// OnRunStarted and SaveChanges treat that as creating a new description.
        /// </summary>
        private readonly IList<GridRow> selectedRow;
        /// <summary>
        /// The edit view. ShellWorkspaceSmartPartClosing compares its platform object with the one
        /// that is closing.
        /// </summary>
        private ISmartPart smartPart;

        /// <summary>
        /// NotPresentBehavior.ReturnNull makes the selected rows optional, so one work item serves
        /// both the new and the edit case.
        /// </summary>
        public VerschlagwortungskniggeCheckEditWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows", NotPresentBehavior = NotPresentBehavior.ReturnNull)] IList<GridRow> selectedRow)
        {
            this.selectedRow = selectedRow;
        }

        /// <summary>
        /// These three topics tell the action manager to activate, deactivate and remove
        /// actionContext as this work item's lifecycle advances.
        /// </summary>
        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        [EventPublication("topic://IActionManager/RemoveActionContext")]
        public event EventHandler<ActionContextEventArgs> RemoveActionContext;

        private IArpManager ArpManager
        {
            get
            {
                // Looks the service up on first use and caches it. A null result is not cached, so
                // the lookup is repeated on the next access.
                if (arpManager == null)
                {
                    arpManager = Services.Get<IArpManager>();
                }
                return arpManager;
            }
        }

        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // Must exist before activation, because OnActivated, OnDeactivated and
                // OnTerminating all publish this instance.
                actionContext = Items.AddNew<VerschlagwortungskniggeCheckEditActionContext>();
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                // Copied to a local so that a subscriber leaving between the null check and the
                // call cannot cause a null invocation.
                var activateHandler = ActivateActionContext;

                if (activateHandler != null)
                {
                    activateHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                // The 'as' cast gives null if the new workspace is not an IShellWorkspace. In that
                // case the form name, the closing handler and the final Show are all skipped.
                var workspace = Services.Get<IWorkspaceManager>().AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;

                if (workspace != null)
                {
                    ((Form)workspace.MainWindow.PlatformObject).Name = "VerschlagwortungskniggeCheckEditView";
                    // Closing the window ends this work item through
                    // ShellWorkspaceSmartPartClosing.
                    workspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
                }

                smartPart =
                    Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditView", this);

                if (ArpManager != null)
                {
                    // The plain area (Bereich) list. The multi-row comparison below may replace it
                    // with a list that carries marker entries.
                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = ArpManager.GetBereichCollection();
                }

                IDmsDataManger dmsDataManager = Services.Get<IDmsDataManger>();

                if (selectedRow != null)
                {
                    if (selectedRow.Count == 1)
                    {
                        // The bound object itself, not a new record, becomes the edit record.
                        // SaveChanges later passes this same instance to UpdateBeschreibung.
                        IBetreff betreff = selectedRow[0].BindedObject as IBetreff;

                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = betreff;
                    }
                    else
                    {
                        // Several rows: a fresh record is seeded from the first row and then
                        // compared field by field with every row, the first included. Only fields
                        // that differ somewhere end up marked. BetreffExt is not seeded and stays
                        // unset.
                        IBetreff betreff = new Data.Business.Betreff();

                        IBetreff firstSelectedRow = selectedRow[0].BindedObject as IBetreff;

                        if (firstSelectedRow != null)
                        {
                            betreff.ArpBereichBez = firstSelectedRow.ArpBereichBez;
                            betreff.ArpBereichId = firstSelectedRow.ArpBereichId;
                            betreff.ArpOrdnerBez = firstSelectedRow.ArpOrdnerBez;
                            betreff.ArpOrdnerId = firstSelectedRow.ArpOrdnerId;
                            betreff.ArpRegisterBez = firstSelectedRow.ArpRegisterBez;
                            betreff.ArpRegisterId = firstSelectedRow.ArpRegisterId;
                            betreff.Formatregel = firstSelectedRow.Formatregel;
                            betreff.HandakteCheck = firstSelectedRow.HandakteCheck;
                            betreff.PaDokuartBez = firstSelectedRow.PaDokuartBez;
                            betreff.PaDokuartNr = firstSelectedRow.PaDokuartNr;
                            betreff.PaEmpfaengerBez = firstSelectedRow.PaEmpfaengerBez;
                            betreff.PaStatus = firstSelectedRow.PaStatus;
                            betreff.PeAbsenderBez = firstSelectedRow.PeAbsenderBez;
                            betreff.PeDokuartBez = firstSelectedRow.PeDokuartBez;
                            betreff.PeDokuartNr = firstSelectedRow.PeDokuartNr;
                            betreff.PeStatus = firstSelectedRow.PeStatus;
                            betreff.WiBez = firstSelectedRow.WiBez;
                            betreff.Fehler = firstSelectedRow.Fehler;
                        }

                        // Example: two rows with PaDokuartBez "A" and "B". The seed takes "A", and
                        // the first row matches it. The second row differs and is not the marker,
                        // so a marker entry with Nr 99999 is appended to the PaDokuArt list, that
                        // list goes into State, and the record shows the marker. SaveChanges then
                        // skips both fields, and each row keeps its own value.
                        foreach (GridRow gridRow in selectedRow)
                        {
                            IBetreff bet = gridRow.BindedObject as IBetreff;
                            if (bet != null)
                            {
                                // Set once this row has produced a marker at the area or folder
                                // level. The lower levels of the area, folder and register
                                // hierarchy are then not marked again for the same row.
                                bool errorFlag = false;
                                if (bet.ArpBereichBez != betreff.ArpBereichBez)
                                {
                                    // After the record shows the marker, later differing rows skip
                                    // this branch, so the area list receives the marker entry only
                                    // once.
                                    if (betreff.ArpBereichBez != "<mehrfache Werte>")
                                    {
                                        if (ArpManager != null)
                                        {
                                            var col 
                                                = ArpManager.GetBereichCollection();
                                            // The marker entry with Id 99999 lets the area list
                                            // display the value the record now holds.
                                            col.Add(new Data.Business.ARP.ArpBereich { Name = "<mehrfache Werte>", NameDms = "<mehrfache Werte>", Id = 99999 });
                                            State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = col;

                                            betreff.ArpBereichBez = "<mehrfache Werte>";
                                            betreff.ArpBereichId = 99999;

                                            errorFlag = true;
                                        }
                                    }
                                }

                                if (betreff.ArpOrdnerBez != bet.ArpOrdnerBez)
                                {
                                    if (bet.ArpOrdnerBez != "<mehrfache Werte>" && !errorFlag)
                                    {
                                        if (ArpManager != null)
                                        {
                                            var col 
                                                = ArpManager.GetBereichCollection();
                                            if (betreff.ArpBereichBez == "<mehrfache Werte>")
                                            {
                                                col.Add(new Data.Business.ARP.ArpBereich { Name = "<mehrfache Werte>", NameDms = "<mehrfache Werte>", Id = 99999 });
                                            }

                                            // The folder marker is added only to the area whose Id
                                            // matches this row's ArpBereichId. If no area matches,
                                            // the record keeps its folder name and errorFlag stays
                                            // false.
                                            foreach (var arpBereich in col)
                                            {
                                                if (arpBereich.Id == bet.ArpBereichId)
                                                {
                                                    arpBereich.Ordner.Add(new Data.Business.ARP.ArpOrdner(arpBereich) { Name = "<mehrfache Werte>", Id = 99999 });
                                                    State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = col;

                                                    betreff.ArpOrdnerBez = "<mehrfache Werte>";
                                                    betreff.ArpOrdnerId = 99999;

                                                    errorFlag = true;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (betreff.ArpRegisterBez != bet.ArpRegisterBez)
                                {
                                    if (bet.ArpRegisterBez != "<mehrfache Werte>" && !errorFlag)
                                    {
                                        if (ArpManager != null)
                                        {
                                            var col = ArpManager.GetBereichCollection();

                                            // Searches the folders of every area for the one
                                            // matching this row's ArpOrdnerId and adds the
                                            // register marker there. Unlike the folder branch,
                                            // this branch does not set errorFlag.
                                            foreach (var arpBereich in col)
                                            {
                                                foreach (var arpOrdner in arpBereich.Ordner)
                                                {
                                                    if (arpOrdner.Id == bet.ArpOrdnerId)
                                                    {
                                                        arpOrdner.Register.Add(new Data.Business.ARP.ArpRegister(arpOrdner) { Name = "<mehrfache Werte>", Id = 99999 });
                                                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion"] = col;

                                                        betreff.ArpRegisterBez = "<mehrfache Werte>";
                                                        betreff.ArpRegisterId = 99999;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (betreff.PaDokuartBez != bet.PaDokuartBez)
                                {
                                    if (bet.PaDokuartBez != "<mehrfache Werte>")
                                    {
                                        // The PaDokuArt list from IDmsDataManger gets a marker
                                        // entry (Nr 99999, empty Guid) and is stored in State for
                                        // the view.
                                        var paDokuArtCol = dmsDataManager.GetPaDokuArt();
                                        paDokuArtCol.Add(new Data.Business.PaDokuArt
                                        {
                                            PaDokuartBez = "<mehrfache Werte>",
                                            PaDokuartGuid = "",
                                            PaDokuartNr = 99999
                                        });
                                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData"] = paDokuArtCol;

                                        betreff.PaDokuartBez = "<mehrfache Werte>";
                                        betreff.PaDokuartNr = 99999;
                                    }
                                }

                                if (betreff.PaEmpfaengerBez != bet.PaEmpfaengerBez)
                                {
                                    if (bet.PaEmpfaengerBez != "<mehrfache Werte>")
                                    {
                                        // Each differing PaEmpfaengerBez or PeAbsenderBez fetches
                                        // the GetAbsEmpf list again and appends a marker entry
                                        // whose number is the string "99999". The list is stored
                                        // under its own State key, and only the description field
                                        // of the record is changed.
                                        var absEmpf = dmsDataManager.GetAbsEmpf();
                                        absEmpf.Add(new Data.Business.AbsenderEmpfaenger
                                        {
                                            AbsEmpfBez = "<mehrfache Werte>",
                                            AbsEmpfNr = "99999"
                                        });
                                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData"] = absEmpf;

                                        betreff.PaEmpfaengerBez = "<mehrfache Werte>";
                                    }
                                }

                                if (betreff.PeDokuartBez != bet.PeDokuartBez)
                                {
                                    if (bet.PeDokuartBez != "<mehrfache Werte>")
                                    {
                                        // Same pattern as the PaDokuArt list, with its own State
                                        // key and Nr 99999.
                                        var peDokuArtCol = dmsDataManager.GetPeDokuArt();
                                        peDokuArtCol.Add(new Data.Business.PeDokuArt
                                        {
                                            PeDokuartBez = "<mehrfache Werte>",
                                            PeDokuartGuid = "",
                                            PeDokuartNr = 99999
                                        });
                                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData"] = peDokuArtCol;

                                        betreff.PeDokuartBez = "<mehrfache Werte>";
                                        betreff.PeDokuartNr = 99999;
                                    }
                                }

                                if (betreff.PeAbsenderBez != bet.PeAbsenderBez)
                                {
                                    if (bet.PeAbsenderBez != "<mehrfache Werte>")
                                    {
                                        var absEmpf = dmsDataManager.GetAbsEmpf();
                                        absEmpf.Add(new Data.Business.AbsenderEmpfaenger
                                        {
                                            AbsEmpfBez = "<mehrfache Werte>",
                                            AbsEmpfNr = "99999"
                                        });
                                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData"] = absEmpf;

                                        betreff.PeAbsenderBez = "<mehrfache Werte>";
                                    }
                                }

                                if (betreff.WiBez != bet.WiBez)
                                {
                                    if (bet.WiBez != "<mehrfache Werte>")
                                    {
                                        // WiBez has no lookup list, so only the record's text is
                                        // replaced by the marker.
                                        const string text = "<mehrfache Werte>";
                                        betreff.WiBez = text;
                                    }
                                }
                                // PaStatus, PeStatus and HandakteCheck use null instead of the
                                // marker to mean mixed values, also when a row's own value is
                                // null. SaveChanges writes them to rows only when they are
                                // non-null.
                                if (betreff.PaStatus != bet.PaStatus)
                                {
                                    if (betreff.PaStatus != null)
                                    {
                                        betreff.PaStatus = null;
                                    }
                                }
                                if (betreff.PeStatus != bet.PeStatus)
                                {
                                    if (betreff.PeStatus != null)
                                    {
                                        betreff.PeStatus = null;
                                    }
                                }
                                if (betreff.HandakteCheck != bet.HandakteCheck)
                                {
                                    if (betreff.HandakteCheck != null)
                                    {
                                        betreff.HandakteCheck = null;
                                    }
                                }
                                // Formatregel gets the text marker, also when the differing
                                // row's own value is null.
                                if (betreff.Formatregel != bet.Formatregel)
                                {
                                    if (betreff.Formatregel != "<mehrfache Werte>")
                                    {
                                        betreff.Formatregel = "<mehrfache Werte>";
                                    }
                                }
                            }
                        }
                        // Stored after all rows are compared, so that State holds the finished
                        // merged record.
                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = betreff;
                    }
                }
                else
                {
                    if (dmsDataManager != null)
                    {
                        // New-record mode. IsNew later sends SaveChanges into the duplicate check
                        // and AddBeschreibung instead of the update path.
                        IBetreff betreff = dmsDataManager.CreateNewBetreff();
                        betreff.IsNew = true;
                        State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] = betreff;
                    }
                }

                // Shown only after every State entry above has been set, so the record and lookup
                // lists are in place when the view appears.
                if (workspace != null && smartPart != null)
                {
                    workspace.Show(smartPart);
                }
            }
        }

        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Only the closing of this work item's own view ends the work item. A work item
                // that is already terminated is not terminated again.
                if (e.SmartPart != smartPart.PlatformObject)
                    return;
                if (Status == WorkItemStatus.Terminated)
                    return;
                Terminate();
            }
        }

        /// <summary>
        /// Mirrors OnActivated, so the save and close actions are not routed here while another
        /// work item is active.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                var deactivateHandler = DeactivateActionContext;

                if (deactivateHandler != null)
                {
                    deactivateHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Publishes the removal so that the action manager drops actionContext when this work item
        /// ends.
        /// </summary>
        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
            {
                base.OnTerminating(args);

                var removeHandler = RemoveActionContext;

                if (removeHandler != null)
                {
                    removeHandler(this, new ActionContextEventArgs(actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Called through the save action. It validates the record in State, then adds it (new) or
        /// writes it back to one or several rows, and terminates on success. When a message is
        /// shown, the method returns and the dialog stays open.
        /// </summary>
        public void SaveChanges()
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "SaveChanges", "PeldeRel.Configuration", this))
            {
                IDmsDataManger dmsDataManger = Services.Get<IDmsDataManger>();

                if (dmsDataManger != null)
                {
                    IBetreff betreff = State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData"] as IBetreff;

                    if (betreff != null)
                    {
                        // An empty BetreffExt stops a new record or a single edit with message
                        // DMS90010. In a multi-row edit it passes, because the merged record never
                        // carries BetreffExt and the rows' own values are not overwritten.
                        if (string.IsNullOrEmpty(betreff.BetreffExt))
                        {
                            if (betreff.IsNew)
                            {
                                Services.Get<IMessageManager>().Show(this, "DMS90010");
                                return;
                            }

                            if (selectedRow.Count == 1)
                            {
                                Services.Get<IMessageManager>().Show(this, "DMS90010");
                                return;
                            }
                        }

                        // New record: if ExistBeschreibung reports the same description, message
                        // DMS90011 is shown with the entered text and nothing is saved. Otherwise
                        // the "<Keine Angabe>" values are cleared, the record is added, and the
                        // dialog closes.
                        if (betreff.IsNew)
                        {
                            if (!dmsDataManger.ExistBeschreibung(betreff.BetreffExt))
                            {
                                betreff = ChangeKeineAngabeToNullValues(betreff);
                                dmsDataManger.AddBeschreibung(betreff);
                                Terminate();
                            }
                            else
                            {
                                Services.Get<IMessageManager>().Show(this, "DMS90011", betreff.BetreffExt);
                            }
                        }
                        else
                        {
                            if (selectedRow.Count > 1)
                            {
                                // Each selected row receives only the fields whose merged value is
                                // not the marker, not the Id or Nr 99999, and not null. Each row
                                // is then saved separately with UpdateBeschreibung.
                                foreach (GridRow row in selectedRow)
                                {
                                    IBetreff bet = row.BindedObject as IBetreff;
                                    if (bet != null)
                                    {
                                        // Area, folder and register are nested. A folder is copied
                                        // only when the area is, and a register only when the
                                        // folder is, so a row never gets a folder from one area
                                        // while keeping another area.
                                        if (betreff.ArpBereichBez != "<mehrfache Werte>")
                                        {
                                            bet.ArpBereichBez = betreff.ArpBereichBez;
                                            // The Id is tested separately against 99999, the Id
                                            // that marker entries carry, so a marker Id is never
                                            // copied into a row.
                                            if (betreff.ArpBereichId != 99999)
                                            {
                                                bet.ArpBereichId = betreff.ArpBereichId;
                                            }
                                            if (betreff.ArpOrdnerBez != "<mehrfache Werte>")
                                            {
                                                bet.ArpOrdnerBez = betreff.ArpOrdnerBez;
                                                if (betreff.ArpOrdnerId != 99999)
                                                {
                                                    bet.ArpOrdnerId = betreff.ArpOrdnerId;
                                                }
                                                if (betreff.ArpRegisterBez != "<mehrfache Werte>")
                                                {
                                                    bet.ArpRegisterBez = betreff.ArpRegisterBez;
                                                }
                                                if (betreff.ArpRegisterId != 99999)
                                                {
                                                    bet.ArpRegisterId = betreff.ArpRegisterId;
                                                }
                                                bet = ChangeKeineAngabeToNullValues(bet);
                                            }
                                        }

                                        if (betreff.PaDokuartBez != "<mehrfache Werte>")
                                        {
                                            bet.PaDokuartBez = betreff.PaDokuartBez;
                                        }
                                        // Nr is checked on its own against 99999, independently of
                                        // the description text.
                                        if (betreff.PaDokuartNr != 99999)
                                        {
                                            bet.PaDokuartNr = betreff.PaDokuartNr;
                                        }

                                        if (betreff.PaEmpfaengerBez != "<mehrfache Werte>")
                                        {
                                            bet.PaEmpfaengerBez = betreff.PaEmpfaengerBez;
                                        }

                                        // Null means the rows differed, so each row keeps its own
                                        // PaStatus. The same applies to PeStatus and HandakteCheck
                                        // below.
                                        if (betreff.PaStatus != null)
                                        {
                                            bet.PaStatus = betreff.PaStatus;
                                        }

                                        if (betreff.PeDokuartBez != "<mehrfache Werte>")
                                        {
                                            bet.PeDokuartBez = betreff.PeDokuartBez;
                                        }
                                        if (betreff.PeDokuartNr != 99999)
                                        {
                                            bet.PeDokuartNr = betreff.PeDokuartNr;
                                        }

                                        if (betreff.PeAbsenderBez != "<mehrfache Werte>")
                                        {
                                            bet.PeAbsenderBez = betreff.PeAbsenderBez;
                                        }
                                        if (betreff.PeStatus != null)
                                        {
                                            bet.PeStatus = betreff.PeStatus;
                                        }
                                        if (betreff.HandakteCheck != null)
                                        {
                                            bet.HandakteCheck = betreff.HandakteCheck;
                                        }
                                        if (betreff.WiBez != "<mehrfache Werte>")
                                        {
                                            bet.WiBez = betreff.WiBez;
                                        }
                                        // A Formatregel still holding the marker leaves each row's
                                        // rule unchanged.
                                        if (betreff.Formatregel != "<mehrfache Werte>")
                                        {
                                            bet.Formatregel = betreff.Formatregel;
                                        }
                                        dmsDataManger.UpdateBeschreibung(bet);
                                    }
                                }
                            }
                            else
                            {
                                // Single edit: the record is the grid row's own object, so it is
                                // cleared of "<Keine Angabe>" values and updated directly.
                                betreff = ChangeKeineAngabeToNullValues(betreff);
                                dmsDataManger.UpdateBeschreibung(betreff);
                            }
                            // Reached after both edit paths. With several rows, this runs after
                            // the last UpdateBeschreibung call.
                            Terminate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes every "&lt;Keine Angabe&gt;" name in area, folder or register to null with Id 0,
        /// modifying the instance in place and returning it. Example: ArpOrdnerBez "&lt;Keine
        /// Angabe&gt;" with ArpOrdnerId 7 becomes null and 0, while the area and register stay as
        /// they are.
        /// </summary>
        private IBetreff ChangeKeineAngabeToNullValues(IBetreff betreff)
        {
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "ChangeKeineAngabeToNullValues", "PeldeRel.Configuration", this))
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
        // Cancel
        public void CloseForm()
        {
            // Ends the work item without calling IDmsDataManger, so nothing is added or updated.
            // OnTerminating then removes the action context.
            using (DmsRecorder.RecordScope(Reasons.Debug, KonfigToolWorkflowModule.VerschlagwortungskniggeNewEditWorkItem, "CloseForm", "PeldeRel.Configuration", this))
            {
                Terminate();
            }
        }
    }
}
