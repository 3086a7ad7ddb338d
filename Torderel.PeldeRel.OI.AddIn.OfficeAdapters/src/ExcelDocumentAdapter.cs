/*
 * Connects one open Excel workbook to the document management system through the
 * IOfficeDocumentAdapter contract. The native Workbook is held in ExcelDocument, and every read,
 * save, close and link call is routed to it. Property requests first go through a lazily built
 * table of well-known strategies keyed by upper-cased names, and fall back to the workbook's
 * custom document properties when no strategy matches; named-cell fields are read through the
 * workbook's Names. Save and save-as hand the native call to guard helpers of the base class, and
 * Close clears the workbook, then starts a delayed, fire-and-forget check that quits Excel once no
 * workbooks remain. Hyperlinks are inserted at the active cell, collected across worksheets as
 * DocumentLinkAdapter objects and written back from them, and the COM objects taken along the way
 * are handed to Nar in finally blocks.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading.Tasks;

    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;

    using Range = Microsoft.Office.Interop.Excel.Range;

    /// <summary>
    ///     This class implements an <see cref="IOfficeDocumentAdapter" /> for the Microsoft Excel.
    /// </summary>
    [DmsService(typeof(IOfficeDocumentAdapter), Argument = "Microsoft Excel")]
    public class ExcelDocumentAdapter : DocumentAdapterBase
    {
        #region fields

        /// <summary>
        /// Cache behind PropertyStrategies. It stays null until that property is first read and is
        /// then reused for the whole lifetime of the adapter.
        /// </summary>
        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _propertyStrategies;

        #endregion

        #region events

        /// <summary>
        ///     Occurs, when <see cref="ExcelDocumentAdapter" /> was disposed.
        /// </summary>
        public override event EventHandler Disposed;

        #endregion

        #region properties

        #region public properties

        /// <summary>
        ///     Gets or sets the parent <see cref="IOfficeApplicationAdapter" />
        /// </summary>
        /// <value>The <see cref="IOfficeApplicationAdapter" />.</value>
        public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        /// <summary>
        ///     Gets or sets the native <see cref="Workbook" />.
        /// </summary>
        /// <value>The native <see cref="Workbook" />.</value>
        /// <remarks>
        /// On setting the native document, the property cast the value to <see cref="Workbook" />. So the setter should be used carefully.
        /// </remarks>
        public override object NativeDocument
        {
            get
            {
                // Returns the same object as ExcelDocument, typed as object, so it is null after
                // Close or Dispose.
                return this.ExcelDocument;
            }

            set
            {
                // The as-cast turns any value that is not a Workbook into null instead of
                // throwing, so assigning the wrong object silently detaches the adapter from its
                // workbook; Dispose relies on this setter with null to drop the reference.
                this.ExcelDocument = value as Workbook;
            }
        }

        /// <summary>
        ///     This returns the physical path of the folder containing the Excel-document.
        /// </summary>
        /// <value>The physical path, e.g. C:\Ordner</value>
        public override string FullPath
        {
            get
            {
                string path = null;
                // Returns the folder from Workbook.Path, not the file name, and null when no
                // workbook is attached. SaveAs treats an empty result as a workbook that has no
                // folder yet.
                if (this.ExcelDocument != null)
                {
                    path = this.ExcelDocument.Path;
                }

                return path;
            }
        }

        /// <summary>
        ///     Gets the name of the Excel-document without the full path.
        /// </summary>
        public override string Name
        {
            get
            {
                string name = null;
                if (this.ExcelDocument != null)
                {
                    // Only the file name part, without folder; null when no workbook is attached.
                    name = this.ExcelDocument.Name;
                }

                return name;
            }
        }

        /// <summary>
        ///     Gets the full name of the Excel-document, including the path.
        /// </summary>
        public override string FullFileName
        {
            get
            {
                string fullFileName = null;
                if (this.ExcelDocument != null)
                {
                    // FullName joins folder and file name. Save uses this same value both as the
                    // recorder argument and as the target of the existence check.
                    fullFileName = this.ExcelDocument.FullName;
                }

                return fullFileName;
            }
        }

        /// <summary>
        ///     This indicates, if the Excel-document is modified.
        /// </summary>
        /// <value><em>True</em> if the document is modified and it was not saved.</value>
        public override bool Modified
        {
            get
            {
                bool modified = false;
                if (this.ExcelDocument != null)
                {
                    // Modified is the negation of Workbook.Saved, and it reports false rather than
                    // failing when no workbook is attached.
                    modified = !this.ExcelDocument.Saved;
                }

                return modified;
            }

            set
            {
                // Unlike the getter, the setter has no null check and needs an attached workbook.
                // Setting false writes Saved = true, so Excel then treats the workbook as
                // unchanged.
                this.ExcelDocument.Saved = !value;
            }
        }

        /// <summary>
        ///     Gets a value indication, if the current native excel-document is opened in read-only-mode
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                // Read straight from the workbook with no null check, so this property needs an
                // attached workbook and fails after Close or Dispose.
                return this.ExcelDocument.ReadOnly;
            }
        }

        /// <summary>
        ///     Gets a value indication if the native document contains VBScript.
        /// </summary>
        public override bool HasMacros
        {
            get
            {
                // HasVBProject is Excel's flag for a workbook that contains a VBA project. The
                // same precondition of an attached workbook applies.
                return this.ExcelDocument.HasVBProject;
            }
        }

        /// <summary>
        /// The single native reference every member works on. Close and Dispose set it to null,
        /// after which members that check it throw MemberAccessException and the others fail on the
        /// null reference.
        /// </summary>
        private Workbook ExcelDocument { get; set; }

        /// <summary>
        /// Set at the end of Dispose(bool), so clearing references and raising Disposed happen at
        /// most once however often Dispose is called.
        /// </summary>
        private bool IsDisposed { get; set; }

        private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> PropertyStrategies
        {
            get
            {
                // Keys are upper-cased with the culture that is current at first access, and
                // GetWellKnownDocumentPropertyValue upper-cases requests the same way, which makes
                // lookups case-insensitive. The table is built only once, so after a later culture
                // change requests are still compared against keys cased under the first culture.
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                // Each entry maps an upper-cased request name to a pair: Item1 is the argument
                // handed to the strategy (an Excel built-in property name, or an empty string for
                // lambdas that ignore it) and Item2 computes the string. Several requests share
                // one native property, for example "Creation Date", "Creation Time" and "Creation
                // DateTime" all read "Creation date" and differ only in formatting. A request for
                // "last save date" becomes "LAST SAVE DATE" and calls
                // GetDatePartOfDateTimeProperty with "Last save time".
                _propertyStrategies
                    = _propertyStrategies
                      ?? new Dictionary<string, Tuple<string, Func<string, string>>>
                             {
                                 {
                                     "Author".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>("Author", this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Category".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Category",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Caption".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.Application.Caption)
                                 },
                                 {
                                     "Company".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Company",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Creation Date".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Creation date",
                                         this.GetDatePartOfDateTimeProperty)
                                 },
                                 {
                                     "Creation Time".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Creation date",
                                         this.GetTimePartOfDateTimeProperty)
                                 },
                                 {
                                     "Creation DateTime".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Creation date",
                                         this.GetDateTimePartOfDateTimeProperty)
                                 },
                                 {
                                     "Comments".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Comments",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Fullname".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.FullName)
                                 },
                                 {
                                     "Fulltext".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         this.GetFulltextDocumentProperty)
                                 },
                                 {
                                     "Keywords".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Keywords",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Last Save DateTime".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Last save time",
                                         this.GetDateTimePartOfDateTimeProperty)
                                 },
                                 {
                                     "Last Save Date".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Last save time",
                                         this.GetDatePartOfDateTimeProperty)
                                 },
                                 {
                                     "Last Save Time".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Last save time",
                                         this.GetTimePartOfDateTimeProperty)
                                 },
                                 {
                                     "Name".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.Name)
                                 },
                                 {
                                     "Path".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.Path)
                                 },
                                 {
                                     "SheetName".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.ActiveSheet.Name)
                                 },
                                 {
                                     "Revision Number".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Revision number",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Subject".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Subject",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Title".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         "Title",
                                         this.GetBuiltInDocumentProperty)
                                 },
                                 {
                                     "Version".ToUpper(currentCulture),
                                     new Tuple<string, Func<string, string>>(
                                         string.Empty,
                                         arg => this.ExcelDocument.Application.Version)
                                 }
                             };
                return _propertyStrategies;
            }
        }

        #endregion

        #endregion

        #region construction and destruction

        /// <summary>
        ///   <para>
        ///   Performs application-defined tasks associated with freeing,
        ///   releasing, or resetting unmanaged resources.
        ///   </para>
        ///   
        ///   <para>
        ///   Sets the native document and the application-adapter to <em>null</em>.
        ///   If <em>disposing == true</em>, it raises the <see cref="Disposed" /> event.
        ///   </para>
        /// </summary>
        /// <param name="disposing">
        ///   <em>True</em> if dispose call comes from <see cref="IDisposable.Dispose"/> of
        ///   this class. <em>False</em> if this method will be called from finalizer.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Repeated calls fall through this check and do nothing, so Disposed is never raised
            // twice for the same adapter.
            if (!this.IsDisposed)
            {
                // Only the references are dropped, through the NativeDocument setter; the workbook
                // itself is not closed here and stays open in Excel.
                this.NativeDocument = null;
                this.ApplicationAdapter = null;

                // now, dispose managed content
                if (disposing)
                {
                    // The event is raised only on the disposing path. Dispose() calls this with
                    // true, so subscribers are notified on the first call to Dispose.
                    this.Disposed?.Invoke(this, EventArgs.Empty);
                }

                // prevent double disposal
                this.IsDisposed = true;
            }
        }

        #endregion

        #region methods

        #region private methods

        /// <summary>
        ///     Gets the value of a well known document property.
        /// </summary>
        /// <param name="propertyName">The well known property name.</param>
        /// <param name="propertyProcessed">
        ///     A flag, that indicates if the document property was processed. A property is
        ///     well-known, if the strategy exists in the well-known-strategies dictionary.
        /// </param>
        /// <returns>The document property's value. If the property is unknown, <c>null</c> shall be returned.</returns>
        /// <exception cref="System.ArgumentNullException">propertyName</exception>
        private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
        {
            string propertyValue = null;
            // Null and empty names both throw ArgumentNullException, before propertyProcessed is
            // assigned.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }
            propertyProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetWellKnownDocumentPropertyValue,
                propertyName,
                null,
                this))
            {
                // Upper-casing with the current culture matches how the keys of PropertyStrategies
                // were built, so "author", "Author" and "AUTHOR" all find the same entry.
                string upperPropertyName = propertyName.ToUpper(CultureInfo.CurrentCulture);

                if (this.PropertyStrategies.ContainsKey(upperPropertyName))
                {
                    string builtInPropertyName = this.PropertyStrategies[upperPropertyName].Item1;
                    Func<string, string> strategy = this.PropertyStrategies[upperPropertyName].Item2;

                    // propertyProcessed becomes true only when an entry exists and its function is
                    // not null. Exceptions thrown by the strategy are not caught here and reach
                    // the caller of GetProperty; GetBuiltInDocumentProperty handles COM errors
                    // itself, but the date strategies do not.
                    if (strategy != null)
                    {
                        propertyValue = strategy(builtInPropertyName);
                        propertyProcessed = true;
                    }
                }
                else
                {
                    // An unknown name leaves propertyProcessed false and the value null, and that
                    // false is what makes GetProperty fall back to the custom document properties.
                    scope.RecordInformation("NO well-known-prop-strategy for '" + upperPropertyName + "'");
                }

                scope.SetScopeReturnValue($"property processed = {propertyProcessed} | value = {propertyValue}");
            }

            return propertyValue;
        }

        /// <summary>
        ///     Gets the a property from the custom-document-properties collection.
        /// </summary>
        /// <param name="propertyName">The property's name.</param>
        /// <param name="propertyProcessed">
        ///     A flag, that indicates if the document property was processed.
        ///     The property is returned from the custom-document-metadata collection.
        /// </param>
        /// <returns>The property's value or <c>null</c>, if the custom-property was not found.</returns>
        /// <exception cref="System.ArgumentNullException">propertyName</exception>
        private string GetDocumentPropertyValueFromCustomDocumentProperties(
            string propertyName,
            out bool propertyProcessed)
        {
            string propertyValue = null;
            // Null and empty names both throw before any COM object is touched.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO propertyName given!");
            }
            propertyProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetDocumentPropertyValueFromCustomDocumentProperties,
                propertyName,
                null,
                this))
            {
                // The base class's native metadata is provided on demand, with the native
                // application and 0, only when it has not been provided yet.
                if (!this.NativeDocumentMetadataProvided)
                {
                    this.ProvideNativeDocumentMetadata(this.ApplicationAdapter.NativeApplication, 0);
                }
                // A failed provision is only recorded; the lookup below still runs against the
                // workbook.
                if (!this.NativeDocumentMetadataProvided)
                {
                    scope.RecordInformation("ERROR: providing the native metadata from BSO!");
                }

                DocumentProperties excelDocumentproperties = null;
                DocumentProperty documentProperty = null;
                try
                {
                    excelDocumentproperties = this.ExcelDocument.CustomDocumentProperties;

                    // Checking Count first skips the indexer for an empty collection and records
                    // that case separately, leaving propertyProcessed false.
                    if (excelDocumentproperties.Count > 0)
                    {
                        // The lookup uses the caller's original name, not the upper-cased form
                        // used for well-known properties. A missing name throws a COMException,
                        // which the first catch absorbs, so null is returned with
                        // propertyProcessed still false.
                        documentProperty = excelDocumentproperties[propertyName];
                        propertyValue = documentProperty?.Value;

                        scope.RecordInformation("custDocProp " + documentProperty?.Name + " FOUND");

                        // Set only after the indexer succeeded, so true means a custom property of
                        // that name exists, even if its value is empty.
                        propertyProcessed = true;
                    }
                    else
                    {
                        //// http://stackoverflow.com/questions/2897998/customdocumentproperties-wont-return-items

                        scope.RecordInformation("NO custDocProp in document.");
                    }
                }
                catch (Exception ex) when (ex is COMException || ex is ArgumentException)
                {
                    // COMException will be thrown, if there is NO such property!
                    // ArgumentException will be thrown ,if the given document-property is <null>!
                    // NO logging, because working as expected!
                }
                catch (Exception ex) when (!(ex is COMException) && !(ex is ArgumentException))
                {
                    // Of the remaining exceptions, those for which IsSystemException is true are
                    // rethrown. The rest are recorded, and the method returns null with
                    // propertyProcessed false.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.Application,
                        DocumentAdaptersModule.ExcelGetDocumentPropertyValueFromCustomDocumentProperties,
                        message: null,
                        exception: ex);
                }
                finally
                {
                    // These calls sit in finally, so the property and its collection reach Nar
                    // even when the lookup threw. The property goes first, then the collection it
                    // came from; either may still be null.
                    this.Nar(documentProperty);
                    this.Nar(excelDocumentproperties);
                }
                scope.SetScopeReturnValue($"property processed = '{propertyProcessed}' | value = {propertyValue}");
            }
            return propertyValue;
        }

        /// <summary>
        ///     Assigns all document-properties from the custom-document-properites in Excel-native to the <paramref name="documentMetadata" />.
        /// </summary>
        /// <param name="documentMetadata">The document-metadata.</param>
        /// <param name="scope">The recorder-scope.</param>
        private void CopyExcelCustomDocumentPropertiesToDocumentMetadataDictionary(
            IDictionary<string, string> documentMetadata,
            IRecorderScope scope)
        {
            DocumentProperties nativeExcelCustDocProps = null;
            try
            {
                // Fills documentMetadata with every custom document property of the workbook,
                // keyed by property name, and records the count first.
                nativeExcelCustDocProps = this.ExcelDocument.CustomDocumentProperties;
                scope.RecordInformation($"delivering {nativeExcelCustDocProps.Count} doc-metadata");

                if (nativeExcelCustDocProps.Count > 0)
                {
                    // Each Value is stored in the string-valued dictionary. Add throws on a name
                    // already present, and because the catch sits outside the loop, any failure
                    // ends the copy: earlier entries are kept and later ones are missing.
                    foreach (DocumentProperty nativeExcelCustDocProp in nativeExcelCustDocProps)
                    {
                        try
                        {
                            documentMetadata.Add(
                                nativeExcelCustDocProp.Name,
                                Convert.ToString((object)nativeExcelCustDocProp.Value, CultureInfo.CurrentCulture));
                            scope.RecordInformation(
                                $"ADDED: {nativeExcelCustDocProp.Name} | {nativeExcelCustDocProp.Value}");
                        }
                        finally
                        {
                            // Each enumerated property is passed to Nar in its own finally, also
                            // when Add threw for it.
                            this.Nar(nativeExcelCustDocProp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Non-system errors are recorded and not rethrown, so the caller gets a partly
                // filled dictionary instead of an exception.
                if (ex.IsSystemException())
                {
                    throw;
                }

                DmsRecorder.RecordError(
                    Reasons.Application,
                    DocumentAdaptersModule.ExcelDeliverDocumentMetadata,
                    message: null,
                    exception: ex);
            }
            finally
            {
                // The collection reaches Nar only after all of its items have gone through the
                // inner finally.
                this.Nar(nativeExcelCustDocProps);
            }
        }

        /// <summary>
        /// Decides which cell follows the active cell after a link was inserted: the cell below
        /// when the selection runs vertically, otherwise Range.Next. A selection counts as vertical
        /// only when it has more than one cell and its first two cells share a column. For A1:A5
        /// with A3 active, row 3 and column 1 give Cells[4, 1], which is A4. For A1:C1 the first
        /// two cells lie in columns 1 and 2, so Range.Next is used. Null arguments throw; other
        /// non-system errors are recorded and null is returned.
        /// </summary>
        private Range GetNextCellToSelect(dynamic selection, dynamic activeSheet, Range activeCell)
        {
            Range nextCell = null;
            if (selection == null)
            {
                throw new ArgumentNullException("selection", "NO (range-) selection given!");
            }
            if (activeSheet == null)
            {
                throw new ArgumentNullException("activeSheet", "NO active-sheet given!");
            }
            if (activeCell == null)
            {
                throw new ArgumentNullException("activeCell", "NO active-cell given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Application, DocumentAdaptersModule.ExcelGetNextCellToSelect, null, null, this))
            {
                Range firstCell = null;
                Range secondCell = null;
                try
                {
                    bool verticalRange = false;

                    // Excel ranges are indexed from 1, so items 1 and 2 are the first two cells in
                    // Excel's order of the selection. For A1:B2 these are A1 and B1, which makes
                    // that block horizontal.
                    if (selection.Count > 1)
                    {
                        firstCell = selection[1];
                        secondCell = selection[2];
                        verticalRange = firstCell?.Column == secondCell?.Column;
                        scope.RecordInformation($"vertical = {verticalRange}");
                    }

                    if (verticalRange)
                    {
                        int row = activeCell.Row;
                        int column = activeCell.Column;

                        // Cells is indexed by row and column from 1, so row + 1 in the same column
                        // is the cell directly below the active cell.
                        nextCell = activeSheet.Cells[row + 1, column];

                        scope.RecordInformation($"next VERTICAL cell: {(nextCell != null ? "OK" : "<null>")}");
                    }
                    else
                    {
                        // Range.Next returns the next cell as Excel defines it, which on an
                        // unprotected sheet is the one to the right. Single-cell selections always
                        // take this path.
                        nextCell = activeCell.Next;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(
                        Reasons.Application,
                        DocumentAdaptersModule.ExcelGetNextCellToSelect,
                        message: null,
                        exception: ex);
                }
                finally
                {
                    // Both cells reach Nar in finally, whether or not the vertical test ran; they
                    // stay null for single-cell selections.
                    this.Nar(firstCell);
                    this.Nar(secondCell);
                }
                scope.SetScopeReturnValue($"nextCell = {(nextCell != null ? "FOUND" : "<null>")}");
            }
            return nextCell;
        }

        /// <summary>
        ///     Tries to quits the application-process, if no more document are available.
        /// </summary>
        /// <param name="application">The native application.</param>
        private async void TryToQuitApplication(Application application)
        {
            // Runs as async void, so Close does not wait for it, and everything after the await
            // runs later. When CloseApplicationWithLastDocument is off, the method returns right
            // away without touching the application.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelTryToQuitApplication,
                $"close with LAST doc = {SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument}",
                null,
                this))
            {
                if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
                {
                    scope.RecordInformation(
                        $"WAITING {SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay} ms ...");
                    // The delay in milliseconds comes from ApplicationQuitDelay. The workbook
                    // count is read only after it, so a workbook opened during the wait keeps
                    // Excel running.
                    await
                        Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

                    Workbooks workbooks = null;
                    try
                    {
                        workbooks = application.Workbooks;
                        // Quit is called only when Excel reports zero open workbooks; any other
                        // count leaves the application untouched.
                        if (workbooks.Count == 0)
                        {
                            scope.RecordInformation("NO MORE workbooks! -> now quitting...");
                            application.Quit();
                        }
                    }
                    catch (Exception ex) when (!ex.IsSystemException())
                    {
                        // Non-system errors while counting or quitting are recorded and swallowed.
                        // System exceptions are not matched by the filter and leave the async void
                        // method.
                        DmsRecorder.RecordError(
                            Reasons.Application,
                            DocumentAdaptersModule.ExcelTryToQuitApplication,
                            message: null,
                            exception: ex);
                    }
                    finally
                    {
                        // The Workbooks collection reaches Nar whether or not Quit was called.
                        this.Nar(workbooks);
                    }
                }
            }
        }

        private void NativeSave()
        {

            // Calls Workbook.Save through late-bound reflection on the COM object's runtime type
            // rather than through the typed interop member, with the current culture passed to the
            // binder. It is used only as the callback handed to GuardSaveAction.
            this.ExcelDocument.GetType().InvokeMember("Save", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod, null, this.ExcelDocument, null, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Performs the native save-as with the arguments supplied by GuardSaveAsAction. local is
        /// forwarded unchanged as Excel's Local argument, the access mode is always xlNoChange, and
        /// all other optional arguments are left as Type.Missing.
        /// </summary>
        private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros, bool local)
        {
            // With beAwareOfMacros set, the target format is always the macro-enabled Open XML
            // workbook, whatever extension saveAsFullFileName carries.
            if (beAwareOfMacros)
            {
                this.ExcelDocument.SaveAs(
                    saveAsFullFileName,
                    XlFileFormat.xlOpenXMLWorkbookMacroEnabled,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    XlSaveAsAccessMode.xlNoChange,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    local);
            }
            else
            {
                // Otherwise the UseSaveAsWithFileFormat setting decides: when on, the application
                // adapter derives the format from the file name's extension; when off, the format
                // is Type.Missing and Excel chooses it.
                if (SettingsService.OiSettings.UseCaseParameter.UseSaveAsWithFileFormat)
                {
                    this.ExcelDocument.SaveAs(
                        saveAsFullFileName,
                        this.ApplicationAdapter.GetSaveFormatFromExtension(saveAsFullFileName),
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        XlSaveAsAccessMode.xlNoChange,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        local);
                }
                else
                {
                    this.ExcelDocument.SaveAs(
                        saveAsFullFileName,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        XlSaveAsAccessMode.xlNoChange,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        local);
                }
            }
        }

        #region properties

        /// <summary>
        ///     Gets a value from a built in (= well-known) document property.
        /// </summary>
        /// <param name="builtInProperty">The built-in-property.</param>
        /// <returns>The built-in-property value.</returns>
        private string GetBuiltInDocumentProperty(string builtInProperty)
        {
            // An empty or null name returns an empty string without touching the workbook. The
            // strategy table passes empty names only to lambdas, so table lookups never reach this
            // branch.
            if (string.IsNullOrEmpty(builtInProperty))
            {
                return string.Empty;
            }

            string propertyValue;

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetBuiltInDocumentProperty,
                builtInProperty,
                null,
                this))
            {
                try
                {
                    // The indexer and Value are resolved against Excel at run time. A
                    // COMException, raised when Excel cannot deliver the property, becomes an
                    // empty string; any other exception propagates.
                    propertyValue = this.ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value;
                }
                catch (COMException ex)
                {
                    //// built-in-property could not be retrieved! -> e.g. "Last Save Date" property is invalid

                    propertyValue = string.Empty;

                    scope.SetScopeReturnValue(
                        $"property = {builtInProperty} | property-value = string.Empty, because exception: " + ex.Message);
                }

                // Runs on both paths and records the final result, so on failure it comes after
                // the message written in the catch.
                scope.SetScopeReturnValue($"property = {builtInProperty} | property-value = {propertyValue}");
            }

            return propertyValue;
        }

        /// <summary>
        ///     Delivers no value for the fulltext-property.
        /// </summary>
        /// <param name="arg">Do not care.</param>
        /// <returns>Always <c>null</c>.</returns>
        private string GetFulltextDocumentProperty(object arg)
        {
            // Fulltext is listed as well-known so that it never falls through to custom
            // properties. This strategy makes GetProperty return null with propertyProcessed true.
            return null;
        }

        /// <summary>
        ///     Gets the date and time of a <see cref="DateTime" /> property value.
        /// </summary>
        /// <param name="builtInProperty">The name of the native data-time-property.</param>
        /// <returns>The date and time as string.</returns>
        private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
        {
            // Only null is rejected. The strategy table always calls this with a non-empty
            // built-in name.
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string propertyValue;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetDateTimePartOfDateTimeProperty,
                builtInProperty.ToString(),
                null,
                this))
            {
                propertyValue = this.GetDateTimePropertyText(builtInProperty);

                scope.SetScopeReturnValue($"property = {builtInProperty} | property-value = {propertyValue}");
            }

            return propertyValue;
        }

        /// <summary>
        ///     Gets a <see cref="DateTime" /> property value as text.
        /// </summary>
        /// <param name="builtInProperty">The name of the native data-time-property.</param>
        /// <returns>The date and time as string, or an empty string.</returns>
        private string GetDateTimePropertyText(object builtInProperty)
        {
            // Excel's value is assigned to a DateTime. As in GetBuiltInDocumentProperty, a
            // COMException, raised when Excel cannot deliver the property (e.g. the last save
            // time of a workbook never saved), becomes an empty string.
            try
            {
                DateTime dateTime = this.ExcelDocument.BuiltinDocumentProperties[builtInProperty].Value;
                // DateTime.ToString with a culture uses the general "G" pattern, so the string
                // holds both the date and the time in the current culture's short date and
                // long time formats.
                return dateTime.ToString(CultureInfo.CurrentCulture);
            }
            catch (COMException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///     Gets the Date part of a <see cref="DateTime" /> property value.
        /// </summary>
        /// <param name="builtInProperty">The name of the native data-time-property.</param>
        /// <returns>The date part as string.</returns>
        private string GetDatePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string propertyValue;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetDatePartOfDateTimeProperty,
                builtInProperty.ToString(),
                null,
                this))
            {
                // Reads the same native date as the DateTime strategy and formats it the same way
                // before the part is taken; a value Excel cannot deliver gives an empty string.
                propertyValue = this.GetDateTimePropertyText(builtInProperty);

                if (!string.IsNullOrEmpty(propertyValue))
                {
                    // The culture-formatted date and time string is handed to GetDateTimePart with
                    // part index 0; the time strategy passes 1 for the same kind of string. An
                    // empty string skips this step.
                    propertyValue = this.GetDateTimePart(scope, propertyValue, 0);
                }

                scope.SetScopeReturnValue($"property = {builtInProperty} | property-value = {propertyValue}");
            }

            return propertyValue;
        }

        /// <summary>
        ///     Gets the time part of a <see cref="DateTime" /> property value.
        /// </summary>
        /// <param name="builtInProperty">The name of the native data-time-property.</param>
        /// <returns>The time part as string.</returns>
        private string GetTimePartOfDateTimeProperty(object builtInProperty)
        {
            if (builtInProperty == null)
            {
                throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
            }

            string propertyValue;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetTimePartOfDateTimeProperty,
                builtInProperty.ToString(),
                null,
                this))
            {
                // Same read and formatting as the date strategy; only the part index below
                // differs.
                propertyValue = this.GetDateTimePropertyText(builtInProperty);

                if (!string.IsNullOrEmpty(propertyValue))
                {
                    // Part index 1 here, where the date strategy uses 0.
                    propertyValue = this.GetDateTimePart(scope, propertyValue, 1);
                }

                scope.SetScopeReturnValue($"property = {builtInProperty} | property-value = {propertyValue}");
            }

            return propertyValue;
        }

        #endregion properties

        #endregion private methods

        #region public methods

        /// <summary>
        ///     Excel-internal Save-As-Action for the actual document.
        /// </summary>
        /// <param name="saveFullName">The full-path of the document.</param>
        /// <param name="beAwareOfMacros">
        ///     if set to <c>true</c>, if the native document is macro on and the destination full-name has
        ///     NO macros-extension, the the document will be saved as 'xlsm'-document.
        /// </param>
        /// <exception cref="COMException">Will be thrown, if the native document cannot be used or an save-as-action cannot be performed.</exception>
        public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
        {
            // Null and empty names both throw before anything is recorded or saved.
            if (string.IsNullOrEmpty(saveFullName))
            {
                throw new ArgumentNullException("saveFullName", "NO save-fullname");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelSaveAs,
                saveFullName,
                null,
                this))
            {
                try
                {
                    // The existence check runs before any saving; whatever it throws goes through
                    // the catch below and is rethrown.
                    this.GuardFileDoesAlreadyExist(saveFullName);

                    // An empty FullPath means the workbook has no folder yet, which the code
                    // records as a logical document. Both branches then run the same guarded
                    // save-as and differ only in what is recorded.
                    if (string.IsNullOrEmpty(this.FullPath))
                    {
                        scope.RecordInformation("Logical document!");

                        // The guard from NativeSaveAsGuardian lives exactly as long as the save-as
                        // call and is disposed even when it throws. GuardSaveAsAction receives
                        // NativeSaveAs as the callback, together with the target name and the
                        // macro flag.
                        using (var nativeSaveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            this.GuardSaveAsAction(this.NativeSaveAs, saveFullName, beAwareOfMacros, false);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("NO logical document!");

                        using (var nativeSaveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
                        {
                            this.GuardSaveAsAction(this.NativeSaveAs, saveFullName, beAwareOfMacros, false);
                        }

                        scope.RecordInformation("SaveAs DONE");
                    }
                }
                catch (Exception ex)
                {
                    // Every exception reaches the caller. Those for which IsSystemException is
                    // false are recorded first.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Application, DocumentAdaptersModule.ExcelSaveAs, null, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>
        /// Excel-internal Save-Action for the actual document.
        /// </para>
        /// 
        /// <para>
        /// If the current document is not readonly, the existing document will be saved unattendedly. NO dialog to
        /// handle formats and so on will appear.
        /// </para>
        /// <para>
        /// If the document will be saved the first time, the save-as-action steps in, so the Excel builds up the 
        /// save-as-dialog.
        /// </para>
        /// 
        /// <para>
        /// If the current document is readonly, then NO save-action is started, but a save-as-action.
        /// </para>
        /// 
        /// </summary>
        /// <exception cref="COMException">Will be thrown, if the native document cannot be used or an save-as-action cannot be performed.</exception>
        public override void Save()
        {
            // A missing workbook throws MemberAccessException before anything is recorded.
            if (this.ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelSave,
                this.ExcelDocument.FullName,
                null,
                this))
            {
                try
                {
                    // The existence check runs against the workbook's current FullName and passes
                    // false as the second argument, where SaveAs relies on the default.
                    this.GuardFileDoesAlreadyExist(this.ExcelDocument.FullName, false);

                    // NativeSave is not called directly but handed to the base GuardSaveAction as
                    // the callback.
                    this.GuardSaveAction(this.NativeSave);

                    // Records Workbook.Saved after the guarded call; it is true when Excel
                    // considers the workbook saved.
                    scope.RecordInformation($"SAVE done -> {this.ExcelDocument.Saved}");
                }
                catch (Exception ex)
                {
                    // Every exception is rethrown; non-system ones are recorded first.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Application, DocumentAdaptersModule.ExcelSave, null, null);
                    throw;
                }
            }
        }

        /// <summary>
        ///     Excel-internal close-action. Closes the native document.
        /// </summary>
        /// <exception cref="COMException">Will be thrown, if the native document cannot be closed.</exception>
        public override void Close()
        {
            // A missing workbook throws MemberAccessException, so a second Close on the same
            // adapter fails here.
            if (this.ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelClose,
                this.ExcelDocument.Name,
                null,
                this))
            {
                try
                {
                    // The Application is captured before closing, because ExcelDocument is cleared
                    // right after and TryToQuitApplication still needs it to count the remaining
                    // workbooks.
                    Application application = this.ExcelDocument.Application;

                    // The argument is SaveChanges = true, so Excel saves pending changes while
                    // closing.
                    this.ExcelDocument.Close(true);

                    this.Nar(this.ExcelDocument);
                    // From here on the adapter has no workbook, and later members that check for
                    // it throw MemberAccessException.
                    this.ExcelDocument = null;

                    // Not awaited: the call returns at its first await, so Close completes before
                    // the delayed quit check runs, and errors from that check do not reach the
                    // catch below.
                    this.TryToQuitApplication(application);
                }
                catch (Exception ex)
                {
                    // Every exception is rethrown; non-system ones are recorded first.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Application, DocumentAdaptersModule.ExcelClose, null, null);
                    throw;
                }
            }
        }

        /// <summary>
        /// Delivers no save-extension for the native Excel-document.
        /// </summary>
        public override string GetDocumentSaveExtension() => null;

        /// <summary>
        /// Switches the Excel-internal events on or off.
        /// The action is relayed to the application-adapter.
        /// </summary>
        /// <param name="enableEvents">
        /// if set to <c>true</c> all Excel-internal events will be enabled; otherwise they will be disabled.
        /// </param>
        public override void ToggleEvents(bool enableEvents)
        {
            // Requires an attached workbook even though the work is done by the application
            // adapter.
            if (this.ExcelDocument == null)
            {
                throw new MemberAccessException("NO native Excel-workbook!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelToggleEvents,
                enableEvents.ToString(),
                null,
                this))
            {
                // The switching is delegated entirely to the application adapter; this adapter
                // only checks for a workbook and records the call.
                this.ApplicationAdapter.ToggleEvents(enableEvents);

                scope.RecordInformation("forward to application-adapter!");
            }
        }

        /// <summary>
        ///     Implements the post documention metadata spec process in excel.
        /// </summary>
        /// <param name="propertyName">The name of the document property.</param>
        /// <param name="propertyProcessed">
        ///   <c>true</c> if there was a well-known-strategy for the given property-name, if not the value is <c>false</c>.
        /// </param>
        /// <returns>The property value.</returns>
        public override string GetProperty(string propertyName, out bool propertyProcessed)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO valid property-name given!");
            }

            string propertyValue;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Application, DocumentAdaptersModule.ExcelGetProperty, propertyName, null, this))
            {
                // Well-known names win: a custom property named like a well-known one, such as
                // "Title", is never read from the custom collection.
                propertyValue = this.GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);

                scope.RecordInformation($"well-known processed = {propertyProcessed}");

                if (!propertyProcessed)
                {
                    // The custom collection is asked only after a miss, and its own
                    // propertyProcessed replaces the earlier false. True therefore means either
                    // that a strategy ran or that a custom property with exactly this name exists.
                    propertyValue = this.GetDocumentPropertyValueFromCustomDocumentProperties(
                        propertyName,
                        out propertyProcessed);
                    scope.RecordInformation(
                        $"customDocumentProperties-col processed = {propertyProcessed}");
                }

                scope.SetScopeReturnValue($"property processed = {propertyProcessed} | value = {propertyValue}");
            }

            return propertyValue;
        }

        /// <summary>
        ///     Gets the value of a field, with the given fieldName
        /// </summary>
        /// <param name="fieldName">The name (unique or built-in) of the field</param>
        /// <param name="fieldProcessed"><em>true</em> if the field has processed; otherwise <em>false</em>.</param>
        /// <returns>Returns the fieldValue of the field with the fieldName.</returns>
        /// <exception cref="ArgumentNullException">fieldName</exception>
        /// <exception cref="COMException">Will be thrown, if the field cannot be retrieved via COM.</exception>
        public override string GetField(string fieldName, out bool fieldProcessed)
        {
            string fieldValue = null;
            // Null and empty names both throw before fieldProcessed is assigned.
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName", "NO field-name given!");
            }

            fieldProcessed = false;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Application, DocumentAdaptersModule.ExcelGetField, "field-name = " + fieldName, null, this))
            {
                Names names = null;
                try
                {
                    // The request may list several names separated by semicolons. "Customer;
                    // Street" becomes "Customer" and "Street", and their texts are joined in that
                    // order with no separator.
                    string[] fieldNames = fieldName.Split(';').Select(part => part.Trim()).ToArray();
                    scope.RecordInformation($"NUMBER of field-names = {fieldNames.Length}");

                    names = this.ExcelDocument.Names;
                    scope.RecordInformation("names = " + (names != null ? "OK" : "<nul>"));

                    StringBuilder sb = new StringBuilder();
                    foreach (string oneName in fieldNames)
                    {
                        scope.RecordInformation("PROCESSING field '" + oneName + "'");
                        try
                        {
                            // Names.Item looks up a defined name of the workbook. An unknown name,
                            // or one that does not refer to a range, throws; the inner catch
                            // records that and continues with the next name.
                            Name concreteName = names?.Item(oneName);
                            scope.RecordInformation("concrete name = " + (concreteName != null ? "OK" : "<null>"));

                            Range namedRange = concreteName?.RefersToRange;
                            scope.RecordInformation("namedRange = " + (namedRange != null ? "OK" : "<null>"));

                            // Range.Text is the cell content as displayed, so Excel's number
                            // formatting is kept. Appending null adds nothing.
                            sb.Append(namedRange?.Text);

                            this.Nar(namedRange);
                            this.Nar(concreteName);

                            // One successful name is enough for true. If Names is null, every name
                            // passes through as null and counts as processed with nothing
                            // appended.
                            fieldProcessed = true;
                            scope.RecordInformation("field '" + oneName + "' SUCCESSFULLY PROCESSED!");
                        }
                        catch (Exception ex)
                        {
                            if (ex.IsSystemException())
                            {
                                throw;
                            }

                            scope.RecordInformation("NO range for field '" + oneName + "'");
                        }
                    }

                    // When no name could be processed, the result stays null rather than an empty
                    // string.
                    if (fieldProcessed)
                    {
                        fieldValue = sb.ToString();
                    }
                }
                finally
                {
                    // Names reaches Nar in finally, also when a system exception was rethrown from
                    // the loop.
                    this.Nar(names);
                }
                scope.SetScopeReturnValue($"field-value RETRIEVED = {fieldValue} | processed = {fieldProcessed}");
            }

            return fieldValue;
        }

        /// <summary>
        /// Creates a document-link on the current selected cell in Excel.
        /// Moves the active-cell and the selection ONE STEP RIGHT.
        /// </summary>
        /// <param name="displayName">The link's display-name (visible link).</param>
        /// <param name="address">The link's address. This is the full-path to the linked document.</param>
        /// <param name="tooTipText">
        /// The tool-tip-text. This is the text, which is displayed, if the user rests the mouse pointer over the hyperlink.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="displayName"/> or <paramref name="address"/> are <c>null</c> or empty.
        /// </exception>
        public override void CreateDocumentLink(string displayName, string address, string tooTipText)
        {
            // Display name and address are required; the tooltip may be null or empty.
            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO display-name given!");
            }
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address", "NO address given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelCreateDocumentLink,
                displayName + " | " + address,
                null,
                this))
            {
                Application excelApp = null;
                Range activeCell = null;
                dynamic activeSheet = null;
                Hyperlinks hyperlinks = null;
                object hyperlink = null;
                dynamic selection = null;
                Range nextCell = null;

                try
                {
                    //// first, getting the native excel-application and the active sheet
                    //// the sheet is connected with a COM-pointer, that should be released later
                    excelApp = this.ExcelDocument.Application;
                    // The anchor is the application's active cell, and the link goes into the
                    // Hyperlinks collection of the workbook's active sheet.
                    activeCell = excelApp.ActiveCell;
                    activeSheet = this.ExcelDocument.ActiveSheet;
                    hyperlinks = activeSheet.Hyperlinks;

                    scope.RecordInformation("initial native objects OK");

                    // Address carries the full path of the linked document and SubAddress is
                    // empty, so the link points to the file itself rather than to a place inside
                    // it. TextToDisplay becomes the visible cell text.
                    hyperlink = hyperlinks.Add(Anchor: activeCell, Address: address, SubAddress: string.Empty, ScreenTip: tooTipText, TextToDisplay: displayName);

                    scope.RecordInformation($"hyperlink {displayName} ADDED!");

                    selection = excelApp.Selection;

                    // FindNext on the selection, starting after the active cell, is tried first.
                    // When it gives null, GetNextCellToSelect chooses between the cell below and
                    // Range.Next.
                    nextCell = selection.FindNext(activeCell);

                    scope.RecordInformation("nextCell = " + (nextCell != null ? "OK" : "<null>"));
                    if (nextCell == null)
                    {
                        scope.RecordInformation("nextCell is <null> -> searching...");

                        nextCell = this.GetNextCellToSelect(selection, activeSheet, activeCell);
                    }

                    // Activating the next cell moves the active cell, so a following call places
                    // its link there. When no cell was found, the active cell stays where it is.
                    nextCell?.Activate();

                    scope.RecordInformation($"nextCell ACTIVATED [ {nextCell?.Row}, {nextCell?.Column} ]");
                }
                catch (Exception ex)
                {
                    // Unlike SaveAs, non-system failures are recorded and not rethrown. A failure
                    // after Add can leave the hyperlink inserted while the active cell has not
                    // moved.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Application, DocumentAdaptersModule.ExcelCreateDocumentLink, null, ex);
                }
                finally
                {
                    // Everything obtained above is passed to Nar in reverse order of acquisition,
                    // inside finally so it also runs after a failure; objects not reached yet are
                    // still null.
                    this.Nar(nextCell);
                    this.Nar(selection);
                    this.Nar(hyperlink);
                    this.Nar(hyperlinks);
                    this.Nar(activeSheet);
                    this.Nar(activeCell);
                    this.Nar(excelApp);
                    scope.RecordInformation("COM-proxies RELEASED!");
                }
            }
        }

        /// <summary>
        /// Searches all document-links in the current document and delivers it.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns>
        /// The list of found document-links in the current document.
        /// If none is found, <c>null</c> is returned.
        /// </returns>
        public override IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate)
        {
            // The list is created only when the first link matches, which is why nothing matching
            // yields null.
            IList<IOfficeDocumentLinkAdapter> excelDocLinkAdapters = null;
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelGetDocumentLinks,
                "predicate = " + (predicate != null ? "OK" : "<null>"),
                null,
                this))
            {
                Hyperlinks hyperlinks = null;
                try
                {
                    // Every worksheet of the workbook is visited, not only the active one; chart
                    // sheets are not part of Worksheets.
                    foreach (Worksheet worksheet in this.ExcelDocument.Worksheets)
                    {
                        hyperlinks = worksheet?.Hyperlinks;

                        if ((hyperlinks != null) && (hyperlinks.Count > 0))
                        {
                            foreach (Hyperlink hyperlink in hyperlinks)
                            {
                                DocumentLinkAdapter documentLinkAdapter;
                                try
                                {
                                    // Each Hyperlink is wrapped in a DocumentLinkAdapter that
                                    // keeps the native object for DoUpdateOfModifiedLink, together
                                    // with a snapshot of its text, address, tooltip and sheet
                                    // name.
                                    documentLinkAdapter = new DocumentLinkAdapter(hyperlink)
                                    {
                                        DisplayName = hyperlink.TextToDisplay,
                                        Address = hyperlink.Address,
                                        ToolTipText = hyperlink.ScreenTip,
                                        WorkSheetName = worksheet.Name
                                    };
                                }
                                catch (COMException ex)
                                {
                                    DmsRecorder.RecordError(
                                        Reasons.Application,
                                        DocumentAdaptersModule.ExcelGetDocumentLinks,
                                        message: null,
                                        exception: ex);
                                    // A link whose properties Excel cannot read is recorded and
                                    // skipped, and the remaining links are still processed.
                                    continue;
                                }

                                // A null predicate matches nothing, so every adapter is disposed
                                // and null is returned; to get all links, a caller passes a
                                // predicate that is always true.
                                if ((predicate != null) && predicate(documentLinkAdapter))
                                {
                                    if (excelDocLinkAdapters == null)
                                    {
                                        excelDocLinkAdapters = new List<IOfficeDocumentLinkAdapter>();
                                    }
                                    excelDocLinkAdapters.Add(documentLinkAdapter);
                                }
                                else
                                {
                                    // Rejected adapters are disposed at once; accepted ones belong
                                    // to the caller from here on.
                                    documentLinkAdapter.Dispose();
                                }
                            }
                        }
                        else
                        {
                            scope.RecordInformation("NO hyperlinks in active sheet!");
                        }

                        this.Nar(hyperlinks);
                        hyperlinks = null;
                        this.Nar(worksheet);
                    }
                }
                catch (Exception ex)
                {
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    // After a non-system failure the links matched so far are still returned.
                    DmsRecorder.RecordError(
                        Reasons.Application,
                        DocumentAdaptersModule.ExcelGetDocumentLinks,
                        message: null,
                        exception: ex);
                }
                finally
                {
                    this.Nar(hyperlinks);
                }
            }

            // The cast succeeds because List<T> implements IReadOnlyCollection<T>. When nothing
            // matched, null is returned, never an empty collection.
            return excelDocLinkAdapters as IReadOnlyCollection<IOfficeDocumentLinkAdapter>;
        }

        /// <summary>
        ///     Deletes the dms-metadata.
        /// </summary>
        public override void DeleteNativeMetadata()
        {
            using (DmsRecorder.RecordScope(Reasons.Metadata, DocumentAdaptersModule.ExcelDeleteNativeMetadata, null, null, this))
            {
                // The deletion is left to the base class, called with the native application and
                // 0, the same arguments used for ProvideNativeDocumentMetadata.
                this.DeleteNativeDocumentMetadata(this.ApplicationAdapter.NativeApplication, 0);
            }
        }

        /// <summary>
        ///     Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public sealed override void Dispose()
        {
            // Dispose(true) raises Disposed; SuppressFinalize then tells the runtime that no
            // finalization is needed for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Delivers the document-metadata from the native document.
        /// </summary>
        /// <param name="documentMetadata">
        /// The dictionary, which will be filled with the document-metadata.
        /// </param>
        protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
        {
            // A null dictionary is ignored silently and nothing is recorded.
            if (documentMetadata != null)
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.Metadata,
                    DocumentAdaptersModule.ExcelDeliverDocumentMetadata,
                    null,
                    null,
                    this))
                {
                    // The shared scope lets every copied property be recorded under this one
                    // entry.
                    this.CopyExcelCustomDocumentPropertiesToDocumentMetadataDictionary(documentMetadata, scope);
                }
            }
        }

        protected override DocumentProperties DocumentProperties
        {
            get
            {
                // Exposes the workbook's custom properties to the base class; it needs an attached
                // workbook.
                return this.ExcelDocument.CustomDocumentProperties;
            }
        }

        /// <summary>
        ///     Perform an update of the native hyper-link with the values from the <see cref="IOfficeDocumentLinkAdapter" />.
        ///     This actions after the adapter has updated the related document-link.
        /// </summary>
        /// <param name="documentLink">The document-link.</param>
        protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
        {
            // A null link throws ArgumentNullException before anything is recorded.
            if (documentLink == null)
            {
                throw new ArgumentNullException("documentLink", "NO document-link given!");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Application,
                DocumentAdaptersModule.ExcelDoUpdateOfModifiedLink,
                documentLink.DisplayName,
                null,
                this))
            {
                // Only DocumentLinkAdapter instances, such as those produced by GetDocumentLinks,
                // carry a native hyperlink. Any other implementation yields null here and is only
                // recorded.
                Hyperlink nativeHyperLink = (documentLink as DocumentLinkAdapter)?.NativeHyperLink;

                scope.RecordInformation("native hyper-link = " + (nativeHyperLink != null ? "OK" : "<null>"));

                if (nativeHyperLink != null)
                {
                    // Address, display text and tooltip are written straight to the Excel
                    // hyperlink in this order. The sheet name held by the adapter is not written
                    // back.
                    nativeHyperLink.Address = documentLink.Address;
                    nativeHyperLink.TextToDisplay = documentLink.DisplayName;
                    nativeHyperLink.ScreenTip = documentLink.ToolTipText;

                    scope.RecordInformation("hyper-link properties UPDATED!");
                }
            }
        }
        #endregion public methods

        #endregion methods
    }
}
