/*
 * Adapts a running PowerPoint instance to the add-in's office-application contract, which forwards
 * presentation open, close and before-save events to the business entry point and answers
 * file-type, open-file and prerequisite questions. Every event handler follows the same path: it
 * opens a recorder scope, wraps the native presentation with the base class's
 * CreateDocumentAdapter, passes that adapter to OiEntryPoint, and then disposes the adapter and
 * calls Nar on the native object in a finally block. The PowerPoint object is shared state set
 * through NativeApplication. It must be assigned before opening files, creating adapters, getting
 * the active document or checking prerequisites, because those paths dereference it. Supported
 * extensions come from a lazily built, cached dictionary that the base class consults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.Core;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.OI.AddIn.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    ///   Office-specific implementation of the <see cref = "IOfficeApplicationAdapter" />-contract
    ///   for MICROSOFT POWERPOINT.
    /// </summary>
    [DmsService(typeof (IOfficeApplicationAdapter), Argument = "Microsoft PowerPoint")]
    public sealed class PowerPointApplicationAdapter : ApplicationAdapterBase
    {
        #region Members/Props

        #region Private

        /// <summary>
        /// Backing cache for SupportedFileTypes. It stays null until the property is first read.
        /// </summary>
        private IReadOnlyDictionary<string, int> _supportedFileTypes;

        private Microsoft.Office.Interop.PowerPoint.Application PowerPointApplication { get; set; }

        #endregion Private

        #region Public

        public override object NativeApplication
        {
            get { return PowerPointApplication; }
            // Because of the as-cast, assigning any object that is not a PowerPoint Application
            // stores null rather than throwing.
            set { PowerPointApplication = value as Microsoft.Office.Interop.PowerPoint.Application; }
        }

        /// <summary>
        ///   Return the PowerPoint specific application name.
        /// </summary>
        /// <value>OFFICE APPLICATION.NAME</value>
        public override string ApplicationName => PowerPointApplication?.Name;

        public override OiApplication Application => OiApplication.MicrosoftPowerPoint;

        /// <summary>
        /// Passes PowerPoint's events of opening, closing and saving a presentation to the
        /// handlers below.
        /// </summary>
        public override void SubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.SubscribeOfficeIntegrationEvents, "PowerPoint-AppEvents", null, this))
            {
                if (PowerPointApplication != null)
                {
                    PowerPointApplication.PresentationOpen += PPTApp_PresentationOpen;
                    PowerPointApplication.PresentationClose += PPTApp_PresentationClose;
                    PowerPointApplication.PresentationBeforeSave += PPTApp_PresentationBeforeSave;
                    scope.RecordInformation("PowerPoint events SUBSCRIBED");
                }
                else
                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: PowerPointApplication == null!");
            }
        }

        public override void UnsubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.UnsubscribeOfficeIntegrationEvents, "PowerPoint-AppEvents", null, this))
            {
                if (PowerPointApplication != null)
                {
                    PowerPointApplication.PresentationOpen -= PPTApp_PresentationOpen;
                    PowerPointApplication.PresentationClose -= PPTApp_PresentationClose;
                    PowerPointApplication.PresentationBeforeSave -= PPTApp_PresentationBeforeSave;
                    scope.RecordInformation("PowerPoint events UNSUBSCRIBED");
                }
                else
                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.UnsubscribeOfficeIntegrationEvents, null, "native PowerPoint-application is <null>!");
            }
        }

        #endregion Public

        #endregion Members/Props

        #region [Methods]

        #region Private

        /// <summary>
        /// Handles a presentation being opened. A null presentation is rejected before any scope is
        /// recorded, since FullName is needed for the scope text.
        /// </summary>
        private void PPTApp_PresentationOpen(Presentation presentation)
        {
            if (presentation == null)
            {
                throw new ArgumentNullException(nameof (presentation), "presentation is <null> (MUST in event!)");
            }

            using (
                var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointPresentationOpen,
                    "presentation {0}", null, this, presentation.FullName))
            {
                IOfficeDocumentAdapter docAdapter = null;
                try
                {
                    docAdapter = CreateDocumentAdapter(presentation);
                    OiEntryPoint.DocumentOpen(docAdapter);
                    scope.RecordInformation("DocumentOpen finished");
                }
                catch (Exception ex)
                {
                    // Exceptions for which IsSystemException is true are rethrown. All others are
                    // recorded as an error and as a message, then swallowed, so the handler
                    // returns normally to the caller.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.PowerPointPresentationOpen, null, ex);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.PowerPointPresentationOpen, null,
                        "DocumentOpen - Exception: " + ex.Message);
                }
                finally
                {
                    // docAdapter is still null when CreateDocumentAdapter itself threw, hence the
                    // null-conditional. Nar runs on the presentation on both the success and
                    // failure paths.
                    docAdapter?.Dispose();

                    Nar(presentation);
                }
            }
        }

        /// <summary>
        /// Handles a presentation closing. It mirrors the open handler but calls the business
        /// layer's before-close step and records its result as the scope return value.
        /// </summary>
        private void PPTApp_PresentationClose(Presentation presentation)
        {
            if (presentation == null)
                throw new ArgumentNullException(nameof(presentation), "NO presentation given (<null>)!");

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeClose,
                       "presentation: {0}", null, this, presentation.FullName))
            {
                IOfficeDocumentAdapter docAdapter = null;

                try
                {
                    scope.RecordInformation("passing request to business-layer...");
                    // The adapter is created inside the try so that a failure while wrapping is
                    // recorded and swallowed like a business failure.
                    docAdapter = CreateDocumentAdapter(presentation);

                    // business
                    var retVal = OiEntryPoint.DocumentBeforeClose(docAdapter, false);
                    scope.RecordInformation("business finished...");
                    scope.SetScopeReturnValue(retVal);
                }
                catch (Exception exception)
                {
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeClose, null,
                        exception);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeClose, null,
                        "DocumentBeforeClose - Exception: " + exception.Message);
                }
		finally
                {
                    if (docAdapter != null)
                    {
                        docAdapter.Dispose();
                    }
                    Nar(presentation);
                }
            }
        }

        /// <summary>
        /// Handles a presentation being about to be saved. The cancel flag is passed by reference
        /// into the business layer, so any value it sets there flows back to the event's caller.
        /// </summary>
        private void PPTApp_PresentationBeforeSave(Presentation presentation, ref bool cancel)
        {
            if (presentation == null)
            {
                throw new ArgumentNullException(nameof (presentation), "presentation is <null> (MUST in event!)");
            }

            using (
                var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeSave,
                    "presentation: {0}", null, this, presentation.FullName))
            {
                IOfficeDocumentAdapter docAdapter = null;

                try
                {
                    docAdapter = CreateDocumentAdapter(presentation);

                    // business
                    OiEntryPoint.DocumentBeforeSave(docAdapter, NativeSaveAsGuardian.IsInNativeSaveAs, false, ref cancel);

                    scope.RecordInformation($"business finished {false} | {cancel}");
                }
                catch (Exception exception)
                {
                    // Because cancel is a ref parameter, a business-layer exception after cancel
                    // was written still leaves that written value in place when the exception is
                    // swallowed below.
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeSave, null,
                        exception);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.PowerPointPresentationBeforeSave, null,
                        "DocumentBeforeSave - Exception: " + exception.Message);
                }
		finally
                {
                    if (docAdapter != null)
                    {
                        docAdapter.Dispose();
                    }

                    Nar(presentation);
                }
            }
        }

        #endregion Private

        #region Public

        /// <summary>
        ///   Return the correct suffix for the PowerPoint-application.
        /// </summary>
        /// <returns>POWERPOINT-APPLICATION .DEFAULT SAVE EXTENSION</returns>
        public override string GetDefaultSaveExtension()
        {
            string extension;
            using (var useCaseScope =
                DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointGetDefaultSaveExtension, null, null,
                    this))
            {
                // The value is a constant, and it is also one of the keys in SupportedFileTypes.
                extension = ".PPTX";
                useCaseScope.RecordInformation(extension);
            }
            return extension;
        }

        /// <summary>
        ///   Return the correct macro suffix for the PowerPoint-application.
        /// </summary>
        /// <returns>POWERPOINT-APPLICATION .MACRO SAVE EXTENSION</returns>
        public override string GetMacroSaveExtension()
        {
            // A constant that likewise appears as a key in SupportedFileTypes. Unlike the default
            // extension, it is not recorded in a scope.
            return ".PPTM";
        }

        /// <summary>
        /// Toggling the enable-event setting is not supported for PowerPoint; the request is only recorded.
        /// </summary>
        /// <param name="enableEvents">TRUE/FALSE to enable/disable events</param>
        public override void ToggleEvents(bool enableEvents)
        {
            using (var useCaseScope =
                DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointToggleEvents, enableEvents.ToString(),
                    null, this))
            {
                // Nothing is changed on PowerPoint. If no application is set, ApplicationName is
                // null and the concatenation simply leaves a gap in the text.
                useCaseScope.RecordInformation("NOT supported in " + ApplicationName + "!");
            }
        }

        /// <summary>
        ///   TRUE/FALSE base on file-type-evaluation
        /// </summary>
        /// <param name="fullFileName">FILENAME (with FULL-PATH)</param>
        /// <returns>TRUE/FALSE</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fullFileName"/> is null.</exception>
        public override bool IsFileSupported(string fullFileName)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof (fullFileName), "NO full-filename given!");
            }

            bool isSupported;
            using (var useCaseScope =
                DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointIsFileSupported, fullFileName, null,
                    this))
            {
                // The actual decision is made by the base class's CheckIsFileSupported, which
                // works against SupportedFileTypes and receives this scope for its own recording.
                isSupported = CheckIsFileSupported(fullFileName, useCaseScope);
                useCaseScope.SetScopeReturnValue($"Supported in {ApplicationName} = {isSupported}");
            }
            return isSupported;
        }

        /// <summary>
        ///   Open the given file in PowerPoint. Templates are opened as new presentation by a new PowerPoint-process.
        /// </summary>
        /// <param name="fullFileName">FILENAME (with FULL-PATH)</param>
        public override void OpenDocument(string fullFileName)
        {
            // All validation happens before the recorder scope is opened, so rejected calls throw
            // without producing an open-document scope.
            if (string.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof (fullFileName), "NO fullFileName given!");
            }

            // File.Exists also returns false when the path is inaccessible, so such files are
            // reported as not existing.
            if (!File.Exists(fullFileName))
            {
                throw new FileNotFoundException("Die angegebene Datei '" + fullFileName + "' existiert nicht.");
            }

            // This check opens its own recorder scope through IsFileSupported. An unsupported
            // extension throws ArgumentException, naming the extension and the application.
            if (!IsFileSupported(fullFileName))
            {
                throw new ArgumentException(
                    "Der Dateityp '" + Path.GetExtension(fullFileName) + "' der angegebenen Datei '" + fullFileName +
                    "' wird in der aktuellen Office-Anwendung '" + ApplicationName + "' nicht unterstützt.",
                    nameof (fullFileName));
            }

            using (var useCaseScope =
                DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.PowerPointOpenDocument, fullFileName, null,
                    this))
            {
                // The collection is fetched before the try, so the finally calls Nar on it on
                // every path, including the early return for templates.
                var presentations = PowerPointApplication.Presentations;
                Presentation presentation = null;
                try
                {
                    // Path.GetExtension keeps the leading dot and the original casing. For
                    // example, "D:\x\Plan.potx" yields ".potx", which is then passed to
                    // IsTemplate.
                    var extension = Path.GetExtension(fullFileName);
                    useCaseScope.RecordInformation(extension);

                    if (IsTemplate(extension))
                    {
                        useCaseScope.RecordInformation("extension '" + extension + "' IS template!");
                        // A template is not opened in this instance. A separate powerpnt.exe from
                        // the application's install path is started with "/n" and the quoted file
                        // name. The quotes keep paths containing spaces as one argument, and the
                        // method returns without waiting for that process.
                        Process.Start(Path.Combine(PowerPointApplication.Path, "powerpnt.exe"),
                            "/n \"" + fullFileName + "\"");
                        useCaseScope.RecordInformation("PowerPoint process started...");
                        return;
                    }

                    useCaseScope.RecordInformation("extension '" + extension + "' NOT a template!");
                    // Arguments in order are ReadOnly false, Untitled false and WithWindow true,
                    // so the file opens editable under its own name in a visible window.
                    presentation = presentations.Open(fullFileName, MsoTriState.msoFalse, MsoTriState.msoFalse,
                        MsoTriState.msoTrue);
                }
                finally
                {
                    // presentation stays null when the template branch returned or when Open
                    // threw, so Nar is only called on a presentation that was actually opened.
                    if (presentation != null)
                    {
                        Nar(presentation);
                    }

                    Nar(presentations);
                }
            }
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// IDictionary with Supported file-types. (instead switch-case banaging)
        /// Template-files must contain any kind of template-extension.
        /// </summary>
        /// <value>IDICTIONARY</value>
        protected override IReadOnlyDictionary<string, int> SupportedFileTypes
        {
            get
            {
                // The dictionary is built once on first access and then reused for every later
                // read.
                if (_supportedFileTypes == null)
                {
                    // Keys are upper-case extensions with a leading dot, matching the form
                    // returned by Path.GetExtension. The values split the entries into two groups:
                    // the presentation extensions and the .POT family.
                    _supportedFileTypes = new Dictionary<string, int>
                        {
                            {".PPT", 1},
                            {".PPTX", 1},
                            {".PPTM", 1},
                            {".POT", 2},
                            {".POTX", 2},
                            {".POTM", 2}
                        };
                }

                return _supportedFileTypes;
            }
        }

        protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
        {
            // PowerPointApplication.Name is read for the scope text, so this throws if no
            // application has been assigned.
            using (var scope = DmsRecorder.RecordScope(Reasons.Additional, AdaptersModule.CreateSpecificDocumentAdapter,
                PowerPointApplication.Name, null, this))
            {
                // The adapter is given both this application adapter and the native object, and is
                // returned from inside the using, so the scope closes only after the object has
                // been built.
                return new PowerPointDocumentAdapter
                {
                    ApplicationAdapter = this,
                    NativeDocument = nativeDocument
                };
            }
        }

        /// <summary>
        /// Get the active PowerPoint-presentation.
        /// </summary>
        /// <returns>POWERPOINT.ACTIVE.PRESENTATION</returns>
        protected override IOfficeDocumentAdapter GetActiveDocument()
        {
            IOfficeDocumentAdapter docAdapter = null;
            using (var useCaseScope =
                DmsRecorder.RecordScope(Reasons.Additional, AdaptersModule.GetActiveDocument, "Microsoft PowerPoint",
                    null, this))
            {
                // The adapter is created only when a presentation is returned. Otherwise the
                // method returns null, and callers must handle that.
                var presentation = PowerPointApplication.ActivePresentation;
                if (presentation != null)
                {
                    docAdapter = CreateDocumentAdapter(presentation);
                    useCaseScope.RecordInformation("presentation ok | doc-adapter created!");
                }
                else
                {
                    useCaseScope.RecordInformation("ERROR: no active presentation (<null>");
                }
                // The scope records only "OK" or "<null>", not the adapter itself.
                useCaseScope.SetScopeReturnValue(docAdapter != null ? "OK" : "<null>");
            }
            return docAdapter;
        }

        /// <summary>
        /// Returns true only when PowerPoint has at least one open presentation. Every other
        /// outcome, including any swallowed exception, leaves the result false.
        /// </summary>
        protected override bool CheckArchivePrerequisites(bool addToDocument)
        {
            var retValue = false;
            Presentations presentations = null;
            using (
                var methodScope = DmsRecorder.RecordScope(Reasons.Technical,
                    AdaptersModule.PowerPointCheckArchivePrerequisites, null, null, this))
            {
                try
                {
                    // The assignment inside the condition captures the collection so the finally
                    // can call Nar on it. A missing application or collection raises
                    // MemberAccessException, which then goes through the catch below like any
                    // other exception.
                    if (PowerPointApplication == null || (presentations = PowerPointApplication.Presentations) == null)
                    {
                        throw new MemberAccessException(
                            "PowerPoint-application is <null> or presentations is <null>!");
                    }

                    // For example, with 0 open presentations the result is false and the user sees
                    // an information message; with 2 open presentations the result is true and no
                    // message appears.
                    retValue = presentations.Count > 0;
                    if (!retValue)
                    {
                        methodScope.RecordInformation($"WARNING: doc-count {presentations.Count}");
                        ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
                    }
                }
                catch (Exception exception)
                {
                    // Non-system exceptions are recorded and reported to the user with an error
                    // dialog asking them to save, close PowerPoint and retry. The method then
                    // returns false.
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.PowerPointCheckArchivePrerequisites, null,
                        exception);
                    ShowErrorMessage(
                        "Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung Microsoft PowerPoint und wiederholen Sie den Vorgang.",
                        OiTitle);
                }
		finally{
                    if (presentations != null)
                    {
                        Nar(presentations);
                    }
                }
                // The result is recorded after the finally block, so it reflects whichever path
                // set retValue.
                methodScope.SetScopeReturnValue(retValue);
            }
            return retValue;
        }

        /// <summary>
        /// Performs the same checks, messages and error handling as the archive check, with its own
        /// recorder module. It returns true only when at least one presentation is open.
        /// </summary>
        protected override bool CheckInsertPrerequisites()
        {
            var retValue = false;
            Presentations presentations = null;
            using (
                var methodScope = DmsRecorder.RecordScope(Reasons.Technical,
                    AdaptersModule.PowerPointCheckInsertPrerequisites, null, null, this))
            {
                try
                {
                    // The collection is captured here so the finally can call Nar on it. A null
                    // application or collection is reported through the catch below and yields
                    // false.
                    if (PowerPointApplication == null || (presentations = PowerPointApplication.Presentations) == null)
                    {
                        throw new MemberAccessException("PowerPoint-application is <null> or presentations is <null>!");
                    }

                    retValue = presentations.Count > 0;
                    if (!retValue)
                    {
                        methodScope.RecordInformation($"WARNING: doc-count {presentations.Count}");
                        ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
                    }
                }
                catch (Exception exception)
                {
                    if (exception.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.PowerPointCheckInsertPrerequisites, null,
                        exception);
                    ShowErrorMessage(
                        "Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung Microsoft PowerPoint und wiederholen Sie den Vorgang.",
                        OiTitle);
                }
		finally
                {
                    if (presentations != null)
                    {
                        Nar(presentations);
                    }
                }

                methodScope.SetScopeReturnValue(retValue);
            }

            return retValue;
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose tears down the business entry point and clears its
            // reference. The finalizer path skips this and only clears the application references.
            if (disposing)
            {
                OiEntryPoint.Dispose();
                OiEntryPoint = null;
            }

            // Clearing NativeApplication runs its setter, which nulls PowerPointApplication. The
            // base class is disposed last, after this adapter's references are gone.
            NativeApplication = null;
            PowerPointApplication = null;

            base.Dispose(disposing);
        }

        #endregion Protected

        #endregion [Methods]
    }
}
