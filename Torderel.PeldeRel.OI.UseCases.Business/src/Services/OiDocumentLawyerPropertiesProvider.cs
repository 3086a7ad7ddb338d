/*
 * Detects whether an OiApplication.Winword document has a companion XML file named after it with
 * ".XML" appended, and uses that file to prefill filing properties. ExistsLawyerContext finds the
 * XML and checks its shape with GuardLawyerXmlFile. CreateLawyerDocumentProperties then runs the
 * chain: it deserializes the file, updates case-file master data, updates the document data,
 * converts the properties and passes them on. Cancellation and filing finalization both end in
 * DeleteLawyerFiles, which removes the XML and then the document. The static
 * ExplicitCloseInLawyerContext flag is raised during a cancel-driven close, so
 * IsLawyerContextDocument reports false for that document meanwhile. Both dependencies are
 * resolved lazily from DmsServiceProvider and cached in the two fields.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     Service to process lawyer requests
    /// </summary>
    [DmsService(typeof(IOiDocumentLawyerPropertiesProvider))]
    public sealed class OiDocumentLawyerPropertiesProvider : IOiDocumentLawyerPropertiesProvider
    {
        /// <summary>
        /// Null until DocumentPropertiesProvider is first read; after that it holds the resolved
        /// service for the life of this instance.
        /// </summary>
        private IOiDocumentPropertiesProvider _documentPropertiesProvider;
        /// <summary>
        /// Same lazy caching as the field above, filled by UiMessageService on first use.
        /// </summary>
        private IOiUiMessageService _uiMessageService;

        #region public interface

        /// <summary>
        /// Does nothing unless the document is OiApplication.Winword and a valid companion XML
        /// exists. Otherwise it marks the document as lawyer context and pushes the converted XML
        /// properties to Office. Any non-system failure inside the chain is logged and rethrown as
        /// OiUseCaseException naming the source document.
        /// </summary>
        public void CreateLawyerDocumentProperties( OiDocument oiDocument, IDmsDocument rootDocument )
        {
            if ( oiDocument == null )
            {
                throw new ArgumentNullException( nameof(oiDocument), "NO OI-document given!" );
            }

            // A null ApplicationAdapter makes this comparison false, so the whole method is
            // skipped rather than throwing.
            if ( oiDocument.ApplicationAdapter?.Application == OiApplication.Winword )
            {
                if ( oiDocument.DocumentAdapter is null )
                {
                    throw new MemberAccessException( "NO document-adapter given!" );
                }

                // An empty name throws instead of returning, because the XML path is built by
                // appending to this name.
                if ( string.IsNullOrEmpty( oiDocument.DocumentAdapter?.FullFileName ) )
                {
                    throw new MemberAccessException( "NO FullFileName!" );
                }

                // Passed by ref so ExistsLawyerContext can return the checked XML path. It stays
                // null when no valid context is found.
                string xmlFileName = null;

                if ( ExistsLawyerContext( oiDocument.DocumentAdapter, ref xmlFileName ) )
                {
                    using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.CreateLawyerDocumentProperties, "doc = " + oiDocument.DocumentAdapter.FullFileName + " | XML-file = " + xmlFileName, null, this ) )
                    {
                        try
                        {
                            // These flags are set before deserialization, so they stay set even if
                            // a later step throws. PerformInitialFilingFinalization reads
                            // IsLawyerContext and OriginalDocumentName to decide what to delete.
                            oiDocument.LawyerData.IsLawyerContext = true;
                            oiDocument.LawyerData.OriginalDocumentName = oiDocument.DocumentAdapter.FullFileName;
                            var lawyerDocumentProperties = LawyerDocumentProperties.Deserialize( xmlFileName );
                            scope.RecordInformation( "lawyer-doc-props DESERIALIZED = " + ( ( lawyerDocumentProperties != null ) ? "Ok" : "<null>" ) );
                            // If deserialization yields null or no case-file number, null reaches
                            // UpdateLawyerMasterData, which throws and lands in the catch below.
                            // Master data is updated before the document data and the conversion,
                            // so a failed case-file transfer stops the chain before Office
                            // properties change.
                            UpdateLawyerMasterData( lawyerDocumentProperties?.Document?.CaseFileNumber );
                            scope.RecordInformation( "lawyer master-data UPDATED for " + lawyerDocumentProperties?.Document?.CaseFileNumber );
                            LawyerDocumentDataAccess.UpdateLawyerDocument( lawyerDocumentProperties?.Document );
                            scope.RecordInformation( "lawyer-doc-data UPDATED/COMPLETED!" );
                            var resultingProperties = ConvertLawyerDocumentProperties2OfficeDocumentProperties( lawyerDocumentProperties );
                            scope.RecordInformation( "lawyer-doc-props CONVERTED!" );
                            DocumentPropertiesProvider.PassLawyerDocumentPropertiesToOffice( oiDocument, resultingProperties );
                            scope.RecordInformation( "doc-props PASSED to Office!" );
                        }
                        catch ( Exception ex )
                        {
                            // Exceptions flagged by IsSystemException pass through unchanged. All
                            // others are recorded and wrapped with a message saying the index mask
                            // could not be prefilled.
                            if ( ex.IsSystemException() )
                            {
                                throw;
                            }

                            DmsRecorder.RecordError( Reasons.Other, OpCodes.UseCaseBusiness3Module.CreateLawyerDocumentProperties, null, ex );
                            throw new OiUseCaseException( "Die Vorbelegung der Index-Maske im Anwalt pro - Kontext konnte nicht korrekt durchgeführt werden.\nFolgendes Ausgangsdokument: '" + oiDocument.DocumentAdapter.FullFileName + "'.", ex );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only for OiApplication.Winword documents with a valid lawyer XML. The user is asked
        /// whether to close and delete the document. On Yes the document is closed and both files
        /// are deleted; on No nothing changes and the document stays open.
        /// </summary>
        public void PerformCancellationHandling( IOfficeDocumentAdapter documentAdapter )
        {
            string xmlFileName = null;

            if ( documentAdapter == null )
            {
                throw new ArgumentNullException( nameof(documentAdapter), "documentAdapter MUST be given!" );
            }

            // ExistsLawyerContext also rejects an empty FullFileName with MemberAccessException,
            // so such adapters throw here rather than being skipped.
            if ( documentAdapter.ApplicationAdapter.Application == OiApplication.Winword &&
                 ExistsLawyerContext( documentAdapter, ref xmlFileName ) )
            {
                using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.PerformCancellationHandling, documentAdapter.FullFileName, null, this ) )
                {
                    // The prompt is prefixed with message number 72. It says the document will not
                    // be archived and explains the Yes and No outcomes.
                    var yesNoResult = UiMessageService.ShowYesNoQuestionMessage( OiUiGlobals.Messages.MakeMessageNumber( OiUiGlobals.Messages.RemoveDocumentOnCancellation ) + "\n\nDas aktuelle Dokument '" + documentAdapter.Name + "' wird nicht in PELDEREL classic archiviert." + "\n\nSoll das Dokument nun geschlossen und automatisch gelöscht werden?\n\n- JA - das Dokument wird geschlossen und gelöscht\n- Nein - das Dokument bleibt zur Weiterbearbeitung offen" );

                    if ( yesNoResult == OiMessageResult.Yes )
                    {
                        try
                        {
                            // The path is captured before Close, so the deletion targets the file
                            // the document had while it was open.
                            string docFullFileName = documentAdapter.FullFileName;
                            // Raised before Close so IsLawyerContextDocument returns false while
                            // the close is in progress. The finally block always resets it, even
                            // if Close or the deletion throws; otherwise later documents would be
                            // treated as not being in lawyer context.
                            OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext = true;
                            documentAdapter.Close();
                            scope.RecordInformation( "document CLOSED!" );
                            DeleteLawyerFiles( docFullFileName );
                            scope.RecordInformation( "Lawyerdocuments DELETED!" );
                        }
                        finally
                        {
                            OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the first filing and removes the temporary document and its XML. Non-system
        /// deletion errors are only recorded, so the filing itself is not reported as failed.
        /// </summary>
        public void PerformInitialFilingFinalization( OiDocument oiDocument )
        {
            if ( oiDocument == null )
            {
                throw new ArgumentNullException( nameof(oiDocument), "NO OI-document given!" );
            }

            // The double negation reduces to: the application is OiApplication.Winword and
            // IsLawyerContext is true.
            if ( !( oiDocument.ApplicationAdapter.Application != OiApplication.Winword || !oiDocument.LawyerData.IsLawyerContext ) )
            {
                using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.PerformInitialFilingFinalization, oiDocument.LawyerData.OriginalDocumentName, null, this ) )
                {
                    try
                    {
                        DeleteLawyerFiles( oiDocument.LawyerData.OriginalDocumentName );
                        scope.RecordInformation( "Lawyerdocuments DELETED!" );
                    }
                    catch ( Exception ex )
                    {
                        if ( ex.IsSystemException() )
                        {
                            throw;
                        }

                        DmsRecorder.RecordError( Reasons.Other, OpCodes.UseCaseBusiness3Module.PerformInitialFilingFinalization, null, ex );
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the application is OiApplication.Winword, the XML exists
        /// according to the file service, and GuardLawyerXmlFile accepts it. Only then is
        /// xmlFileName overwritten; otherwise it keeps the caller's value. Example:
        /// "C:\Temp\Brief.docx" is checked as "C:\Temp\Brief.docx.XML".
        /// </summary>
        public bool ExistsLawyerContext( IOfficeDocumentAdapter documentAdapter, ref string xmlFileName )
        {
            if ( documentAdapter == null )
            {
                throw new ArgumentNullException( nameof(documentAdapter), "NO document-adapter given!" );
            }

            if ( string.IsNullOrEmpty( documentAdapter.FullFileName ) )
            {
                throw new MemberAccessException( "NO FullFileName!" );
            }

            bool result;
            using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.ExistsLawyerContext, documentAdapter.FullFileName, null, this ) )
            {
                if ( documentAdapter.ApplicationAdapter?.Application == OiApplication.Winword )
                {
                    var tempXmlFileNameForCheck = documentAdapter.FullFileName + ".XML";
                    scope.RecordInformation( "XML-file to check = " + tempXmlFileNameForCheck );
                    // A missing IFileServicesProvider counts as "file not found", giving false
                    // instead of an exception.
                    var existsTempXmlFile = DmsServiceProvider.GetService<IFileServicesProvider>()?.Exists( tempXmlFileNameForCheck ) ?? false;

                    result = existsTempXmlFile;

                    if ( result )
                    {
                        // The file exists but fails the structure check, so the result drops to
                        // false and xmlFileName is left untouched.
                        if ( GuardLawyerXmlFile( tempXmlFileNameForCheck ) )
                        {
                            xmlFileName = tempXmlFileNameForCheck;
                            scope.RecordInformation( "RESULTING XML-file SET!" );
                        }
                        else
                        {
                            scope.RecordInformation( "NO lawyer XML-file!" );
                            result = false;
                        }
                    }
                }
                else
                {
                    result = false;
                }

                scope.SetScopeReturnValue( $"lawyer-context EXISTS = {result}" );
            }

            return result;
        }

        /// <summary>
        /// Resolves the provider through DmsServiceProvider rather than calling this instance
        /// directly. A null service gives false.
        /// </summary>
        public bool IsLawyerContextDocument(IOfficeDocumentAdapter documentAdapter)
        {
            var result = false;

            if (documentAdapter is null)
            {
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
            }

            using var scope = DmsRecorder.RecordScope(Reasons.Other, OpCodes.UseCaseWorkflowsModule.IsLawyerContextDocument, documentAdapter.FullFileName);

            if (documentAdapter.ApplicationAdapter.Application == OiApplication.Winword)
            {
                // While ExplicitCloseInLawyerContext is true, the result is false and no file
                // check is made.
                result = !OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext;
                scope.RecordInformation($"explicit CLOSE = {OiUseCaseEnvironmentInfo.ExplicitCloseInLawyerContext}");
                if (result)
                {
                    var lawyerServiceInstance = DmsServiceProvider.GetService<IOiDocumentLawyerPropertiesProvider>();
                    scope.RecordInformation("lawyer-service = " + ((lawyerServiceInstance is not null) ? "Ok" : "<null>"));
                    String xmlFileName = null;
                    result = lawyerServiceInstance?.ExistsLawyerContext(documentAdapter, ref xmlFileName) ?? false;
                    scope.RecordInformation($"lawyer-context {result} | XML = {xmlFileName}");
                }
            }

            scope.SetScopeReturnValue($"IS lawyer-context doc = {result}");
            return result;
        }

        #endregion public interface

        #region private interface

        /// <summary>
        /// Lazily resolves the properties provider and caches it in _documentPropertiesProvider. If
        /// resolution yields null, it is retried on the next read.
        /// </summary>
        private IOiDocumentPropertiesProvider DocumentPropertiesProvider
        {
            [DebuggerStepThrough]
            get { return _documentPropertiesProvider ?? ( _documentPropertiesProvider = DmsServiceProvider.GetService<IOiDocumentPropertiesProvider>() ); }
        }

        private IOiUiMessageService UiMessageService
        {
            [DebuggerStepThrough]
            get { return _uiMessageService ?? ( _uiMessageService = DmsServiceProvider.GetService<IOiUiMessageService>() ); }
        }

        /// <summary>
        /// Requires a non-empty case-file number. The transfer service's GetCaseFile result of 0 is
        /// treated as failure, and a missing service is also mapped to 0.
        /// </summary>
        private void UpdateLawyerMasterData( string caseFileNumber )
        {
            if ( string.IsNullOrEmpty( caseFileNumber ) )
            {
                throw new ArgumentNullException( nameof(caseFileNumber), "NO case-file-number given!" );
            }

            using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.UpdateLawyerMasterData, "case-file-number = " + caseFileNumber, null, this ) )
            {
                try
                {
                    var masterDataSvc = DmsServiceProvider.GetService<IDownstreamArchivingMasterDataTransferService>();
                    scope.RecordInformation( "lawyer master-data-service = " + ( ( masterDataSvc != null ) ? "Ok" : "<null>" ) );

                    // With no transfer service registered, returnValue is 0, so the same failure
                    // exception as a rejected case file is thrown.
                    var returnValue = ( masterDataSvc != null ) ? masterDataSvc.GetCaseFile( caseFileNumber ) : 0;
                    scope.RecordInformation( $"result = {returnValue}" );

                    if ( returnValue == 0 )
                    {
                        throw new OiUseCaseException( "Bei der Akten-Stammdatenübernahme für die Akte '" + caseFileNumber + "' " + $"ist ein Fehler aufgetreten (Rückgabewert ist {returnValue})." );
                    }
                }
                catch ( Exception ex )
                {
                    if ( ex.IsSystemException() )
                    {
                        throw;
                    }

                    DmsRecorder.RecordError( Reasons.Other, OpCodes.UseCaseBusiness3Module.UpdateLawyerMasterData, null, ex );

                    // The OiUseCaseException raised above is recorded and then rethrown unchanged.
                    // Any other non-system error is recorded and wrapped with the case-file
                    // number.
                    if ( ex.IsOfType<OiUseCaseException>() )
                    {
                        throw;
                    }

                    throw new OiUseCaseException( "Bei der Akten-Stammdatenübernahme für die Akte '" + caseFileNumber + "' " + "ist ein Fehler aufgetreten (Rückgabewert ist 0).", ex );
                }
            }
        }

        /// <summary>
        /// Delegates to the static LawyerDocumentProperties.AsOfficeDocumentProperties on the
        /// Document part. The recorded return value is only the number of resulting properties.
        /// </summary>
        private IReadOnlyDictionary<string, OiDocumentProperty> ConvertLawyerDocumentProperties2OfficeDocumentProperties( LawyerDocumentProperties documentProperties )
        {
            if ( documentProperties == null )
            {
                throw new ArgumentNullException();
            }

            IReadOnlyDictionary<String, OiDocumentProperty> resultingProperties;
            using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.ConvertLawyerDocumentProperties2OfficeDocumentProperties, null, null, this ) )
            {
                resultingProperties = LawyerDocumentProperties.AsOfficeDocumentProperties( documentProperties.Document );
                scope.SetScopeReturnValue( $"office-doc-props = {resultingProperties.Count}" );
            }

            return resultingProperties;
        }

        /// <summary>
        /// Accepts the XML only if its root element is "Dokumente" (case-insensitive) and the
        /// root's first child is an element "Dokument" with at least three attributes. Parse or IO
        /// errors that are not system exceptions are recorded and yield false.
        /// </summary>
        private bool GuardLawyerXmlFile( string xmlFileName )
        {
            var result = false;
            if ( string.IsNullOrEmpty( xmlFileName ) )
            {
                throw new ArgumentNullException( nameof(xmlFileName), "NO XML-file-name given!" );
            }

            using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.GuardLawyerXmlFile, "XML = " + xmlFileName ) )
            {
                try
                {
                    // A missing file leaves result false and is only recorded, not thrown.
                    if ( File.Exists( xmlFileName ) )
                    {
                        var xd = new XmlDocument();
                        xd.Load( xmlFileName );
                        var rootElement = xd.DocumentElement;
                        scope.RecordInformation( "root-element = " + rootElement?.LocalName );

                        if ( rootElement != null )
                        {
                            result = rootElement.LocalName.Equals( "Dokumente", StringComparison.OrdinalIgnoreCase );
                            scope.RecordInformation( $"root-elem CHECK = {result}" );
                            if ( result )
                            {
                                // A first child that is not an element, such as a comment or
                                // processing instruction, gives null here and so fails the check.
                                var docElement = rootElement.FirstChild as XmlElement;
                                scope.RecordInformation( "document-element = " + ( docElement?.LocalName ?? "<null>" ) );
                                if ( docElement != null )
                                {
                                    result = docElement.LocalName.Equals( "Dokument", StringComparison.OrdinalIgnoreCase );
                                    scope.RecordInformation( $"document-elem CHECK = {result}" );
                                }
                                else
                                {
                                    result = false;
                                }

                                if ( result )
                                {
                                    // This is a minimum count: a "Dokument" element with two
                                    // attributes fails, while one with three or more passes.
                                    result = docElement.HasAttributes && !( docElement.Attributes.Count < 3 );
                                    scope.RecordInformation( $"attributes-CHECK = {result}" );
                                }
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation( "given XML does NOT EXIST (" + xmlFileName + ")" );
                    }
                }
                catch ( Exception ex ) when ( !ex.IsSystemException() )
                {
                    DmsRecorder.RecordError( Reasons.Other, OpCodes.UseCaseBusiness3Module.GuardLawyerXmlFile, null, ex );
                    result = false;
                }

                scope.SetScopeReturnValue( $"IS LAWYER = {result}" );
            }

            return result;
        }

        /// <summary>
        /// Deletes the XML first, then the document, each only if it exists, so repeated calls are
        /// harmless. A non-system error is recorded and swallowed. Because it skips the remaining
        /// steps, a failed XML deletion also leaves the document in place.
        /// </summary>
        private void DeleteLawyerFiles( string docFullFileName )
        {
            using ( var scope = DmsRecorder.RecordScope( Reasons.Other, OpCodes.UseCaseBusiness3Module.DeleteLawyerFiles, docFullFileName, null, this ) )
            {
                try
                {
                    var tempXmlFileName = docFullFileName + ".XML";

                    if ( File.Exists( tempXmlFileName ) )
                    {
                        File.Delete( tempXmlFileName );
                        scope.RecordInformation( "XML-file " + tempXmlFileName + " DELETED!" );
                    }

                    if ( File.Exists( docFullFileName ) )
                    {
                        File.Delete( docFullFileName );
                        scope.RecordInformation( "document " + docFullFileName + " DELETED!" );
                    }
                }
                catch ( Exception ex )
                {
                    if ( ex.IsSystemException() )
                    {
                        throw;
                    }

                    DmsRecorder.RecordError( Reasons.Other, OpCodes.UseCaseBusiness3Module.PerformInitialFilingFinalization, null, ex );
                }
            }
        }

        #endregion private interface
    }
}
