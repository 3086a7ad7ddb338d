/*
 * Forms the plug-in's public entry point, implementing IDibuDocumentManagement on top of a
 * framework work item. Most operations first make sure the plug-in is loaded and the user is
 * logged in, then hand off to the shared document manager service, so callers can use them in any
 * order. Document-level work is forwarded to the manager. List navigation and marking are
 * published as framework event topics, and grid selection and double-click topics are turned back
 * into this interface's own events carrying index data. Import collects per-document failures and
 * throws them together at the end.
 */
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.PlugIn.Dibu.Business.Services;
using Torderel.PeldeRel.PlugIn.Dibu.Customizing.Diagnostics;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using Torderel.PeldeRel.PlugIn.Dibu.Workflow;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.Interface;
using PeldeRel.PlugIn.Dibu;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


namespace Torderel.PeldeRel.PlugIn.Dibu.Business
{
    [Torderel.Framework.WorkItemModel.WorkItem(typeof(global::PeldeRel.PlugIn.Dibu.IDibuDocumentManagement))]
    public sealed class DibuDocumentManagement : Torderel.Framework.WorkItemModel.WorkItem, global::PeldeRel.PlugIn.Dibu.IDibuDocumentManagement
    {

        #region Properties
        /// <summary>
        /// The injected work item is the one used for the lazy service lookups below and as the
        /// parent of the dialog and tab work items created here. IContextManager, by contrast, is
        /// fetched from this instance's own Services.
        /// </summary>
        [Torderel.Framework.ServiceModel.ServiceDependency]
        public Torderel.Framework.WorkItemModel.WorkItem WorkItem
        {
            get;
            set;
        }

        private IDibuDocumentManager _dibuDocumentManager;
        private Torderel.PeldeRel.PlugIn.Dibu.Interface.IDibuDocumentManager DibuDocumentManager
        {
            // Each service is looked up on first use and cached, so the injected WorkItem must be
            // set before any member that uses these properties runs.
            get { return _dibuDocumentManager ?? (_dibuDocumentManager = WorkItem.Services.Get<Torderel.PeldeRel.PlugIn.Dibu.Interface.IDibuDocumentManager>()); }
        }

        private IDmsErrorHandler _dmsErrorHandler;
        private IDmsErrorHandler ErrorHandler
        {
            get { return _dmsErrorHandler ?? (_dmsErrorHandler = WorkItem.Services.Get<IDmsErrorHandler>()); }
        }

        private ISaperionAccessController _saperionAccessController;
        private ISaperionAccessController SaperionAccessController
        {
            get { return _saperionAccessController ?? (_saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>()); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Published on the framework topic, so list views subscribed to it reload. MarkDocuments
        /// raises it between the status change and the move to the next document.
        /// </summary>
        [Torderel.Framework.EventModel.EventPublication("topic://ForceRefreshList")]
        public event System.EventHandler<System.EventArgs> ForceRefreshList;
        public IEnumerable<String> ProvideFiles(String guid)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                // Unlike the other entry points, this neither loads the plug-in nor checks the
                // login before calling the manager.
                return DibuDocumentManager.GetDocumentFilePaths(guid);
            }
        }

        public void ShowList(IWorkspace workspace, int mandant)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, workspace, mandant))
            {
                if (!DibuDocumentManager.IsPlugInLoaded)
                {
                    DibuDocumentManager.LoadPlugIn();
                }

                // UserLogin runs only when the user is not yet authenticated. Authentication is
                // then tested again, because the login attempt can still leave the user
                // unauthenticated.
                if (!Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    Services.Get<IContextManager>().UserLogin();
                }

                if (Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    // When the settings are not individual, the accounting settings dialog opens
                    // first, and its result is ignored.
                    if (!DibuDocumentManager.DmsSzenario.DibuSettings.Individual)
                    {
                        ShowSettingsDialog(global::PeldeRel.PlugIn.Dibu.DibuSettingsType.Accounting);
                    }

                    var workItem =
                        WorkItem.WorkItems.AddNew<QuickInfoTabWorkItem>(
                            "Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.QuickInfoTabWorkItem");

                    // The int client number is widened to long and mapped through the ini file. A
                    // failed mapping reports an error and filters by 0.
                    long mandantNummer = GetMappedMandantNummerByProgrammIni(mandant);


                    workItem.State["WorkSpace"] = workspace;
                    workItem.State["FilterNumber"] = mandantNummer;

                    // The comparisons are exact and case-sensitive. A value other than "Dokumente"
                    // or "Belege" leaves ActiveQuickInfo unset in the tab's state.
                    if (DibuDocumentManager.DmsSzenario.DibuSettings.StartingQuickInfo.Equals("Dokumente"))
                    {
                        workItem.State["ActiveQuickInfo"] = "Dokumente";
                    }

                    if (DibuDocumentManager.DmsSzenario.DibuSettings.StartingQuickInfo.Equals("Belege"))
                    {
                        workItem.State["ActiveQuickInfo"] = "Belege";
                    }

                    workItem.Run();
                }
            }
        }

        public bool? ExistsDocument(string guid)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, guid))
            {
                if (!DibuDocumentManager.IsPlugInLoaded)
                {
                    DibuDocumentManager.LoadPlugIn();
                }

                if (!Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    Services.Get<IContextManager>().UserLogin();
                }

                // The return value has three states: true or false from the manager, or null when
                // no authenticated user could be obtained.
                if (Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    return DibuDocumentManager.ExistsDocument(guid);
                }

                return null;
            }
        }

        public global::PeldeRel.PlugIn.Dibu.DibuDialogResult ShowSettingsDialog(global::PeldeRel.PlugIn.Dibu.DibuSettingsType type)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, type))
            {
                if (!DibuDocumentManager.IsPlugInLoaded)
                {
                    DibuDocumentManager.LoadPlugIn();
                }

                if (!Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    Services.Get<IContextManager>().UserLogin();
                }

                // Abort remains the result when login fails or when the type matches neither case.
                global::PeldeRel.PlugIn.Dibu.DibuDialogResult result = global::PeldeRel.PlugIn.Dibu.DibuDialogResult.Abort;

                if (Services.Get<IContextManager>().IsUserAuthenticated)
                {
                    switch (type)
                    {
                        case global::PeldeRel.PlugIn.Dibu.DibuSettingsType.Accounting:
                            var accountingSettingDialogWorkItem = WorkItem.WorkItems.AddNew<AccountingSettingDialogWorkItem>("Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.AccountingSettingDialogWorkItem");
                            accountingSettingDialogWorkItem.Run();

                            // The dialog result is read after Run and before Dispose, because the
                            // work item is released right after this.
                            result = accountingSettingDialogWorkItem.DialogResult;

                            accountingSettingDialogWorkItem.Dispose();
                            break;
                        case global::PeldeRel.PlugIn.Dibu.DibuSettingsType.Download:
                            var downloadSettingDialogWorkItem = WorkItem.WorkItems.AddNew<DownloadSettingDialogWorkItem>("Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.DownloadSettingDialogWorkItem");
                            downloadSettingDialogWorkItem.Run();

                            result = downloadSettingDialogWorkItem.DialogResult;

                            downloadSettingDialogWorkItem.Dispose();
                            break;
                    }
                }

                Tracer.SetMethodReturnValue(trace, result);

                return result;
            }
        }

        public void MarkDocuments(IEnumerable<string> guids)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, guids))
            {
                // Each event delegate is copied to a local before the null check, so an
                // unsubscribe between the check and the call cannot cause a null reference. The
                // order matters: the current selection is remembered, the status change is made,
                // the list is refreshed, and then the next document is marked. Every event uses
                // the active quick info as its sender.
                System.EventHandler<System.EventArgs> rememberSelectionNextInGridEvent = RememberSelectionNextInGridEvent;
                if (rememberSelectionNextInGridEvent != null)
                {
                    rememberSelectionNextInGridEvent(DibuDocumentManager.ActiveQuickInfo, new System.EventArgs());
                }

                DibuDocumentManager.ChangeDocumentStatus(guids);

                System.EventHandler<System.EventArgs> forceRefreshList = ForceRefreshList;
                if (forceRefreshList != null)
                {
                    forceRefreshList(DibuDocumentManager.ActiveQuickInfo, new System.EventArgs());
                }

                System.EventHandler<System.EventArgs> markNextDocumentInGridEvent = MarkNextDocumentInGridEvent;
                if (markNextDocumentInGridEvent != null)
                {
                    markNextDocumentInGridEvent(DibuDocumentManager.ActiveQuickInfo, new System.EventArgs());
                }
            }
        }

        public void SelectNext()
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this))
            {
                System.EventHandler<System.EventArgs> selectNextEvent = SelectNextEvent;
                if (selectNextEvent != null)
                {
                    selectNextEvent(DibuDocumentManager.ActiveQuickInfo, new System.EventArgs());
                }
            }
        }

        public void SelectPrevious()
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this))
            {
                System.EventHandler<System.EventArgs> selectPreviousEvent = SelectPreviousEvent;
                if (selectPreviousEvent != null)
                {
                    selectPreviousEvent(DibuDocumentManager.ActiveQuickInfo, new System.EventArgs());
                }
            }
        }

        public string GetImportSettingsData(int client)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, client))
            {
                // The result is just the client number as text; for example, 42 gives "42".
                string result = string.Format("{0}", Convert.ToString(client));

                Tracer.SetMethodReturnValue(trace, result);

                return result;
            }
        }

        public void ImportDocuments(string settings, IEnumerable<global::PeldeRel.PlugIn.Dibu.DibuImportData> documentData)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, documentData))
            {
                // Login is attempted only when the plug-in was not loaded yet, and the import is
                // skipped silently if it fails. When the plug-in is already loaded, no login check
                // is made.
                if (!DibuDocumentManager.IsPlugInLoaded)
                {
                    DibuDocumentManager.LoadPlugIn();
                    SaperionAccessController.UserLogin();

                    if (!SaperionAccessController.IsUserLogged)
                        return;
                }

                bool exceptionsOccured = false;

                var exceptionsStringBuilder = new StringBuilder();
                string settingsData = DibuDocumentManager.ReadSettingsFromProgramIni();

                // The download settings dialog is shown again each time the stored value is still
                // null, empty or whitespace, so the loop continues until a non-blank value is
                // saved.
                while (string.IsNullOrWhiteSpace(settingsData))
                {
                    ShowSettingsDialog(global::PeldeRel.PlugIn.Dibu.DibuSettingsType.Download);
                    settingsData = DibuDocumentManager.ReadSettingsFromProgramIni();
                }

                foreach (global::PeldeRel.PlugIn.Dibu.DibuImportData importData in documentData)
                {
                    try
                    {
                        // The caller's settings string and the stored download settings go with
                        // every document, and a failure on one document does not stop the rest.
                        DibuDocumentManager.AddNewDocument(importData, settings, settingsData);
                    }
                    catch( Exception exception )
                    {
                        // Exceptions sammeln und am Ende der Methode zurückwerfen
                        exceptionsOccured = true;
                        // Each failure adds one line with the document's index id and the
                        // exception message, and these lines become the text of the exception
                        // thrown at the end.
                        exceptionsStringBuilder.Append(string.Format("Beim Dokument mit der Guid '{0}' ist folgender Fehler aufgetreten: {1}\n", importData.IndexData.Id, exception.Message));
                        
                        // Potenzielle Gruende irgendeine Exception, die mit einem sog. Initialisierungsfehler zu tun hat
                        // Wir machen deshalb ein Break.
                        if( exception.Message.Equals("Archiv Tabelle aus der Program.ini existiert nicht.") ||
                            exception.Message.Equals("Default ARP in der Program.ini nicht richtig konfiguriert.") ||
                            exception.Message.Equals("DMS Anmeldung gescheitert.") ||
                            exception.Message.Equals(string.Format("Der Mandant '{0}' existiert nicht in DMS.", settings)) )
                        {
                            break;
                        }

                    }
                }

                // A single exception is raised with every collected message, and documents
                // imported before a failure are not rolled back.
                if ( exceptionsOccured )
                {
                    throw new Exception( exceptionsStringBuilder.ToString() );
                }



                #region GC collecting
                // This block is reached only when no document failed, because the throw above
                // exits first. Errors here are logged and not passed on.
                try
                {
                    GC.Collect();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception e)
                {
                    Tracer.Error("Torderel.PeldeRel.PlugIn.Dibu", e);
                }

                #endregion
            }
        }

        public global::PeldeRel.PlugIn.Dibu.DibuIndexData GetIndexData(string id)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, id))
            {

                return DibuDocumentManager.GetDibuAccountingDataFromDocument(id);
            }
        }

        public global::PeldeRel.PlugIn.Dibu.DibuDialogResult ShowIndexDialog(string id)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, id))
            {

                return DibuDocumentManager.ShowIndexDialog(id);
            }
        }

        private long GetMappedMandantNummerByProgrammIni(long mandant)
        {
            using( IMethodTrace trace = Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, mandant))
            {
                try
                {
                    // The key is the client number as invariant text in section "TORDEREL
                    // Rechnungspruefung.NumZus", and the client number itself is the default. For
                    // example, client 7 with no entry reads "7" and maps to 7, while an entry of
                    // "1007" maps to 1007.
                    long mappedMandant = long.Parse(SaperionAccessController.ReadString("TORDEREL Rechnungspruefung.NumZus",
                        mandant.ToString(CultureInfo.InvariantCulture),
                        mandant.ToString(CultureInfo.InvariantCulture)));

                    Tracer.SetMethodReturnValue(trace, mappedMandant);

                    return mappedMandant;
                }
                catch (Exception)
                {
                    // A read failure or a non-numeric entry is reported under error code DMS00112
                    // with the client number, and the method returns 0 without rethrowing.
                    this.ErrorHandler.HandleError("DMS00112", mandant.ToString(CultureInfo.InvariantCulture));
                    return 0;
                }
            }
        }
        #endregion

        #region Events
        public event System.EventHandler DoubleClicked;
        public event System.EventHandler<global::PeldeRel.PlugIn.Dibu.DibuSelectionChangedEventArgs> SelectionChanged;

        [Torderel.Framework.EventModel.EventPublication("topic://SelectNextInGrid")]
        public event System.EventHandler<System.EventArgs> SelectNextEvent;

        [Torderel.Framework.EventModel.EventPublication("topic://RememberSelectionNextInGrid")]
        public event System.EventHandler<System.EventArgs> RememberSelectionNextInGridEvent;

        [Torderel.Framework.EventModel.EventPublication("topic://MarkNextDocumentInGrid")]
        public event System.EventHandler<System.EventArgs> MarkNextDocumentInGridEvent;

        [Torderel.Framework.EventModel.EventPublication("topic://SelectPreviousInGrid")]
        public event System.EventHandler<System.EventArgs> SelectPreviousEvent;


        /// <summary>
        /// The handler runs on a background thread, so SelectionChanged subscribers are called off
        /// the UI thread.
        /// </summary>
        [Torderel.Framework.EventModel.EventSubscription("topic://SelectionChangedInGrid",
            Torderel.Framework.EventModel.ThreadOption.Background)]
        public void SelectionChangedInGrid(object sender, DataEventArgs<string> e)
        {

            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {

                System.EventHandler<global::PeldeRel.PlugIn.Dibu.DibuSelectionChangedEventArgs> selectionChanged = this.SelectionChanged;

                // A non-blank id is resolved to its index data even when no one subscribes. A
                // blank id raises the event with null, so subscribers can clear what they show.
                if (!string.IsNullOrWhiteSpace(e.Data))
                {
                    global::PeldeRel.PlugIn.Dibu.DibuIndexData dibuAccountingData =
                        this.DibuDocumentManager.GetDibuAccountingDataFromDocument(e.Data);

                    if (selectionChanged != null)
                    {
                        selectionChanged(this, new global::PeldeRel.PlugIn.Dibu.DibuSelectionChangedEventArgs(dibuAccountingData));
                    }
                }
                else
                {
                    if (selectionChanged != null)
                    {
                        selectionChanged(this, new global::PeldeRel.PlugIn.Dibu.DibuSelectionChangedEventArgs(null));
                    }
                }
            }


        }

        [Torderel.Framework.EventModel.EventSubscription("topic://DoubleClickInGrid",
            Torderel.Framework.EventModel.ThreadOption.Background)]
        public void DoubleClickInGrid(object sender, DataEventArgs<string> e)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                string id = e.Data;

                // Only null is filtered here. An empty or whitespace id still goes to the manager,
                // unlike in the selection handler. The handler's EventArgs argument is a
                // DataEventArgs of the index data.
                if (id != null)
                {
                    global::PeldeRel.PlugIn.Dibu.DibuIndexData item = this.DibuDocumentManager.GetDibuAccountingDataFromDocument(id);


                    System.EventHandler eventHandler = this.DoubleClicked;

                    if (eventHandler != null)
                    {
                        eventHandler(this,
                                     new Torderel.Framework.EventModel.DataEventArgs<global::PeldeRel.PlugIn.Dibu.DibuIndexData>(
                                         item));
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The explicit interface members forward to the base work item's Run and Terminate.
        /// </summary>
        void global::PeldeRel.PlugIn.Dibu.IDibuDocumentManagement.Run()
        {
            base.Run();
        }
        void global::PeldeRel.PlugIn.Dibu.IDibuDocumentManagement.Terminate()
        {
            base.Terminate();
        }

    }
}
