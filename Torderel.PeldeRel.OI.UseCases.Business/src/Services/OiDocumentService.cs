/*
 * Works out the file name under which an office document or mail is saved for archiving, picks the
 * archive table (DDC) for a save, tracks whether a document has changed, and lists the files to
 * archive. GetFileNameForDocument looks up a naming strategy for the document's use case in a
 * lazily built dictionary and runs it. It then lets AppendDocumentFileExtensionForUseCase add an
 * extension taken from the adapter's save format, the application default, or the existing file.
 * All per-document state lives in the OiDocument passed in, chiefly its UseCaseData, which
 * SetDocumentNativeSaved and GetArchiveTableName write and HasDocumentChanged and
 * GetAllFileNamesToArchive read. Collaborating services are fetched from the service provider on
 * first use and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Resources;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// OI document service. NOTE: It is NO typical DMS-service, since we should not
    /// share its state across several OI-documents that it is strongly bound to.
    /// </summary>
    [DmsService(typeof(IOiDocumentService))]
    public sealed class OiDocumentService : IOiDocumentService
    {
        #region data

        /// <summary>
        /// Each field below is null until its matching property first reads it, fills it and then
        /// reuses it.
        /// </summary>
        private IOiFileAndDirectoryService _fileAndDirService;
        private IDmsDocumentPropertyAccess _documentPropertyAccess;
        /// <summary>
        /// Maps a use case to its naming strategy, built once by DocumentFileNameStrategies.
        /// GetFileNameForDocument also compares these delegate values with ==, which for delegates
        /// matches on method and target.
        /// </summary>
        private IDictionary<OiUseCase, Func<OiDocument, string>> _documentFileNameStrategies;
        private IOiSettingsService _oiSettingsService;

        #endregion


        #region API

        /// <summary>
        /// Get the file-name for the current OI-document depending on the
        /// current use-case (which was set elsewhere earlier).
        /// </summary>
        public string GetFileNameForDocument(OiDocument oiDocument)
        {
            // Both the document and its adapter are required, because the name, path, save
            // extension and modified flag all come from the adapter. A missing adapter is reported
            // as MemberAccessException, not as an argument error.
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            string result;

            // The scope logs the use case and the adapter name on entry, and the final name as its
            // return value.
            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.GetFileNameForDocument,
                $"{oiDocument.UseCase} | {oiDocument.DocumentAdapter.Name}"))
            {
                try
                {
                    // Returns the bare name from the use-case strategy, usually without an
                    // extension. A use case with no strategy throws OiUseCaseException, which the
                    // catch below wraps again.
                    result = GetDocumentFileNameForUseCase(oiDocument);

                    // agent: file-name is not 'null' or empty
                    if (!string.IsNullOrEmpty(result))
                    {
                        // An extension is added in two cases. The first is an empty full path,
                        // meaning there is no physical file. The second is a physical document
                        // whose use case maps to GetDocumentFileNameBasedOnProfile (CheckIn, Add,
                        // ArchiveMails), because that name is generated and carries no extension.
                        // The extension is appended as is, so 'Report' plus '.docx' gives
                        // 'Report.docx'.
                        if (string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath))
                        {
                            // NO full-path is a sign for a LOGICAL document!
                            // depends on document save-ext!
                            result = AppendDocumentFileExtensionForUseCase(result, oiDocument);

                            scope.RecordInformation("ADDED extension due to full-path!");
                        }
                        else if (DocumentFileNameStrategies.ContainsKey(oiDocument.UseCase) &&
                                 DocumentFileNameStrategies[oiDocument.UseCase] == GetDocumentFileNameBasedOnProfile)
                        {
                            // added title - i.e. generated file-name - to document-profile
                            // for which the related physical file has NOT been saved anyway already
                            // and to which we also need to add the extension! (because file-name is generated!)
                            result = AppendDocumentFileExtensionForUseCase(result, oiDocument);

                            scope.RecordInformation("ADDED extension due to file-name-strategy!");
                        }

                        // outlook mail-item save-extension is (by default) MsgSaveFormat.msg or
                        // MsgSaveFormat.oft for a template
                        // since saving an item NEVER contains an extension,
                        // we alter the default save-extension
                        // accordingly (depending on the use-case!): x.msg | x.oft
                        if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
                        {
                            if (string.IsNullOrEmpty(result))
                            {
                                result = AppendDocumentFileExtensionForUseCase(result, oiDocument);
                            }

                            // For Outlook the result must end with the guarded save extension,
                            // compared ignoring case. Names that got no extension above, such as a
                            // CheckOut name taken from a physical item's adapter name, get it
                            // here. A name already ending in it is left unchanged, so no extension
                            // is doubled.
                            if (!result.EndsWith(GuardSaveExtension(oiDocument), StringComparison.OrdinalIgnoreCase))
                            {
                                result = AppendDocumentFileExtensionForUseCase(result, oiDocument);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions that DmsExceptionHelper classes as system exceptions propagate
                    // unchanged. Every other failure is logged and rethrown as OiUseCaseException
                    // naming the document and the use case, with the original as inner exception.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Implementation, OpCodes.UseCaseBusinessModule.GetFileNameForDocument, null, ex);

                    throw new OiUseCaseException("Für das Dokument " + oiDocument.DocumentAdapter.Name + " im Rahmen der Aktion '" +
                                                 oiDocument.UseCase.GetUseCaseName() + "' konnte kein Dateiname ermittelt werden.", ex);
                }

                // Reached only on success; the scope records the final name before it is disposed.
                scope.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Check whether the given document has changed
        /// (either in-memory or physical or internally at API level [native save])
        /// </summary>
        public bool HasDocumentChanged(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            bool result;

            // The scope message reads UseCaseData.NativeSaved, so UseCaseData must be set for this
            // call as well.
            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.HasDocumentChanged,
                $"{oiDocument.UseCase.GetUseCaseName()} | {oiDocument.DocumentAdapter.Name} | {oiDocument.UseCaseData.NativeSaved}"))
            {
                // A document counts as changed if the adapter reports unsaved modifications or a
                // native save was recorded through SetDocumentNativeSaved. For example, Modified
                // false and NativeSaved true gives true; the result is false only when both are
                // false.
                result = oiDocument.DocumentAdapter.Modified || oiDocument.UseCaseData.NativeSaved;

                scope.SetScopeReturnValue($"HasChanged = {result}");
            }

            return result;
        }

        /// <summary>
        /// Signal for the outcome of a native SaveAs operation (even if we don't want it to be executed anyway)!
        /// </summary>
        public void SetDocumentNativeSaved(OiDocument oiDocument, bool nativeSaved)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO doc-adapter in OI-document!");
            }

            // The log names the adapter's full file name, or the original document full name when
            // the adapter has none.
            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.SetDocumentNativeSaved,
                oiDocument.DocumentAdapter.FullFileName ?? oiDocument.UseCaseData.OriginalDocumentFullName))
            {
                // Stored on the document's use-case data, where HasDocumentChanged reads it. The
                // flag keeps its value until this method is called again.
                oiDocument.UseCaseData.NativeSaved = nativeSaved;

                scope.RecordInformation($"native-saved = {nativeSaved} SET!");
            }
        }

        /// <summary>
        /// Get the archive [Saperion storage] table DDC-name [if any] to be used
        /// by the OI-persistence layer code for save of a document to be added...
        /// </summary>
        public string GetArchiveTableName(OiDocument oiDocument, string xhDoc = null)
        {
            // Only the document is checked here; the adapter is not used on any path of this
            // method.
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string result;

            // Resolution order: first the profile's DDC, then the archive table of the document
            // identified by xhDoc (the parameter first, else the attached DMS document's), and
            // last the DDC name already held in UseCaseData.
            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.GetArchiveTableName,
                "XHDOC: " + xhDoc))
            {
                // good to use document-DDC directly instead of setting or using config value
                // since we can NOT always assume a configured value IS set
                // and we do NOT want to also set this configuration value in case we were able to
                // determine it ourselves here e.g. in case of indexed (Saperion) document (below)...!
                if (null != oiDocument.Profile)
                {
                    // agent: there IS an (allocated) OI-profile!
                    result = oiDocument.Profile.Ddc;

                    scope.RecordInformation("DDC-name " + result + " taken from OI-profile!");
                }
                else
                {
                    #region No OI-profile

                    // agent: there is NO allocated OI-profile!

                    var dXhDoc = xhDoc;

                    // Second, very important point: we NEVER can allow to overwrite
                    // the document [or its properties] which is behind the DMS-document instance that we got
                    // as parameter for this operation, since it might NOT be a new one but actually an existing one
                    if (string.IsNullOrEmpty(dXhDoc))
                    {
                        // The DMS document is only read here. A null DmsDocument or an empty XhDoc
                        // leaves dXhDoc empty, and the method then falls through to the stored
                        // fallback.
                        dXhDoc = oiDocument.DmsDocument?.XhDoc;
                    }

                    if (!string.IsNullOrEmpty(dXhDoc))
                    {
                        // agent: there IS the xh-doc!
                        result = DocumentPropertyAccess.GetArchiveTableName(dXhDoc);

                        scope.RecordInformation("DDC-name " + result + " taken from the native Saperion-document!");
                    }
                    else
                    {
                        // agent: we know NOTHING...
                        result = oiDocument.UseCaseData.CurrentDdcName; // fallback => either resulting from DDC-config - or 'Bloody Nothing'

                        scope.RecordInformation("Current DDC: " + result + " taken from oiDocument.UseCaseData.CurrentDdcName");

                        // An empty fallback is only logged, never thrown, so the method can return
                        // null or empty and the caller must handle that.
                        if (string.IsNullOrEmpty(result))
                        {
                            scope.RecordInformation("WARNING: NO DDC for fallback!");
                        }
                    }

                    // The result is written back so that later calls without a profile or xhDoc
                    // reuse it. On the profile branch it is never written.
                    oiDocument.UseCaseData.CurrentDdcName = result;

                    #endregion
                }

                scope.SetScopeReturnValue("resulting DDC: " + result);
            }

            return result;
        }

        /// <summary>
        /// Get the collection of file-names for saving the current document (and also its attachments)
        /// accordingly and depending on the currently used Office application (i.e. Winword or Outlook).
        /// For Winword there are always one(1) or maximum 10 entries because a single document
        /// could altogether be paginated at maximum into 10 parts. For Outlook we can have
        /// ARBITRARILY many entries, which equal 1 + (number of attachments).
        /// An empty enumeration signals the caller implicitly that this operation
        /// has to be aborted by him since there was something went wrong!
        /// </summary>
        public IReadOnlyList<string> GetAllFileNamesToArchive(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // A profile and a save-as full name are required up front. The main entry, when
            // listed, is always the save-as full name and never the adapter's path.
            if (null == oiDocument.Profile)
            {
                throw new MemberAccessException("NO OI-profile given!");
            }

            if (string.IsNullOrEmpty(oiDocument.UseCaseData.SaveAsFullName))
            {
                throw new MemberAccessException("NO main-doc save-as-fullname!");
            }


            IList<string> result;

            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.GetAllFileNamesToArchive, 
                $"application = {oiDocument.ApplicationAdapter.Application}"))
            {
                var bulkMode = false;

                result = new List<string>();

                // For Outlook the mail settings come from an archive-mail profile, taken either
                // directly or nested in an Add profile. With neither, the defaults apply: archive
                // the original and keep bulk mode off.
                if (OiApplication.Outlook == oiDocument.ApplicationAdapter.Application)
                {
                    // determine whether the ortigin profile IS the archive-mail-profile
                    // or whether this is actually nested in the ADD-profile type...
                    var profile = oiDocument.Profile as OiProfileTypes.OiProfileArchiveMail ??
                                  (oiDocument.Profile as OiProfileTypes.OiProfileAdd)?.ArchiveMailProfile;

                    scope.RecordInformation("using NESTED archive-mail-profile = " + (profile != null ? "Ok" : "<null>"));

                    var archiveOriginal = profile?.ArchiveOriginal ?? true; // archive original by default!
                    scope.RecordInformation($"archive original = {archiveOriginal}");

                    bulkMode = profile?.BulkMode ?? false;
                    scope.RecordInformation($"bulk-mode ON = {bulkMode}");

                    // The mail itself is listed when originals are archived or bulk mode is on.
                    // For example, ArchiveOriginal false with BulkMode false leaves it out, so
                    // only attachments are listed.
                    if (archiveOriginal || bulkMode)
                    {
                        result.Add(oiDocument.UseCaseData.SaveAsFullName); // we are now uses the 'SaveAs'-full-name everywhere!

                        scope.RecordInformation($"main-doc added '{oiDocument.UseCaseData.SaveAsFullName}'");
                    }
                }
                else
                {
                    // agent: any other app than Outlook e.g. Word or Excel...
                    result.Add(oiDocument.UseCaseData.SaveAsFullName); // we are now uses the 'SaveAs'-full-name everywhere!

                    scope.RecordInformation($"main-doc added '{oiDocument.UseCaseData.SaveAsFullName}'");
                }

                // handle OUTLOOK attachments separately...
                if (OiApplication.Outlook == oiDocument.ApplicationAdapter.Application)
                {
                    // Outside bulk mode, each attachment adapter's full file name follows the main
                    // entry, giving 1 + n entries for n attachments when the original is kept. In
                    // bulk mode the already saved full names are appended instead, after the
                    // save-as name.
                    if (bulkMode == false)
                    {
                        scope.RecordInformation("NO bulk-mode");

                        scope.RecordInformation("adding attachments (if any) for Outlook...");

                        foreach (var attAdapter in oiDocument.OutlookData.Attachments)
                        {
                            result.Add(attAdapter.FullFileName);

                            scope.RecordInformation($"attachment ADDED '{attAdapter.FullFileName}'");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("bulk-mode ON");

                        if (oiDocument.OutlookData.SavedFullNames.Count > 0)
                        {
                            foreach (var savedFullName in oiDocument.OutlookData.SavedFullNames)
                            {
                                result.Add(savedFullName);

                                scope.RecordInformation($"item ADDED '{savedFullName}'");
                            }
                        }
                    }
                }

                // Only the number of entries is logged as the scope's return value.
                scope.SetScopeReturnValue(result.Count);
            }

            // The cast succeeds because the list is a List<string>, which implements
            // IReadOnlyList<string>. The result is empty only for Outlook with the original
            // excluded, bulk mode off and no attachments.
            return (IReadOnlyList<string>)result;
        }

        #endregion


        #region Helpers

        // strategies to derive a document file-name... and so do the trick...
        private IDictionary<OiUseCase, Func<OiDocument, string>> DocumentFileNameStrategies
            => _documentFileNameStrategies ??
               (_documentFileNameStrategies =
                   new Dictionary<OiUseCase, Func<OiDocument, string>>
                   {
                       {OiUseCase.CheckIn, GetDocumentFileNameBasedOnProfile},
                       {OiUseCase.CheckOut, GetDocumentFileNameBasedOnBasicName},
                       {OiUseCase.Add, GetDocumentFileNameBasedOnProfile},
                       {OiUseCase.ArchiveMails, GetDocumentFileNameBasedOnProfile},
                       {OiUseCase.CreateTemplate, GetDocumentFileNameBasedOnAlreadySaved} //Documents created through OI-dialog should not be saved a second time
                   });

        /// <summary>
        /// The DMS document-property access.
        /// </summary>
        private IDmsDocumentPropertyAccess DocumentPropertyAccess
            => _documentPropertyAccess ?? (_documentPropertyAccess = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>());

        /// <summary>
        /// Fetched from the service provider on first use and kept in _fileAndDirService. It
        /// supplies the invalid-character replacement used by the naming helpers.
        /// </summary>
        private IOiFileAndDirectoryService FileAndDirectoryService => _fileAndDirService ??
                                                                      (_fileAndDirService =
                                                                          LazyInitializer
                                                                              .EnsureInitialized(ref _fileAndDirService,
                                                                                  () => DmsServiceProvider
                                                                                      .GetService
                                                                                      <IOiFileAndDirectoryService>()));

        /// <summary>
        /// Cached on first use; its UseExistingFileExtension setting steers
        /// AppendDocumentFileExtensionForUseCase for documents that have a physical path.
        /// </summary>
        private IOiSettingsService SettingsService => _oiSettingsService ?? (_oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>());

        /// <summary>
        /// Get the document file-name based on use-case by means
        /// of the proper strategy and taking over the settings respectively.
        /// </summary>
        private string GetDocumentFileNameForUseCase(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string result;

            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.GetDocumentFileNameForUseCase, $"{oiDocument.UseCase}"))
            {
                Func<OiDocument, string> strategy = null;

                // Use cases missing from the table, i.e. anything other than CheckIn, CheckOut,
                // Add, ArchiveMails and CreateTemplate, leave the strategy null and end in
                // OiUseCaseException.
                if (DocumentFileNameStrategies.ContainsKey(oiDocument.UseCase))
                {
                    strategy = DocumentFileNameStrategies[oiDocument.UseCase];
                }

                if (null != strategy)
                {
                    result = strategy(oiDocument);
                }
                else
                {
                    scope.RecordInformation($"ERROR: NO strategy for {oiDocument.UseCase}!!!");

                    throw new OiUseCaseException("Für den Ablauf '" + oiDocument.UseCase.GetUseCaseName() +
                                                 "' konnte keine Strategie ermittelt werden!");
                }

                scope.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Get the document file-name based on the document profile that is internally set prior
        /// to the use-cases to be executed at first.
        /// </summary>
        private string GetDocumentFileNameBasedOnProfile(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // The profile is required even when the subject is used, because the fallback name is
            // built from it.
            if (null == oiDocument.Profile)
            {
                throw new MemberAccessException("NO OI-profile!");
            }

            string result = null;
            // Only for Outlook is the adapter's name (the subject) tried first. Other applications
            // go straight to the profile-based name.
            if (OiApplication.Outlook == oiDocument.ApplicationAdapter.Application)
            {
                result = GuardSubjectAsFileName(oiDocument);
            }

            //Do not use data from Document/Properties/Betreff because there could be a file-copy from check-out
            //Copy-file-name usually is oiDocument.Profile.Name
            if (string.IsNullOrEmpty(result)) // i.e. used profile name
            {
                // The fallback name is the guarded profile name, an underscore, and a timestamp
                // formatted yyyyMMdd_HHmmssfff. For example, profile 'Offer' at 14:05:09.123 gives
                // 'Offer_' plus the eight date digits plus '_140509123'.
                var profileNameAsFileName = GuardProfileNameAsFileName(oiDocument);

                // intermediate fallback - better than nothing and does NEVER cause a 'stop!'...
                var rightNow = $"{DateTime.Now:yyyyMMdd_HHmmssfff}";

                result = profileNameAsFileName + "_" + rightNow;
            }

            // ConfirmDocumentFileName returns the name as given.
            result = ConfirmDocumentFileName(result);

            return result;
        }

        /// <summary>
        /// Get the document file-name based on the document basic name.
        /// </summary>
        private string GetDocumentFileNameBasedOnBasicName(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter!");
            }

            // The adapter's name is used with characters invalid in file names replaced by '-'. No
            // extension is added here; GetFileNameForDocument adds one when the path is empty or
            // the application is Outlook.
            var result = oiDocument.DocumentAdapter.Name;

            // special chars
            result = FileAndDirectoryService.GuardInvalidFileNameCharacters(result, '-');

            return result;
        }

        /// <summary>
        /// Use already saved file-name.
        /// </summary>
        private string GetDocumentFileNameBasedOnAlreadySaved(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter!");
            }

            // A document with a physical path keeps its own adapter name. One without a path gets
            // the profile-generated name, which then requires a profile.
            if (!string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath))
            {
                return GetDocumentFileNameBasedOnBasicName(oiDocument);
            }

            return GetDocumentFileNameBasedOnProfile(oiDocument);
        }

        private string GuardProfileNameAsFileName(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument),"NO OI-document given!");
            }

            if (null == oiDocument.Profile)
            {
                throw new MemberAccessException("NO OI-profile!");
            }

            // use profile file-name with a preceding path number at least...
            var profNameAsFileName = string.IsNullOrEmpty(oiDocument.Profile.Name)
                ? oiDocument.DmsDocument != null && oiDocument.DmsDocument.Properties.Exists("BETREFF")
                    ? oiDocument.DmsDocument.Properties["BETREFF"].StringValue
                    : oiDocument.UseCase.ToString()
                : oiDocument.Profile.Name;

            // Invalid characters become '-', then every '.' becomes '_', so the generated name
            // holds no dots before an extension is appended. For example, 'Q1.Report' becomes
            // 'Q1_Report'.
            var result = FileAndDirectoryService.GuardInvalidFileNameCharacters(profNameAsFileName, '-');

            // PUNKTE und DLLs raus
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Replace('.', '_');
            }

            return result;
        }

        /// <summary>
        /// Get a guarded file-name from the subject for the current - intended - document to-be-saved
        /// by focussing on those special characters that are NOT usable as part of a file-name at all.
        /// </summary>
        /// <returns>NEVER <c>null</c>, but maybe <c>null/empty</c>!</returns>
        private string GuardSubjectAsFileName(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (null == oiDocument.DocumentAdapter)
            {
                throw new MemberAccessException("NO document-adapter given!");
            }

            string result;

            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.GuardSubjectAsFileName, "subject = " + (oiDocument.DocumentAdapter.Name ?? "<null>")))
            {
                // The adapter's name is trimmed, and characters invalid in file names become '_'.
                // A null name stays null and a whitespace-only name becomes empty; both make
                // GetDocumentFileNameBasedOnProfile fall back to the profile name.
                result = oiDocument.DocumentAdapter.Name; // e.g. Word

                if (!string.IsNullOrEmpty(result))
                {
                    result = result.Trim(); // 2013-01-13 Javascript-SaveAs :-(((

                    scope.RecordInformation("AFTER trim = '" + result + "'");

                    if (!string.IsNullOrEmpty(result))
                    {
                        result = FileAndDirectoryService.GuardInvalidFileNameCharacters(result, '_');
                    }
                }

                scope.SetScopeReturnValue("document file-name = " + (result ?? "<null>"));
            }

            return result;
        }

        private string ConfirmDocumentFileName(string docFileName)
        {
            return docFileName;
        }

        /// <summary>
        /// Append the file-extension indirectly via application type.
        /// 2013-04-06: Document save-format e.g. RTF and type-of-application-save-format may diverge...
        /// Explcitely use a extension for documents with macros
        /// </summary>
        /// <returns>extended document name</returns>
        private string AppendDocumentFileExtensionForUseCase(string documentName, OiDocument oiDocument)
        {
            // The name must be non-empty, or ArgumentNullException is thrown. The adapter is read
            // without a null check, so callers must have checked it already.
            if (string.IsNullOrEmpty(documentName))
            {
                throw new ArgumentNullException(nameof(documentName), "NO documentName given!");
            }

            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            string result;

            using (var scope = DmsRecorder.RecordScope(Reasons.Implementation,
                OpCodes.UseCaseBusinessModule.AppendDocumentFileExtensionForUseCase, documentName))
            {
                result = documentName;

                string currentExtension;

                // Extension choice: with no physical path, GuardSaveExtension is used. With a path
                // and UseExistingFileExtension set, the file's own extension is used, except that
                // for Outlook an extension differing from GuardSaveExtension is replaced by it.
                // Without that setting, a macro document keeps its file's extension and any other
                // document uses GuardSaveExtension.
                if (string.IsNullOrEmpty(oiDocument.DocumentAdapter.FullPath))
                {
                    currentExtension = GuardSaveExtension(oiDocument);
                    scope.RecordInformation("LOGICAL document -> default save-ext used!");
                }
                else
                {
                    // agent: actual document - use existing file-extension?
                    if (SettingsService.OiSettings.UseCaseParameter.UseExistingFileExtension)
                    {
                        // agent: important - get real extension of current document - e.g. RTF, DOC or DOCX
                        currentExtension = System.IO.Path.GetExtension(oiDocument.DocumentAdapter.FullFileName);

                        // 'html' won't be supported by Outlook! - must fit assigned save-format
                        if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook)
                        {
                            var outlookExtension = GuardSaveExtension(oiDocument);
                            // The comparison ignores case, so '.MSG' and '.msg' count as equal and
                            // the file's own spelling is kept.
                            if (!string.Equals(outlookExtension, currentExtension, StringComparison.OrdinalIgnoreCase))
                            {
                                scope.RecordInformation("PHYSICAL document -> current ext: " + currentExtension +
                                                        " not used, because OI-XML-Save-Format: " + outlookExtension + "!");

                                currentExtension = outlookExtension;
                            }
                            else
                            {
                                scope.RecordInformation("PHYSICAL document -> current ext: " + currentExtension + " used!");
                            }
                        }
                    }
                    else
                    {
                        // skip to save an eventually wrong extension if Macro-enabled
                        if (oiDocument.DocumentAdapter.HasMacros)
                        {
                            // Path.GetExtension returns the extension with its leading dot, e.g.
                            // '.docm' for 'a.docm', and an empty string when the file has none.
                            currentExtension = System.IO.Path.GetExtension(oiDocument.DocumentAdapter.FullFileName);
                            scope.RecordInformation("MACRO-ENABLED document -> ALWAYS current ext used!");
                        }
                        else
                        {
                            currentExtension = GuardSaveExtension(oiDocument);

                            scope.RecordInformation("DONT USE EXISTING -> default save-ext used!");
                        }
                    }
                }

                scope.RecordInformation("save-extension = " + currentExtension);

                // An empty extension leaves the name unchanged. Otherwise the extension is
                // concatenated with no separator, so it must carry its own dot.
                if (!string.IsNullOrEmpty(currentExtension))
                {
                    result += currentExtension;
                }

                scope.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Guard save extension for safety reasons by means of an 'always valid' default value
        /// </summary>
        private string GuardSaveExtension(OiDocument oiDocument)
        {
            if (null == oiDocument)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            // The adapter's save extension for its assigned format is preferred. When that is null
            // or empty, the application's default save extension is used, so a document with no
            // assigned format still gets one.
            var result = oiDocument.DocumentAdapter.GetDocumentSaveExtension(); // e.g. RTF, DOC or DOCX - or whatever per assigned save-format...

            if (string.IsNullOrEmpty(result))
            {
                result = oiDocument.ApplicationAdapter.GetDefaultSaveExtension();
            }

            return result;
        }

        #endregion
    }
}
