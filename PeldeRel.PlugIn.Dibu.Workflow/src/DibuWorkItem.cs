/*
 * Abstract base for the plug-in's work items that prepares the document management module when a
 * run starts. OnRunStarted loads the module, registers the plug-in's presentation resources, then
 * fetches the document management work item, registers it as a dependency and runs it. The message
 * service and index data converter are looked up from Services only on first access.
 * DocumentManagement stays null until OnRunStarted has finished, so subclasses may use it only
 * after that. On termination the dependency registered during startup is removed again.
 */
using System;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Base.Client.Shared.Util;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace PeldeRel.PlugIn.Dibu.Workflow
{
    /// <summary>
    /// Basis-WorkItem, von dem alle anderen WorkItems erben.
    /// </summary>
    public abstract class DibuWorkItem : UIWorkItem
    {
        /// <summary>
        /// Lazy defers the Services lookup until MessageService is first read, so constructing the
        /// work item does not resolve the service.
        /// </summary>
        private readonly Lazy<IDibuMessageService> messageService;
        private readonly Lazy<IDibuIndexDataConverter> indexDataConverter;

        /// <summary>
        /// Key returned by RegisterDependency and needed to unregister it; it stays null if
        /// initialization threw before registering.
        /// </summary>
        private DependencyResolutionLocatorKey dependencyDocumentManagement;

        protected DibuWorkItem()
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuWorkItemOpCodes.Constructor, GetType().Name))
            {
                messageService = new Lazy<IDibuMessageService>(() => Services.Get<IDibuMessageService>(true));
                indexDataConverter = new Lazy<IDibuIndexDataConverter>(() => Services.Get<IDibuIndexDataConverter>(true));
            }
        }

        /// <summary>
        /// Gibt an, ob das WorkItem etwas falsch initialisiert hat ( Fehler oder Hinweis an User
        /// sind aufgetreten ) Ist dieses gesetzt bedeutet dies, dass eine Exception von der App nicht erwartet werden kann.
        /// </summary>
        protected bool InitFailed { get; set; }
        /// <summary>
        /// Wird für die Konvertierung des Indexdatas in die ViewerDaten benötigt.
        /// </summary>
        protected IDibuIndexDataConverter IndexDataConverter { get { return indexDataConverter.Value; } }
        /// <summary>
        /// Set only in InitializeDocumentManagement, so it is null before OnRunStarted runs.
        /// </summary>
        protected IDibuDocumentManagement DocumentManagement { get; private set; }
        protected IDibuMessageService MessageService { get { return messageService.Value; } }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuWorkItemOpCodes.OnRunStarted, GetType().Name))
            {
                base.OnRunStarted();

                // PlugIns laden
                Services.Get<IDibuPlugInLoader>(true).LoadDocumentManagement();

                // PlugIn-Ressourcen laden
                Services.Get<IPresentationManager>(true).UpdatePresentations("PeldeRel.PlugIn.Dibu.Resources", false);

                // Runs after the module is loaded, because it looks up the module's work item and
                // throws if none is found.
                InitializeDocumentManagement();
            }
        }

        private void InitializeDocumentManagement()
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuWorkItemOpCodes.InitializeDocumentManagement, GetType().Name))
            {
                // Dokumentenmanagement holen
                DocumentManagement = Services.Get<IWorkItemManager>(true).GetWorkItem<IDibuDocumentManagement>(this);
                // A missing module ends the run with an exception instead of leaving
                // DocumentManagement null for subclasses.
                if (DocumentManagement == null)
                {
                    throw new PlugInException("Dokumentenmanagement ist nicht verfügbar. Möglicherweise ist die Anwendung nicht korrekt installiert.");
                }

                // Registered under the interface type with a null name; the returned key is kept
                // for OnTerminating.
                dependencyDocumentManagement = Items.RegisterDependency(typeof(IDibuDocumentManagement), null, DocumentManagement);
                // Run is called only after the dependency is registered.
                DocumentManagement.Run();
            }
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuWorkItemOpCodes.OnTerminating, GetType().Name))
            {
                base.OnTerminating(args);
                // Guard for runs whose initialization failed before the dependency was registered.
                if (dependencyDocumentManagement != null)
                {
                    Items.UnregisterDependency(dependencyDocumentManagement);
                }
            }
        }
    }
}
