/*
 * Connects one running Excel instance to the archive integration layer. The Interop Application
 * arrives through NativeApplication. SubscribeOfficeIntegrationEvents then wires Excel's workbook
 * open, before-close and before-save events through an xlEvents helper, and each handler wraps the
 * workbook in a short-lived document adapter and forwards it to OiEntryPoint. Archive and insert
 * requests first run the prerequisite checks, which query the active workbook and may talk to the
 * user through message boxes or keystrokes. The lazily built mapping tables translate between
 * XlFileFormat values and uppercase extensions for saving. UnsubscribeOfficeIntegrationEvents and
 * Dispose undo the wiring, and only Unsubscribe performs the final COM release.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Excel-Adapter für DMS-OI.
    /// </summary>
    [DmsService(typeof(IOfficeApplicationAdapter), Argument = "Microsoft Excel")]
    public sealed class ExcelApplicationAdapter : ApplicationAdapterBase
    {
        #region fields

        /// <summary>
        /// German
        /// </summary>
        private const String TablePrefixGerman = "TABELLE VON ";

        /// <summary>
        /// English
        /// </summary>
        private const String TablePrefixEnglish = "WORKSHEET IN ";

        // Event-Helper fürs Zuordnen der Event-Handler-Delegaten zum Ziel-COM-Object
        private xlEvents _excelAppEventHelper = null;

        /// <summary>
        /// File-Format/File-Extension-Mapping
        /// </summary>
        private IReadOnlyDictionary<XlFileFormat, string> _fileFormatExtensionMapping;

        /// <summary>
        /// File-Extension/File-Format-Mapping
        /// </summary>
        private IReadOnlyDictionary<string, XlFileFormat> _fileExtensionFormatMapping;

        /// <summary>
        /// SupportedFileTypes
        /// </summary>
        private IReadOnlyDictionary<String, Int32> _supportedFileTypes;

        #endregion

        #region IOfficeApplicationAdapter implementation

        /// <summary>
        /// NativeApplication
        /// </summary>
        public override Object NativeApplication
        {
            get
            {
                // Returns the same typed Interop reference that the setter stored, so the base
                // class and the private members always share one Excel object.
                return ExcelApplication;
            }
            set
            {
                // The as-cast turns null, or any object that is not an Excel Application, into
                // null, so a wrong assignment clears the adapter instead of throwing; Dispose uses
                // this to clear the reference.
                ExcelApplication = value as Microsoft.Office.Interop.Excel.Application;
            }
        }

        /// <summary>
        /// ApplicationName
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                // The null-conditional yields null when no Excel instance is attached, and an
                // interpolated null prints as empty text, for example in the IsFileSupported
                // return value.
                return ExcelApplication?.Name;
            }
        }

        /// <summary>
        /// Application
        /// </summary>
        public override OiApplication Application
        {
            get
            {
                return OiApplication.Excel;
            }
        }

        /// <summary>
        /// SubscribeOfficeIntegrationEvents
        /// </summary>
        public override void SubscribeOfficeIntegrationEvents()
        {
            // Calling this twice attaches every handler twice, because each += adds another
            // delegate to the multicast list, and every workbook event would then reach
            // OiEntryPoint twice; a missing Excel instance only records an error and throws
            // nothing.
            using (var rs = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.SubscribeOfficeIntegrationEvents, "Excel-AppEvents", null, this))
            {
                if (this.ExcelApplication != null)
                {
                    rs.RecordInformation("BEG - SUBSCRIBE Events for Excel");

                    // The helper is created lazily by this first property access and configured
                    // before SetupConnection connects it to the Excel object; the three handlers
                    // are attached only after the connection exists.
                    ExcelAppEventHelper.DisableEventsIfEmbedded = true;

                    // Event-Handler vom COM-Objekt setzen, daß auf das Objekt verweist!
                    ExcelAppEventHelper.SetupConnection(this.ExcelApplication);

                    // WorkbookOpen-Event-Handler setzen
                    ExcelAppEventHelper.ExcelApp_WorkbookOpen += new xlEvents.DWorkbookOpen(WorkbookOpen);
                    // WorkbookBeforeClose
                    ExcelAppEventHelper.ExcelApp_WorkbookBeforeClose += new xlEvents.DWorkbookBeforeClose(WorkbookBeforeClose);
                    // WorkbookBeforeSave
                    ExcelAppEventHelper.ExcelApp_WorkbookBeforeSave += new xlEvents.DWorkbookBeforeSave(WorkbookBeforeSave);

                    rs.RecordInformation("END - SUBSCRIBE Events for Excel");
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: ExcelApplication == null!");
                }
            }
        }

        /// <summary>
        /// UnsubscribeOfficeIntegrationEvents
        /// </summary>
        public override void UnsubscribeOfficeIntegrationEvents()
        {
            using (var rs = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.UnsubscribeOfficeIntegrationEvents, "Excel-AppEvents", null, this))
            {
                // Teardown order: first detach the handlers, so no event reaches OiEntryPoint
                // after it is disconnected, then drop the helper's COM connection and dispose it,
                // and release the Excel object last; -= new delegate removes the earlier
                // subscription because delegates compare equal by target and method.
                if (ExcelApplication != null)
                {
                    // Event-Handler entfernen.
                    rs.RecordInformation("BEG - UNSUBSCRIBE Events for Excel");

                    // WorkbookOpen-Event-Handler entfernen
                    ExcelAppEventHelper.ExcelApp_WorkbookOpen -= new xlEvents.DWorkbookOpen(WorkbookOpen);
                    // WorkbookBeforeClose
                    ExcelAppEventHelper.ExcelApp_WorkbookBeforeClose -= new xlEvents.DWorkbookBeforeClose(WorkbookBeforeClose);
                    //WorkbookBeforeSave
                    ExcelAppEventHelper.ExcelApp_WorkbookBeforeSave -= new xlEvents.DWorkbookBeforeSave(WorkbookBeforeSave);

                    rs.RecordInformation("END - UNSUBSCRIBE Events for Excel");

                    // Am o. a. Entry-Point trennen
                    OiEntryPoint.Disconnect();

                    rs.RecordInformation("Disconnect DONE");

                    // RemoveConnection runs before Dispose, so the helper detaches while the Excel
                    // object is still alive.
                    ExcelAppEventHelper.RemoveConnection(); // Verbindung zu Event-Handlern im COM-Object aufheben
                    ExcelAppEventHelper.Dispose();
                    // Goes through the property setter; the next read of ExcelAppEventHelper
                    // builds a fresh helper, so a later Subscribe starts with a new connection.
                    ExcelAppEventHelper = null;

                    rs.RecordInformation("Excel event-helper DISPOSED");

                    // COM-whR endgültig verwerfen
                    Nar(ExcelApplication, System.Runtime.InteropServices.Marshal.FinalReleaseComObject);
                    // The reference was just handed to Nar together with
                    // Marshal.FinalReleaseComObject, and clearing it here means members that
                    // dereference ExcelApplication without a null check will throw from now on
                    // instead of using the released wrapper.
                    ExcelApplication = null; // Native Referenz lösen

                    rs.RecordInformation("Final Excel-release DONE; to <null>");
                }
                else
                {
                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.UnsubscribeOfficeIntegrationEvents, null, "native Excel-application is <null>!");
                }
            }
        }

        /// <summary>
        /// GetDefaultSaveExtension
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultSaveExtension()
        {
            // The result is assigned inside the scope so it can be recorded as the scope return
            // value before leaving it.
            string rc;
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelGetDefaultSaveExtension, null, null, this))
            {
                // Read live on every call, so a change to Excel's default save format takes effect
                // immediately.
                XlFileFormat _saveFormat = ExcelApplication.DefaultSaveFormat;

                // A zero format and any format missing from FileFormatExtensionMapping both give
                // .XLSX; for example xlOpenXMLWorkbookMacroEnabled gives .XLSM, while xlCSV is
                // unmapped and gives .XLSX.
                if (_saveFormat == 0)
                {
                    rc = ".XLSX";
                }
                else
                {
                    rc = this.FileFormatExtensionMapping.ContainsKey(_saveFormat) ? this.FileFormatExtensionMapping[_saveFormat] : ".XLSX";
                }

                scope.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// Gibt den Wert für das benötigte Save-Format anhand der gegebenen Datei-Extension.
        /// </summary>
        /// <param name="saveAsFullFileName">Voller FileName incl. Datei-Extension</param>
        /// <returns>Wert für das benötigte Save-Format.</returns>
        public override object GetSaveFormatFromExtension(string saveAsFullFileName)
        {
            XlFileFormat rc;
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.GetSaveFormatFromExtension, null, null, this))
            {
                // Path.GetExtension keeps the leading dot and returns null for a null path, so
                // 'Report.xlsm' becomes '.XLSM' after ToUpper and matches the uppercase keys
                // whatever casing the caller used.
                String _extension = Path.GetExtension(saveAsFullFileName)?.ToUpper();

                if (!String.IsNullOrEmpty(_extension))
                {
                    // Unknown extensions fall back to xlOpenXMLWorkbook; 'Plan.xlt' has no entry
                    // in the reverse map and so yields xlOpenXMLWorkbook as well.
                    rc = this.FileExtensionFormatMapping.ContainsKey(_extension) ?
                        this.FileExtensionFormatMapping[_extension] : XlFileFormat.xlOpenXMLWorkbook;
                }
                else
                {
                    // A name without an extension, such as 'Report', or a null name ends here with
                    // the default Open XML workbook format.
                    rc = XlFileFormat.xlOpenXMLWorkbook;
                }

                scope.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// GetMacroSaveExtension
        /// </summary>
        /// <returns></returns>
        public override string GetMacroSaveExtension()
        {
            // A fixed value, independent of Excel's DefaultSaveFormat and of both mapping tables.
            return ".XLSM";
        }

        /// <summary>
        /// ToggleEvents
        /// </summary>
        /// <param name="enableEvents"></param>
        public override void ToggleEvents(bool enableEvents)
        {
            // Unlike Subscribe, which only records an error, a missing Excel instance is a hard
            // error here.
            if (ExcelApplication != null)
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelToggleEvents, enableEvents.ToString(), null, this))
                {
                    // Application.EnableEvents governs Excel's application events, so passing
                    // false also silences the WorkbookOpen, WorkbookBeforeClose and
                    // WorkbookBeforeSave handlers wired by this adapter until it is set back to
                    // true.
                    ExcelApplication.EnableEvents = enableEvents;
                    scope.RecordInformation($"EnableEvents {enableEvents} DONE!");
                }
            }
            else
            {
                throw new MemberAccessException("NO Excel-application-adapter!");
            }
        }

        /// <summary>
        /// IsFileSupported
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        public override bool IsFileSupported(string fullFileName)
        {
            // Null and empty strings both raise ArgumentNullException, and this happens before any
            // recorder scope is opened.
            if (String.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof(fullFileName), "NO full-filename given!");
            }

            Boolean rc;
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelIsFileSupported, fullFileName, null, this))
            {
                // The base class CheckIsFileSupported makes the decision; it receives this scope
                // so its entries are grouped with this call.
                rc = this.CheckIsFileSupported(fullFileName, scope);
                scope.SetScopeReturnValue($"Supported in {ApplicationName} = {rc}");
            }

            return rc;
        }

        /// <summary>
        /// OpenDocument
        /// </summary>
        /// <param name="fullFileName"></param>
        public override void OpenDocument(string fullFileName)
        {
            // Validation runs in a fixed order with one exception type per failure: empty name,
            // then a missing file, then an unsupported type. Only a file that passes all three
            // reaches Excel.
            if (String.IsNullOrEmpty(fullFileName))
            {
                throw new ArgumentNullException(nameof(fullFileName), "NO fullFileName given!");
            }

            if (!File.Exists(fullFileName))
            {
                throw new FileNotFoundException($"Die angegebene Datei '{fullFileName}' existiert nicht.");
            }

            if (!IsFileSupported(fullFileName))
            {
                throw new ArgumentException($"Der Dateityp '{Path.GetExtension(fullFileName)}' der angegebenen Datei '{fullFileName}' wird in der aktuellen Office-Anwendung '{ApplicationName}' nicht unterstützt.", nameof(fullFileName));
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelOpenDocument, fullFileName, null, this))
            {
                // Both this collection and the workbook are COM references obtained here; the
                // finally block hands them to Nar whether the open succeeded, failed or was
                // retried.
                Microsoft.Office.Interop.Excel.Workbooks workbooks = ExcelApplication.Workbooks;
                Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
                // Records which branch was taken, so the catch block knows whether the repair
                // retry applies; it is set before Open, so it is already true if Open throws.
                Boolean isNormalWorkbook = false;

                try
                {
                    String _extension = Path.GetExtension(fullFileName);
                    scope.RecordInformation(_extension);

                    // IsTemplate receives the extension exactly as Path.GetExtension returned it,
                    // with its original casing.
                    if (IsTemplate(_extension))
                    {
                        scope.RecordInformation($"extension '{_extension}' IS template!");
                        // Workbooks.Add with a file path creates a new, unsaved workbook based on
                        // the template, so the template file itself is not opened for editing.
                        excelWorkbook = workbooks.Add(fullFileName);
                    }
                    else
                    {
                        isNormalWorkbook = true;
                        scope.RecordInformation($"extension '{_extension}' NOT a template!");
                        // The tenth positional argument is Editable = true; every other option
                        // keeps Excel's default through Type.Missing.
                        excelWorkbook = workbooks.Open(fullFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                }
                catch (System.Runtime.InteropServices.COMException comEx)
                {
                    // repair manuel, repair-open fails! --> try corrupted
                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelOpenDocument, null, comEx);

                    // Only a normal workbook whose first Open threw is retried. A failing template
                    // Add is recorded and then rethrown to the caller. The retry
                    // passes XlCorruptLoad.xlExtractData as the CorruptLoad argument, so Excel
                    // tries to recover the data; if the retry throws too, that exception leaves
                    // the method after the finally block.
                    if (!isNormalWorkbook)
                    {
                        throw;
                    }

                    if (excelWorkbook == null && isNormalWorkbook)
                    {
                        excelWorkbook = workbooks.Open(fullFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlCorruptLoad.xlExtractData);

                        scope.RecordInformation("CORRUPT load DONE!");
                    }
                }
                finally
                {
                    Nar(excelWorkbook);
                    Nar(workbooks);
                }
            }
        }

        /// <summary>
        /// GuardLongRunningActions
        /// </summary>
        /// <returns></returns>
        public override IDisposable GuardLongRunningActions()
        {
            IDisposable rc;
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelGuardLongRunningActions, "COM-message-filter", null, this))
            {
                // The filter is created inside the scope but returned to the caller, who owns it
                // and ends the guard by disposing it.
                rc = new ExcelComMessageFilter();
                scope.RecordInformation("COM-message-filter OK");
            }

            return rc;
        }

        #endregion IOfficeApplicationAdapter implementation

        #region overrides

        /// <summary>
        /// SupportedFileTypes
        /// </summary>
        protected override IReadOnlyDictionary<string, Int32> SupportedFileTypes
        {
            get
            {
                // Built once on first access and then cached. Keys are uppercase extensions with
                // the dot; the values group normal workbooks as 1 and templates as 2, as the
                // inline labels mark.
                if (_supportedFileTypes == null)
                {
                    _supportedFileTypes = new Dictionary<String, Int32>()
                        {
                            // Normal
                            { ".XLS", 1 },
                            { ".XLSX", 1 },
                            { ".XLSM", 1 },
                            // Template
                            { ".XLT", 2 },
                            { ".XLTX", 2 },
                            { ".XLTM", 2 }
                        };
                }

                return _supportedFileTypes;
            }
        }

        /// <summary>
        /// CreateSpecificDocumentAdapter
        /// </summary>
        /// <param name="nativeDocument"></param>
        /// <returns></returns>
        protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
        {
            IOfficeDocumentAdapter rc;
            // The recorder argument reads ExcelApplication.Name, so this needs an attached Excel
            // instance; the new adapter holds a back reference to this application adapter and the
            // native workbook object as given.
            using (var rs = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.CreateSpecificDocumentAdapter, this.ExcelApplication.Name, null, this))
            {
                rc = new ExcelDocumentAdapter()
                {
                    ApplicationAdapter = this,
                    NativeDocument = nativeDocument
                };
            }

            return rc;
        }

        /// <summary>
        /// GetActiveDocument
        /// </summary>
        /// <returns></returns>
        protected override IOfficeDocumentAdapter GetActiveDocument()
        {
            IOfficeDocumentAdapter rc = null;
            using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.GetActiveDocument, "Microsoft Excel", null, this))
            {
                // Each read yields a new COM reference to the active workbook; when Excel reports
                // none, the method returns null and records only an information entry.
                Microsoft.Office.Interop.Excel.Workbook _activeWorkbook = ExcelApplication.ActiveWorkbook;

                if (_activeWorkbook != null)
                {
                    // Uses the base class CreateDocumentAdapter, the same path the three event
                    // handlers use.
                    rc = this.CreateDocumentAdapter(_activeWorkbook);
                    scope.RecordInformation("workbook ok | doc-adapter created!");
                }
                else
                {
                    scope.RecordInformation("ERROR: no active workbook (<null>");
                }

                scope.SetScopeReturnValue(rc != null ? "OK" : "<null>");
            }

            return rc;
        }

        /// <summary>
        /// CheckArchivePrerequisites
        /// </summary>
        /// <param name="addToDocument"></param>
        /// <returns></returns>
        protected override bool CheckArchivePrerequisites(bool addToDocument)
        {
            Boolean rc;
            Workbooks workbooks = null;
            Workbook _activeWorkbook = null;

            // The checks form a chain in which each step runs only while rc is still true: a
            // workbook is open, the active one is not in-place, it has no table prefix, edit mode
            // has been left, and finally the file format is confirmed. Any non-system exception in
            // the chain, including the MemberAccessException below, ends in rc = false.
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelCheckArchivePrerequisites, null, null, this))
            {
                try
                {
                    workbooks = this.ExcelApplication?.Workbooks;

                    if (workbooks == null)
                    {
                        // Thrown only to be caught by the catch below, which records it and
                        // returns false.
                        throw new MemberAccessException("Excel-application is <null> or workbooks is <null>!");
                    }

                    // Count > 0 only shows that some workbook is open; every later check looks at
                    // the active workbook.
                    rc = workbooks.Count > 0;

                    if (!rc)
                    {
                        scope.RecordInformation($"WARNING: doc-count {workbooks.Count}");
                        this.ShowInformationMessage("Es ist kein Excel-Dokument zur Ablage vorhanden!", OiTitle);
                    }

                    if (rc)
                    {
                        _activeWorkbook = this.ExcelApplication.ActiveWorkbook;

                        // IsInplace is true while the workbook is edited in place inside another
                        // application's window as an embedded object; such a workbook is rejected
                        // with a German explanation.
                        if (_activeWorkbook != null && _activeWorkbook.IsInplace)
                        {
                            rc = false;
                            scope.RecordInformation("WARNING: IsInplace == true");
                            this.ShowInformationMessage("Dieses Dokument ist ein OLE Objekt! OLE Objekte können nicht in PELDEREL classic pro archiviert werden!\n\n" +
                                "Um das Dokument archivieren zu können, speichern Sie es vorher über 'Speichern unter…' außerhalb von PELDEREL classic pro (z. B. auf dem Desktop).\n" +
                                "Archivieren Sie es anschließend erneut in PELDEREL classic pro.\n\n(Techn. Details: IsInplace == true)", OiTitle);
                        }
                    }

                    // HasTableprefix shows the OLE message itself when it returns true, so no
                    // message is shown here.
                    if (rc && HasTableprefix())
                    {
                        rc = false;
                        scope.RecordInformation("WARNING: STN-IA-Thematik == true");
                    }

                    // The keystrokes go to whatever window is active, so they can only end the
                    // cell edit when Excel has the focus; the second IsEditing call then decides
                    // the result.
                    if (rc && IsEditing())
                    {
                        scope.RecordInformation("Archive - Excel - IsEditing() == TRUE --> Edit-Mode erkannt --> versucht per System zu beenden");

                        try
                        {
                            // HADO_5.2 STN IA- Thematik
                            this.SendToActiveWindow(new String[] {"{ENTER}", "{RIGHT}", "{LEFT}"});
                        }
                        catch (Exception exc)
                        {
                            if (DmsExceptionHelper.IsSystemException(exc))
                            {
                                // Exceptions that DmsExceptionHelper classifies as system
                                // exceptions are rethrown and leave the whole check; any other
                                // failure to send keys is recorded, and the recheck below runs
                                // anyway.
                                throw;
                            }

                            DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelCheckArchivePrerequisites, null, exc);
                        }

                        // Hier nochmal prüfen
                        rc = !IsEditing();
                        if (!rc)
                        {
                            scope.RecordInformation("Excel still in editing-mode!");
                        }
                        else
                        {
                            scope.RecordInformation("edit-mode successfully terminated!");
                        }
                    }

                    if (rc)
                    {
                        // Runs last because it may ask the user a Yes/No question; a No answer
                        // makes the whole check fail.
                        rc = GuardFileFormat(scope);
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelCheckArchivePrerequisites, null, exc);
                    rc = false;
                }
                finally
                {
                    // Both references go to Nar even when a check failed or threw; the null checks
                    // skip references never obtained, for example _activeWorkbook when no workbook
                    // is open.
                    if (workbooks != null)
                    {
                        Nar(workbooks);
                        workbooks = null;
                    }

                    if (_activeWorkbook != null)
                    {
                        Nar(_activeWorkbook);
                        _activeWorkbook = null;
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// CheckInsertPrerequisites
        /// </summary>
        /// <returns></returns>
        protected override bool CheckInsertPrerequisites()
        {
            Boolean rc;
            Workbooks workbooks = null;
            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelCheckInsertPrerequisites, null, null, this))
            {
                try
                {
                    workbooks = this.ExcelApplication?.Workbooks;

                    if (workbooks == null)
                    {
                        throw new MemberAccessException("Excel-application is <null> or workbooks is <null>!");
                    }

                    // Insertion only needs some open workbook; the in-place, prefix, edit-mode and
                    // format checks of CheckArchivePrerequisites are not applied.
                    rc = workbooks.Count > 0;

                    if (!rc)
                    {
                        scope.RecordInformation($"WARNING: doc-count {workbooks.Count}");
                        this.ShowInformationMessage("Es ist keine Excel-Arbeitsmappe zum Einfügen vorhanden!", OiTitle);
                    }
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelCheckInsertPrerequisites, null, exc);
                    rc = false;
                }
                finally
                {
                    if (workbooks != null)
                    {
                        Nar(workbooks);
                        workbooks = null;
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // OiEntryPoint and the event helper are disposed only when disposing is true; the
            // references below are cleared in both cases.
            if (disposing)
            {
                OiEntryPoint.Dispose();
                OiEntryPoint = null;

                // Uses the backing field and not the ExcelAppEventHelper property, whose getter
                // would create a new helper just to dispose it; after
                // UnsubscribeOfficeIntegrationEvents the field is already null and this step is
                // skipped.
                if (this._excelAppEventHelper != null)
                {
                    this._excelAppEventHelper.Dispose();
                    this._excelAppEventHelper = null;
                }
            }

            // Goes through the NativeApplication setter, which already clears ExcelApplication; no
            // final COM release happens here, only in UnsubscribeOfficeIntegrationEvents.
            NativeApplication = null;
            ExcelApplication = null;

            base.Dispose(disposing);
        }

        #endregion overrides

        #region props

        /// <summary>
        /// Referenz auf Excel-Application
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application ExcelApplication
        {
            // The typed Interop reference that every member shares; it is set through
            // NativeApplication and cleared by Unsubscribe and Dispose.
            get;
            set;
        }

        /// <summary>
        /// Excel-Event-Helper
        /// </summary>
        private xlEvents ExcelAppEventHelper
        {
            get
            {
                // The first access, normally from SubscribeOfficeIntegrationEvents, builds the
                // helper, and any access after the property was set to null builds a new one.
                if (this._excelAppEventHelper == null)
                {
                    this._excelAppEventHelper = new xlEvents();
                }

                return this._excelAppEventHelper;
            }
            set
            {
                this._excelAppEventHelper = value;
            }
        }

        /// <summary>
        /// MyActiveWorkbook
        /// </summary>
        private Workbook MyActiveWorkbook
        {
            get
            {
                Workbook rc = null;

                using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelMyActiveWorkbook, null, null, this))
                {
                    try
                    {
                        // Each read returns a new reference to the active workbook; HasTableprefix
                        // hands its copy to Nar when it is done.
                        rc = this.ExcelApplication.ActiveWorkbook;
                        scope.RecordInformation("ActiveWorkbook OK");
                    }
                    catch (Exception exc)
                    {
                        // A non-system exception is recorded twice, the second time with a
                        // readable German message, and the property then yields null instead of
                        // throwing, so callers must expect null.
                        if (DmsExceptionHelper.IsSystemException(exc))
                        {
                            throw;
                        }

                        DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelMyActiveWorkbook, null, exc);
                        // WRN: UNIX-EXC_BAD_ACCESS
                        DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelMyActiveWorkbook, null, $"Zugriff auf ActiveWorkbook schief gegangen (exception: {exc.Message})");
                    }

                    scope.SetScopeReturnValue(rc != null ? "OK" : "<null>");
                }

                return rc;
            }
        }

        /// <summary>
        /// Datei-Format von App getrennt behandeln
        /// </summary>
        private IReadOnlyDictionary<XlFileFormat, string> FileFormatExtensionMapping
        {
            get
            {
                if (this._fileFormatExtensionMapping == null)
                {
                    // Built once and cached. Two formats share .XLSX, so this is not the inverse
                    // of FileExtensionFormatMapping: xlExcel12 and xlOpenXMLWorkbook both give
                    // .XLSX, but .XLSX maps back only to xlOpenXMLWorkbook.
                    this._fileFormatExtensionMapping = new Dictionary<XlFileFormat, string>()
                    {
                        {XlFileFormat.xlExcel12, ".XLSX" },
                        {XlFileFormat.xlOpenXMLWorkbook, ".XLSX" },
                        {XlFileFormat.xlOpenXMLWorkbookMacroEnabled, ".XLSM" },
                        {XlFileFormat.xlOpenXMLTemplateMacroEnabled, ".XLTM" },
                        {XlFileFormat.xlOpenXMLTemplate, ".XLTX" },
                        { XlFileFormat.xlExcel8, ".XLS"}
                    };
                }

                return this._fileFormatExtensionMapping;
            }
        }

        /// <summary>
        /// Datei-Extension-Mapping von App getrennt behandeln
        /// </summary>
        private IReadOnlyDictionary<String, XlFileFormat> FileExtensionFormatMapping
        {
            get
            {
                if (this._fileExtensionFormatMapping == null)
                {
                    // Keys are uppercase with a leading dot to match the ToUpper result in
                    // GetSaveFormatFromExtension; .XLT has no entry here.
                    this._fileExtensionFormatMapping = new Dictionary<String, XlFileFormat>()
                    {
                        { ".XLSX", XlFileFormat.xlOpenXMLWorkbook },
                        { ".XLSM", XlFileFormat.xlOpenXMLWorkbookMacroEnabled },
                        { ".XLTM", XlFileFormat.xlOpenXMLTemplateMacroEnabled },
                        { ".XLTX", XlFileFormat.xlOpenXMLTemplate },
                        { ".XLS", XlFileFormat.xlExcel8 }
                    };
                }

                return this._fileExtensionFormatMapping;
            }
        }

        #endregion props

        #region helpers

        /// <summary>
        /// HasTableprefix
        /// </summary>
        /// <returns></returns>
        private Boolean HasTableprefix()
        {
            // Defaults to false, but the catch below sets it to true, so a workbook whose name
            // cannot be read blocks archiving instead of passing.
            Boolean rc = false;

            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelHasTableprefix, null, null, this))
            {
                Boolean german = false;
                Boolean english = false;
                Workbook _myWorkbook = null;

                try
                {
                    // If MyActiveWorkbook yielded null, reading Name throws, and the catch below
                    // uses IsSystemException to decide between rethrowing and returning true.
                    _myWorkbook = this.MyActiveWorkbook;

                    String _documentName = _myWorkbook.Name;
                    String _documentFullName = _myWorkbook.FullName;
                    scope.RecordInformation($"{_documentName} | {_documentFullName}");

                    // STN IA- Thematik
                    scope.RecordInformation($"try with German term");

                    // Equal lengths of Name and FullName mean FullName has no folder part, which
                    // holds for a workbook not yet saved to disk. Example: Name 'Worksheet in
                    // Document1' has 22 characters; its first 13, 'Worksheet in ', equal
                    // TablePrefixEnglish ignoring case, so english becomes true. The length guard
                    // keeps Substring from throwing on names shorter than the 12- or 13-character
                    // prefix.
                    if ((_documentName.Length == _documentFullName.Length) &&
                        (_documentName.Length >= TablePrefixGerman.Length))
                    {
                        // compare beginning of full-file-name with term
                        german = (String.Compare(_documentName.Substring(0, TablePrefixGerman.Length),
                                TablePrefixGerman, StringComparison.OrdinalIgnoreCase) == 0);

                        scope.RecordInformation($"compare leading substring with 'Tabelle von ' - RC: {german}");
                    }

                    // STN IA- Thematik
                    scope.RecordInformation($"try with English term");

                    if ((_documentName.Length == _documentFullName.Length) && (_documentName.Length >= TablePrefixEnglish.Length))
                    {
                        // compare beginning of full-file-name with term
                        english = (String.Compare(_documentName.Substring(0, TablePrefixEnglish.Length), TablePrefixEnglish, StringComparison.OrdinalIgnoreCase) == 0);
                        scope.RecordInformation($"compare leading substring with 'Table of ' - RC: {english}");
                    }

                    // Either language counts as a match; both comparisons always run, the German
                    // one first.
                    rc = german || english;

                    // The user sees the same OLE message as for IsInplace in
                    // CheckArchivePrerequisites, so the caller shows none of its own for this
                    // case.
                    if (rc)
                    {
                        this.ShowInformationMessage("Dieses Dokument ist ein OLE Objekt! OLE Objekte können nicht in PELDEREL classic pro archiviert werden!\n\n" +
                            "Um das Dokument archivieren zu können, speichern Sie es vorher über 'Speichern unter…' außerhalb von PELDEREL classic pro (z. B. auf dem Desktop).\n" +
                            "Archivieren Sie es anschließend erneut in PELDEREL classic pro.\n\n(Techn. Details: IsInplace == true)", OiTitle);

                        scope.RecordInformation("HasTableprefix() == true --> OLE-Obj --> no Save direct into DMS!");
                    }

                    scope.RecordInformation($"HasTableprefix() == false | {_documentName} | {_documentFullName}");
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelHasTableprefix, null, exc);
                    rc = true;
                }
                finally
                {
                    // The active-workbook reference goes to Nar on success and on failure alike;
                    // it is null only if MyActiveWorkbook returned null.
                    if (_myWorkbook != null)
                    {
                        Nar(_myWorkbook);
                        _myWorkbook = null;
                    }
                }

                scope.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// IsEditing
        /// </summary>
        /// <returns></returns>
        private Boolean IsEditing()
        {
            Boolean rc = false;

            using (var rs = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelIsEditing, null, null, this))
            {
                // Setting Application.Interactive fails while a cell is being edited, so the probe
                // sets it to false and straight back to true, and an exception during the probe
                // counts as edit mode. When Interactive is already false, the method returns false
                // without probing.
                if (ExcelApplication.Interactive == true)
                {
                    try
                    {
                        ExcelApplication.Interactive = false;
                        rs.RecordInformation("try: ExcelApp.Interactive = false; --> ok --> return false");
                        // Restores interactivity at once; if the first assignment threw, this line
                        // is skipped and Interactive keeps its previous value.
                        ExcelApplication.Interactive = true;
                    }
                    catch
                    {
                        rs.RecordInformation("WARNING: setting ExcelApplication.Interactive = false threw exception");
                        rc = true;
                    }
                }
                else
                {
                    rs.RecordInformation("NOT ExcelApp.Interactive --> false");
                }

                rs.SetScopeReturnValue(rc);
            }

            return rc;
        }

        /// <summary>
        /// SendToActiveWindow
        /// </summary>
        /// <param name="keyValue"></param>
        private void SendToActiveWindow(String[] keyValue)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelSendToActiveWindow, null, null, this))
            {
                try
                {
                    // The strings use SendKeys syntax, so '{ENTER}' is the Enter key. SendWait
                    // sends them one at a time and waits until the active window has processed
                    // each; a failure on one key skips the rest, and a non-system exception is
                    // only recorded.
                    foreach (String _key in keyValue)
                    {
                        SendKeys.SendWait(_key);
                        scope.RecordInformation("key " + _key + " SENT!");
                    }

                    scope.RecordInformation("ALL key-strokes SENT!");
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelSendToActiveWindow, null, exc);
                }
            }
        }

        /// <summary>
        /// GuardFileFormat
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        private Boolean GuardFileFormat(IRecorderScope scope)
        {
            // File-Format kontrollieren und ggf. nachfragen ob ok!
            Boolean rc = true;

            // The format is read from the workbook that is active now, not passed in; a null
            // active workbook makes this line throw, and the catch in CheckArchivePrerequisites
            // turns that into false unless it is a system exception.
            Workbook _formatWorkbook = this.MyActiveWorkbook;
            XlFileFormat _fileFormat;
            try
            {
                _fileFormat = _formatWorkbook.FileFormat;
            }
            finally
            {
                if (_formatWorkbook != null)
                {
                    Nar(_formatWorkbook);
                }
            }
            scope.RecordInformation($"current file-format = {_fileFormat}");

            // Only the CSV and plain-text formats, which hold cell values without formulas or
            // formatting, lead to the question; every other format passes with rc still true.
            switch (_fileFormat)
            {
                case XlFileFormat.xlCSV:
                case XlFileFormat.xlCSVMSDOS:
                case XlFileFormat.xlCSVWindows:
                case XlFileFormat.xlCSVMac:
                case XlFileFormat.xlCurrentPlatformText:
                case XlFileFormat.xlTextMSDOS:
                case XlFileFormat.xlTextMac:
                case XlFileFormat.xlTextPrinter:
                case XlFileFormat.xlTextWindows:
                    // MyActiveWorkbook is read a second time to get the file name, so the name
                    // shown comes from the workbook that is active at this moment.
                    Workbook _nameWorkbook = MyActiveWorkbook;
                    string _fileName;
                    try
                    {
                        _fileName = Path.GetFileName(_nameWorkbook.FullName);
                    }
                    finally
                    {
                        if (_nameWorkbook != null)
                        {
                            Nar(_nameWorkbook);
                        }
                    }
                    scope.RecordInformation($"current file-name {_fileName}");

                    OiMessageResult _result = this.ShowWarningYesNoMessage("Das aktuelle Dokument '" + _fileName + "' kann Merkmale enthalten, die mit " +
                            $"diesem Dateityp ('{_fileFormat}') nicht kompatibel sind.\n\n" +
                            "Möchten Sie die Arbeitsmappe in diesem Format dennoch speichern?\n\n" +
                            "- Ja, um das aktuelle Dokument zu speichern/archivieren.\n" +
                            "- Nein, um die aktuellen Merkmale wie z.B. Formeln und Formatierungen beizubehalten. " +
                            "Speichern Sie in diesem Fall eine temporäre Kopie im Standard Excel-Format und archivieren Sie diese erneut in PELDEREL classic.", null);

                    scope.RecordInformation($"dialog-result = {_result}");

                    // Only an explicit Yes continues; No or any other dialog result makes the
                    // archive check fail.
                    rc = (_result == OiMessageResult.Yes);
                    scope.RecordInformation($"continue = {rc}");
                    break;

                default:
                    break;
            }

            return rc;
        }

        #endregion helpers

        #region event-handler

        /// <summary>
        /// WorkbookOpen
        /// Event-Handler zum Behandeln von OPEN
        /// </summary>
        /// <param name="workbook">Geöffnete Arbeitsmappe</param>
        private void WorkbookOpen(Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            // A null workbook throws before any recorder scope or document adapter exists; the
            // exception goes back to the code that raised the event.
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook), "workbook is <null> (MUST in event!)");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookOpen, "workbook " + workbook.FullName, null, this))
            {
                IOfficeDocumentAdapter docAdapter = null;
                try
                {
                    // Dokument-Adapter anlegen
                    docAdapter = CreateDocumentAdapter(workbook);

                    // A new document adapter wraps each event and is disposed in finally as soon
                    // as DocumentOpen returns, so it lives only for this one call.
                    OiEntryPoint.DocumentOpen(docAdapter);
                    scope.RecordInformation("DocumentOpen finished");
                }
                catch (Exception exc)
                {
                    // Non-system exceptions are recorded twice and then swallowed, so a failure in
                    // the business layer does not block the workbook from opening.
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookOpen, null, exc);
                    DmsRecorder.Record(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookOpen, null, "DocumentOpen - Exception: " + exc.Message);
                }
                finally
                {
                    // The adapter is disposed before the event's workbook reference is handed to
                    // Nar, on success and on failure alike.
                    docAdapter?.Dispose();
                    Nar(workbook);
                }
            }
        }

        /// <summary>
        /// WorkbookBeforeClose
        /// Event-Handler zum Behandeln von Close
        /// </summary>
        /// <param name="workbook">Zu schließende Arbeitsmappe</param>
        /// <param name="cancel">true, um das Schließen abzubrechen</param>
        private void WorkbookBeforeClose(Microsoft.Office.Interop.Excel._Workbook workbook, ref Boolean cancel)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook), "Excel-workbook is <null>! (MUST in event)");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeClose, "workbook: " + workbook.FullName, null, this))
            {
                IOfficeDocumentAdapter docAdapter = null;

                try
                {
                    scope.RecordInformation("passing request to business-layer...");

                    // Dokument-Adapter anlegen
                    docAdapter = CreateDocumentAdapter(workbook);
                    // The second argument is always true here. cancel is only ever set to true and
                    // never reset, so a cancellation requested before this handler stays in force.
                    bool _doCancel = OiEntryPoint.DocumentBeforeClose(docAdapter, true);

                    if (_doCancel)
                    {
                        cancel = true;
                    }

                    scope.RecordInformation("business finished...");
                    scope.SetScopeReturnValue(cancel);
                }
                catch (Exception exc)
                {
                    // If DocumentBeforeClose throws a non-system exception, cancel is left as it
                    // arrived, and the close proceeds unless it was already cancelled.
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeClose, null, exc);
                    DmsRecorder.Record(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeClose, null, "DocumentBeforeClose - Exception: " + exc.Message);
                }
                finally
                {
                    docAdapter?.Dispose();
                    Nar(workbook);
                }
            }
        }

        /// <summary>
        /// WorkbookBeforeSave
        /// Event-Handler zum Behandeln von Save
        /// </summary>
        /// <param name="workbook">Zu speichernde Arbeitsmappe</param>
        /// <param name="saveAsUi">true, wenn der Speichern-unter-Dialog angezeigt wird</param>
        /// <param name="cancel">true, um das Speichern abzubrechen</param>
        private void WorkbookBeforeSave(Microsoft.Office.Interop.Excel._Workbook workbook, Boolean saveAsUi, ref bool cancel)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook), "Excel-workbook is <null> (MUST in event!)");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeSave, "workbook: " + workbook.FullName, null, this))
            {
                IOfficeDocumentAdapter docAdapter = null;
                try
                {
                    // Dokument-Adapter anlegen
                    docAdapter = CreateDocumentAdapter(workbook);

                    // cancel is passed straight through by ref, so the business layer can set or
                    // clear it; the IsInNativeSaveAs value and Excel's saveAsUi flag are forwarded
                    // unchanged.
                    OiEntryPoint.DocumentBeforeSave(docAdapter, NativeSaveAsGuardian.IsInNativeSaveAs, saveAsUi, ref cancel);
                    scope.RecordInformation($"business finished {saveAsUi} | {cancel}");
                }
                catch (Exception exc)
                {
                    if (DmsExceptionHelper.IsSystemException(exc))
                    {
                        throw;
                    }

                    // As with close, a non-system exception is only recorded, and the save goes on
                    // with whatever cancel value was set before the failure.
                    DmsRecorder.RecordError(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeSave, null, exc);
                    DmsRecorder.Record(Reasons.StandardProcess, AdaptersModule.ExcelWorkbookBeforeSave, null, "DocumentBeforeSave - Exception: " + exc.Message);
                }
                finally
                {
                    docAdapter?.Dispose();
                    Nar(workbook);
                }
            }
        }

        #endregion event-handler
    }
}
