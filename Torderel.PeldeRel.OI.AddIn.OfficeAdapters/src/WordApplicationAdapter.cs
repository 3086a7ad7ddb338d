/*
 * Connects a running Word instance to the office-integration contract. It answers questions about
 * formats and file types, opens documents or templates, checks that a document exists before
 * filing or inserting, and passes document open, before-close and before-save notifications to the
 * use-case entry point. The Word object lives in the private WordApplication property; it is set
 * through NativeApplication and cleared by Dispose. Every method that obtains Word COM objects
 * works inside a recorder scope and releases the proxies it got with Nar in a finally block. The
 * event methods wrap each native document in a short-lived document adapter, which is disposed
 * right after the business call.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Office = Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using System;
using System.Collections.Generic;
using System.IO;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Registered as the IOfficeApplicationAdapter for the argument "Microsoft Word". The adapter
    /// holds no Word object until NativeApplication is assigned.
    /// </summary>
    [DmsService(typeof(IOfficeApplicationAdapter), Argument = "Microsoft Word")]
    public class WordApplicationAdapter : ApplicationAdapterBase
    {
        #region Properties

        /// <summary>
        /// Accepts any object but keeps only a Word Application. Any other object becomes null
        /// through the as cast.
        /// </summary>
        public override object NativeApplication
        {
            get { return WordApplication; }
            set { WordApplication = value as Office.Application; }
        }

        public override string ApplicationName
        {
            // Null while no Word object is attached; the null-conditional operator stops log texts
            // that embed the name from throwing.
            get { return WordApplication?.Name; }
        }

        public override OiApplication Application
        {
            get { return OiApplication.MicrosoftWinWord; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Passes Word's events of opening, closing and saving a document to the handlers below.
        /// </summary>
        public override void SubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.SubscribeOfficeIntegrationEvents, "Word-AppEvents", null, this))
            {
                if (WordApplication != null)
                {
                    WordApplication.DocumentOpen += DocumentOpen;
                    WordApplication.DocumentBeforeClose += DocumentBeforeClose;
                    WordApplication.DocumentBeforeSave += DocumentBeforeSave;
                    scope.RecordInformation("Word events SUBSCRIBED");
                }
                else
                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: WordApplication == null!");
            }
        }

        public override void UnsubscribeOfficeIntegrationEvents()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.UnsubscribeOfficeIntegrationEvents, "Word-AppEvents", null, this))
            {
                if (WordApplication != null)
                {
                    WordApplication.DocumentOpen -= DocumentOpen;
                    WordApplication.DocumentBeforeClose -= DocumentBeforeClose;
                    WordApplication.DocumentBeforeSave -= DocumentBeforeSave;
                    scope.RecordInformation("Word events UNSUBSCRIBED");
                }
                else
                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.UnsubscribeOfficeIntegrationEvents, null, "native Word-application is <null>!");
            }
        }

        /// <summary>
        /// Turns Word's DefaultSaveFormat string into an extension that starts with a dot.
        /// Examples: "Docx" with a trailing newline is normalized to "Docx" and returned as
        /// ".Docx", keeping its case. "MacroEnabledDocument", in any case, becomes ".DOCM". A null
        /// or empty value falls back to ".DOCX". A value that already starts with a dot is returned
        /// unchanged.
        /// </summary>
        public override string GetDefaultSaveExtension()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical,
                AdaptersModule.WordGetDefaultSaveExtension, nativeArg0: this))
            {
                string documentExtension = WordApplication.DefaultSaveFormat; // returns, for instance, DOCX

                documentExtension = NormalizeDocumentExtension(documentExtension);

                if (string.IsNullOrEmpty(documentExtension))
                    documentExtension = ".DOCX";
                else if (string.Equals(documentExtension, "MACROENABLEDDOCUMENT",
                    StringComparison.OrdinalIgnoreCase))
                    documentExtension = ".DOCM";
                else if (!documentExtension.StartsWith("."))
                    documentExtension = documentExtension.Insert(0, ".");

                scope.SetScopeReturnValue(documentExtension);

                return documentExtension;
            }
        }

        /// <summary>
        /// Fixed answer that does not depend on Word's settings; it matches what
        /// GetDefaultSaveExtension returns for a macro-enabled default.
        /// </summary>
        public override string GetMacroSaveExtension()
        {
            return ".DOCM";
        }

        /// <summary>
        /// Only records that toggling is not supported; no Word setting changes for either value of
        /// enableEvents.
        /// </summary>
        public override void ToggleEvents(bool enableEvents)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordToggleEvents, enableEvents.ToString(),
                nativeArg0: this))
            {
                // we support event-handling and hence do not need this method => hook from instance!

                scope.RecordInformation($"NOT supported in {ApplicationName}!");
            }
        }

        /// <summary>
        /// Rejects a null or empty name with ArgumentNullException before any logging.
        /// CheckIsFileSupported makes the actual decision, and the scope logs the application name
        /// together with the result.
        /// </summary>
        public override bool IsFileSupported(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                throw new ArgumentNullException(nameof(fullFileName), $"NO full-filename given!");

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordIsFileSupported,
                fullFileName, null, this))
            {
                var rc = CheckIsFileSupported(fullFileName, scope);

                scope.SetScopeReturnValue($"Supported in {ApplicationName} = {rc}");

                return rc;
            }
        }

        /// <summary>
        /// Validates in a fixed order and throws at each failing step: empty name, missing file,
        /// unsupported type. Word is involved only after all three pass, so a rejected file never
        /// touches the Documents collection.
        /// </summary>
        public override void OpenDocument(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                throw new ArgumentNullException(nameof(fullFileName), $"NO fullFileName given!");

            // args are NOT <null> for sure

            if (!File.Exists(fullFileName))
                throw new FileNotFoundException($"Die angegebene Datei '{fullFileName}' existiert nicht.");

            if (!IsFileSupported(fullFileName))
                throw new ArgumentException($"Der Dateityp '{Path.GetExtension(fullFileName)}' der angegebenen Datei " +
                    $"'{fullFileName}' wird in der aktuellen " +
                    $"Office-Anwendung '{ApplicationName}' nicht unterstützt.", nameof(fullFileName));

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordOpenDocument, fullFileName,
                nativeArg0: this))
            {
                var documents = WordApplication.Documents;

                Office.Document document = null;

                try
                {
                    var ext = Path.GetExtension(fullFileName);

                    scope.RecordInformation($"{ext}");

                    // Templates are not opened for editing: Documents.Add creates a new document
                    // based on the template file. Every other supported file is opened directly
                    // with Documents.Open, leaving all optional arguments to Word.
                    if (IsTemplate(ext))
                    {
                        scope.RecordInformation($"extension '{ext}' IS template!");

                        object atp = fullFileName;
                        document = documents.Add(ref atp,
                            Type.Missing, Type.Missing, Type.Missing);
                    }
                    else
                    {
                        scope.RecordInformation($"extension '{ext}' NOT a template!");

                        object filename = fullFileName; // open as an original

                        document = documents.Open(filename,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing);
                    }
                }
                finally
                {
                    // Releasing the proxies closes nothing in Word; the opened document stays in
                    // Word. If Open or Add threw, document is still null and Nar ignores it, while
                    // the collection proxy is always released.
                    Nar(document);
                    Nar(documents);
                }
            }
        }

        #endregion Public Methods

        #region Override Methods

        /// <summary>
        /// Built once and cached in _supportedFileTypes. Keys are upper-case extensions with a
        /// leading dot; the .DOT template family maps to 2, while documents and RTF map to 1.
        /// </summary>
        protected override IReadOnlyDictionary<string, int> SupportedFileTypes
        {
            get
            {
                if (_supportedFileTypes == null)
                {
                    _supportedFileTypes = new Dictionary<string, int>
                    {
                        [".DOC"] = 1,
                        [".DOCX"] = 1,
                        [".DOCM"] = 1,
                        [".DOT"] = 2,
                        [".DOTX"] = 2,
                        [".DOTM"] = 2,
                        [".RTF"] = 1
                    };
                }

                return _supportedFileTypes;
            }
        }

        /// <summary>
        /// Binds a new WordDocumentAdapter to this application adapter and the given native
        /// document. The recorder scope logs WordApplication.Name, so WordApplication must already
        /// be set.
        /// </summary>
        protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
        {
            IOfficeDocumentAdapter rc;

            using (DmsRecorder.RecordScope(Reasons.Support, AdaptersModule.CreateSpecificDocumentAdapter,
                WordApplication.Name, nativeArg0: this))
            {
                rc = new WordDocumentAdapter
                {
                    ApplicationAdapter = this,
                    NativeDocument = nativeDocument
                };
            }

            return rc;
        }

        /// <summary>
        /// Returns null when Word reports no active document; otherwise returns a document adapter
        /// that wraps it.
        /// </summary>
        protected override IOfficeDocumentAdapter GetActiveDocument()
        {
            IOfficeDocumentAdapter rc = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Support, AdaptersModule.GetActiveDocument,
                "Microsoft WinWord", nativeArg0: this))
            {
                var document = WordApplication.ActiveDocument;

                if (document != null)
                {
                    rc = CreateDocumentAdapter(document);

                    scope.RecordInformation("document ok | doc-adapter created!");
                }
                else
                    scope.RecordInformation("ERROR: no active document (<null>");

                scope.SetScopeReturnValue(rc != null ? "OK" : "<null>");
            }

            return rc;
        }

        /// <summary>
        /// Only the Archive use case gets extra data: a single CurrentUseCaseCanceled flag set to
        /// "false". Every other use case receives null, not an empty dictionary.
        /// </summary>
        protected override IReadOnlyDictionary<string, string> GetAdditionalUseCaseInfos(OiUseCase useCase)
        {
            IReadOnlyDictionary<string, string> rc = null;

            if (useCase == OiUseCase.Archive)
                rc = new Dictionary<string, string>
                {
                    ["CurrentUseCaseCanceled"] = "false"
                };

            return rc;
        }

        /// <summary>
        /// Returns true only when Word has at least one open document; with zero documents it shows
        /// an information box and returns false. A missing Word object or Documents collection
        /// becomes a MemberAccessException inside the try, so it ends like a COM failure: it is
        /// logged, an error box asks the user to save and restart Word, and false is returned.
        /// </summary>
        protected override bool CheckArchivePrerequisites(bool addToDocument)
        {
            bool rc = false;

            Office.Documents documents = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordCheckArchivePrerequisites,
                nativeArg0: this))
            {
                try
                {
                    // The assignment inside the condition stores the collection, so the finally
                    // block can release it even when a later line throws.
                    if (WordApplication == null || (documents = WordApplication.Documents) == null)
                        throw new MemberAccessException($"Word-application is <null> or documents is <null>!");

                    rc = documents.Count > 0;

                    if (!rc)
                    {
                        scope.RecordInformation($"WARNING: doc-count {documents.Count}");

                        ShowInformationMessage("Es ist kein Dokument zur Ablage vorhanden!", OiTitle);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.WordCheckArchivePrerequisites, null, ex);

                    ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, " +
                        "beenden Sie dann die Anwendung Microsoft Word und wiederholen Sie den Vorgang.", OiTitle);
                }
                finally
                {
                    if (documents != null)
                        Nar(documents);
                }

                scope.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// Same checks and outcomes as CheckArchivePrerequisites; only the recorder module and the
        /// wording of the no-document message differ.
        /// </summary>
        protected override bool CheckInsertPrerequisites()
        {
            bool rc = false;

            Office.Documents documents = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordCheckInsertPrerequisites,
                nativeArg0: this))
            {
                try
                {
                    if (WordApplication == null || (documents = WordApplication.Documents) == null)
                        throw new MemberAccessException($"Word-application is <null> or documents is <null>!");

                    rc = documents.Count > 0;

                    if (!rc)
                    {
                        scope.RecordInformation($"WARNING: doc-count {documents.Count}");

                        ShowInformationMessage("Es ist kein Dokument zum Einfügen vorhanden!", OiTitle);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.WordCheckInsertPrerequisites, null, ex);

                    ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\nBitte speichern Sie Ihre Änderungen temporär, " +
                        "beenden Sie dann die Anwendung Microsoft Word und wiederholen Sie den Vorgang.", OiTitle);
                }
                finally
                {
                    if (documents != null)
                        Nar(documents);
                }

                scope.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// The entry point is disposed only on the managed path. On both paths the Word reference
        /// is dropped before the base class runs its own disposal. Reading OiEntryPoint afterwards
        /// would resolve a new instance, because the getter re-creates it whenever the field is
        /// null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OiEntryPoint.Dispose();
                OiEntryPoint = null;
            }

            NativeApplication = null;
            WordApplication = null;

            base.Dispose(disposing);
        }

        #endregion Override Methods

        #region Private Methods

        /// <summary>
        /// Removes every Environment.NewLine sequence, then trims surrounding white space. Null or
        /// empty input is returned unchanged, so the caller can apply its default.
        /// </summary>
        private string NormalizeDocumentExtension(string documentExtension)
        {
            string rc = documentExtension;

            if (!string.IsNullOrEmpty(rc))
            {
                rc = rc.Replace(Environment.NewLine, string.Empty);
                rc = rc.Trim();
            }

            return rc;
        }

        /// <summary>
        /// Receives a Word document, wraps it in a temporary adapter and reports it to the entry
        /// point. A null document throws before any scope is opened. A non-system failure in the
        /// business call is logged and swallowed, so this method returns normally.
        /// </summary>
        private void DocumentOpen(Office.Document document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document), "document-object is <null> (in event!)");

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordDocumentOpen,
                "doc " + document.FullName, nativeArg0: this))
            {
                IOfficeDocumentAdapter adapter = null;

                try
                {
                    adapter = CreateDocumentAdapter(document);

                    OiEntryPoint.DocumentOpen(adapter);

                    scope.RecordInformation("DocumentOpen finished");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.WordDocumentOpen, null, ex);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.WordDocumentOpen, null,
                        $"DocumentOpen - Exception: {ex.Message}");
                }
                finally
                {
                    // Cleanup runs even after a failure: first the adapter is disposed, then this
                    // method's reference to the native document is released.
                    adapter?.Dispose();
                    Nar(document);
                }
            }
        }

        /// <summary>
        /// Lets the entry point veto a close. This method only ever sets cancel to true, when the
        /// business layer answers true; otherwise cancel keeps the value Word passed in. The same
        /// holds when creating the adapter or the business call throws a non-system exception.
        /// </summary>
        private void DocumentBeforeClose(Office.Document document, ref bool cancel)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document), "Word-document is <null>! (MUST in event)");

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordDocumentBeforeClose,
                "doc: " + document.FullName, nativeArg0: this))
            {
                IOfficeDocumentAdapter adapter = null;

                try
                {
                    scope.RecordInformation($"passing request to business-layer...");

                    adapter = CreateDocumentAdapter(document);

                    if (OiEntryPoint.DocumentBeforeClose(adapter, true))
                        cancel = true;

                    scope.RecordInformation($"business finished...");

                    scope.SetScopeReturnValue(cancel);
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.WordDocumentBeforeClose, null, ex);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.WordDocumentBeforeClose, null,
                        "DocumentBeforeClose - Exception: " + ex.Message);
                }
                finally
                {
                    adapter?.Dispose();
                    Nar(document);
                }
            }
        }

        /// <summary>
        /// Passes a save to the entry point, together with whether a native Save As is in progress
        /// and the saveAsUi value Word supplied. The business layer overwrites cancel through the
        /// out argument. If creating the adapter throws first, cancel keeps its incoming value.
        /// </summary>
        private void DocumentBeforeSave(Office.Document document, ref bool saveAsUi, ref bool cancel)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document), "Word-document is <null> (MUST in event!)");

            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.WordDocumentBeforeSave,
                "doc: " + document.FullName, nativeArg0: this))
            {
                IOfficeDocumentAdapter adapter = null;

                try
                {
                    adapter = CreateDocumentAdapter(document);

                    OiEntryPoint.DocumentBeforeSave(adapter, NativeSaveAsGuardian.IsInNativeSaveAs, saveAsUi, ref cancel);

                    scope.RecordInformation($"business finished {saveAsUi} | {cancel}");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.WordDocumentBeforeSave, null, ex);
                    DmsRecorder.Record(Reasons.Technical, AdaptersModule.WordDocumentBeforeSave, null,
                        $"DocumentBeforeSave - Exception: {ex.Message}");
                }
                finally
                {
                    adapter?.Dispose();
                    Nar(document);
                }
            }
        }
        #endregion Private Methods

        #region member fields

        /// <summary>
        /// Filled on first read by SupportedFileTypes and never reset.
        /// </summary>
        private IReadOnlyDictionary<string, int> _supportedFileTypes;
        private Office.Application WordApplication { get; set; }

        #endregion member fields
    }
}
