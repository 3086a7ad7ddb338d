/*
 * The workflows of the office integration's use cases:
 * - archiving a document as a new DMS document: the profile of the application (for Outlook an
 *   archive-mail profile) names the archive table and index mask; a Word document with a lawyer
 *   context (its companion XML file) gets that context's values, the field mappings fill the
 *   index values, the document is saved under the use case's file name in the integration's
 *   temporary folder (a mail with the attachments the profile takes), its files go into the new
 *   DMS document, which is stored through the index mask (the lawyer context's files go then); an
 *   Office document then stays the DMS document, checked out by the user into the DMS document's
 *   checkout folder (see below), and its caption and document properties show the index values;
 * - checking a DMS document in: the document is saved, the revision info asked for (or taken from
 *   the profile), its file replaces the DMS document's file and the DMS document is saved;
 * - adding a document to an existing DMS document, which the user selects with the add profile's
 *   query mask, locked while its files and revision info are added;
 * - inserting a link to a DMS document the user selects (a hyperlink DMS:<UNIQUE_DOK_ID>, or for
 *   a mail a link file or the document's file as attachment);
 * - checking out a DMS document for Office: the user selects it with the query profile's mask,
 *   its file (of a type the application opens) is locked and exported into the checkout folder
 *   <temporary folder>/Checkout/<XHDOC>;
 * - opening a document from a checkout folder takes it in as that DMS document; closing it asks to
 *   check in changes and unlocks the DMS document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;
using Base = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseWorkflowsBaseModule;
using Business = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseBusinessWorkflowsModule;
using Business2 = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseBusinessWorkflowsModule2;
using DocumentModule = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseDocumentWorkflowsModule;
using Messages = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation.OiUiGlobals.Messages;

namespace Torderel.PeldeRel.OI.UseCases.Workflows
{
    public sealed partial class OiUseCasesEntryPoint
    {
        /// <summary>
        /// The folder name sits between the integration's temporary path and the XHDOC in every
        /// checkout folder; CheckoutFolder builds paths with it and XhDocOfCheckoutFolder
        /// recognises them by it, so both must keep using this one constant.
        /// </summary>
        public const string CheckoutFolderName = "Checkout";

        /// <summary>
        /// Full file names of the documents TakeIn registered and Release has not yet let go;
        /// ReleaseDocuments walks them on Disconnect and Dispose. Case is ignored, so two spellings
        /// of one path count as one key.
        /// </summary>
        private readonly HashSet<string> managedKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// These service properties are resolved from DmsServiceProvider on each access and not
        /// kept in fields.
        /// </summary>
        private static IOiUseCaseGuardian Guardian => DmsServiceProvider.GetService<IOiUseCaseGuardian>();

        private static IOiDocumentsManager Documents => DmsServiceProvider.GetService<IOiDocumentsManager>();

        private static IOiDocumentService DocumentService => DmsServiceProvider.GetService<IOiDocumentService>();

        private static IOiFileAndDirectoryService Files => DmsServiceProvider.GetService<IOiFileAndDirectoryService>();

        private static IDocumentHandler DocumentHandler => DmsServiceProvider.GetService<IDocumentHandler>();

        private static IDmsNativeDocumentComposer Composer => DmsServiceProvider.GetService<IDmsNativeDocumentComposer>();

        private static IOiDocumentPropertiesProvider PropertiesProvider => DmsServiceProvider.GetService<IOiDocumentPropertiesProvider>();

        #region archiving

        private void ArchiveAsNewDocument(IOfficeDocumentAdapter documentAdapter, OiUseCase useCase)
        {
            var application = documentAdapter.ApplicationAdapter;
            // The scope traces every step below under the document's name; the early returns and
            // exceptions leave it through the using.
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business.ArchiveNewExecuteUseCase, documentAdapter.Name, null, this))
            {
                // Outlook needs an archive-mail profile; every other application takes the plain
                // archive profile. Both are handled as OiProfileBase from here on.
                var profile = application.Application == OiApplication.Outlook
                    ? (OiProfileBase)SelectProfile<OiProfileArchiveMail>(application)
                    : SelectProfile<OiProfileArchive>(application);
                // A null profile means none was selected, and the use case ends without touching
                // the document.
                if (profile == null)
                    return;
                var oiDocument = new OiDocument(useCase, documentAdapter) { ApplicationAdapter = application, Profile = profile };
                var table = DocumentService.GetArchiveTableName(oiDocument);
                oiDocument.UseCaseData.CurrentDdcName = table;
                // Creates an empty DMS document in the archive table just found and recorded as
                // the current DDC; it gets its files only later, from Composer.
                oiDocument.DmsDocument = DmsServiceProvider.GetService<IOiDocumentServicesProvider>().CreateNewEmptyDmsDocument(table);
                var lawyerContext = DmsServiceProvider.GetService<IOiDocumentLawyerPropertiesProvider>();
                // The lawyer provider is optional: when it is not registered, both lawyer steps
                // are skipped.
                lawyerContext?.CreateLawyerDocumentProperties(oiDocument, oiDocument.DmsDocument);
                // Field mappings run before SaveForArchiving, so the file name and the files are
                // worked out only after the mappings have filled the document's data.
                DmsServiceProvider.GetService<IOiFieldMappingService>().ProcessFieldMappings(oiDocument);
                scope.RecordInformation("field mappings PROCESSED");

                // For Office applications the cast gives null, so SaveForArchiving saves no
                // attachments.
                var files = SaveForArchiving(oiDocument, profile as OiProfileArchiveMail);
                foreach (var file in files)
                    Composer.InsertPhysicalFile(oiDocument.DmsDocument, file);
                // The document is stored through the profile's index mask; the XHDOC recorded next
                // is read only after this store.
                DocumentHandler.StoreNewDocument(oiDocument.DmsDocument, profile.Mask, false);
                scope.RecordInformation("ARCHIVED as " + oiDocument.DmsDocument.XhDoc);
                // The lawyer finalisation comes after the store, so it sees the stored DMS
                // document.
                lawyerContext?.PerformInitialFilingFinalization(oiDocument);

                // A mail is not kept as a DMS document: its temporary files go and the DMS
                // document is closed again, and nothing is registered.
                if (application.Application == OiApplication.Outlook)
                {
                    Files.DeleteTemporaryFiles(files);
                    DocumentHandler.CloseDocument(oiDocument.DmsDocument);
                }
                else
                {
                    // The Office document is the DMS document from now on, checked out by the user
                    // into the DMS document's checkout folder.
                    var holder = DocumentHandler.LockDocument(oiDocument.DmsDocument);
                    // The lock holder is only traced here; unlike CheckOut, archiving goes on
                    // whatever holder comes back.
                    scope.RecordInformation("locked, holder = " + holder);
                    var folder = CheckoutFolder(oiDocument.DmsDocument.XhDoc);
                    // Saving under the same file name into the checkout folder moves the open
                    // document there, so its full file name now lies in <temporary
                    // folder>/Checkout/<XHDOC>. That same location makes OpenDmsDocument recognise
                    // it later.
                    documentAdapter.SaveAs(Path.Combine(folder, Path.GetFileName(oiDocument.UseCaseData.SaveAsFullName)), documentAdapter.HasMacros);
                    // The temporary files are deleted only after the SaveAs, once the open
                    // document no longer uses its temporary name.
                    Files.DeleteTemporaryFiles(files);
                    // TakeIn registers the document under the new checkout path that SaveAs gave
                    // it.
                    TakeIn(oiDocument);
                }
            }
        }

        private void CheckIn(IOfficeDocumentAdapter documentAdapter, OiDocument managed)
        {
            var application = documentAdapter.ApplicationAdapter;
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business.ArchiveExecuteUseCase, documentAdapter.FullFileName, null, this))
            {
                // Checking in always takes the plain archive profile, for Outlook as well.
                var profile = SelectProfile<OiProfileArchive>(application);
                if (profile == null)
                    return;
                var dmsDocument = managed.DmsDocument;
                // A new OiDocument for the check-in shares the managed document's DMS document, so
                // the registered entry itself is not changed.
                var oiDocument = new OiDocument(OiUseCase.CheckIn, documentAdapter) { ApplicationAdapter = application, Profile = profile, DmsDocument = dmsDocument };
                // A stored position of 0 or less becomes 1, so ReplacePhysicalDocument works on a
                // page index of at least 0.
                oiDocument.UseCaseData.LeafPosition = Math.Max(1, managed.UseCaseData.LeafPosition);
                // Saving first makes the file on disk hold the current content before it replaces
                // the DMS file. An unmodified document is not saved.
                if (documentAdapter.Modified)
                    documentAdapter.Save();
                // When the revision info is cancelled nothing has been replaced yet, and the DMS
                // document stays as it was.
                if (!DmsServiceProvider.GetService<IOiRevisionInfoService>().AddRevisionInfo(oiDocument, dmsDocument))
                {
                    scope.RecordInformation("revision info CANCELED");
                    return;
                }
                // The file on disk replaces only the DMS file at the leaf position; the other
                // files of the DMS document stay.
                ReplacePhysicalDocument(dmsDocument, oiDocument.UseCaseData.LeafPosition, documentAdapter.FullFileName);
                DocumentHandler.SaveModifiedDocument(dmsDocument);
                // The captions are refreshed after saving, so they show the saved index values.
                PropertiesProvider.UpdateCaptions(oiDocument, dmsDocument, true);
                scope.RecordInformation("CHECKED IN " + dmsDocument.XhDoc);
            }
        }

        private void AddToDmsDocument(IOfficeDocumentAdapter documentAdapter)
        {
            var application = documentAdapter.ApplicationAdapter;
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business.AddToDocExecuteUseCase, documentAdapter.Name, null, this))
            {
                var profile = SelectProfile<OiProfileAdd>(application);
                if (profile == null)
                    return;
                // The target is read with isReadonly false, because files and revision info are
                // added to it.
                var target = SelectDmsDocument(profile, false);
                if (target == null)
                    return;
                var oiDocument = new OiDocument(OiUseCase.Add, documentAdapter) { ApplicationAdapter = application, Profile = profile, DmsDocument = target };
                // Disposing the guard puts the target back into the lock state the guard recorded.
                // The early return below also passes through that dispose.
                using (DmsServiceProvider.GetService<IOiLockGuardian>().GuardLockState(OiLockState.Locked, target))
                {
                    // The add profile's archive-mail profile decides which attachments of a mail
                    // are saved; for other applications SaveForArchiving ignores it.
                    var files = SaveForArchiving(oiDocument, profile.ArchiveMailProfile);
                    foreach (var file in files)
                        Composer.InsertPhysicalFile(target, file);
                    // When the revision info is cancelled the files are already inserted, but
                    // SaveModifiedDocument is not called.
                    if (!DmsServiceProvider.GetService<IOiRevisionInfoService>().AddRevisionInfo(oiDocument, target))
                    {
                        scope.RecordInformation("revision info CANCELED");
                        return;
                    }
                    DocumentHandler.SaveModifiedDocument(target);
                    // Only for Outlook are the temporary files deleted here.
                    if (application.Application == OiApplication.Outlook)
                        Files.DeleteTemporaryFiles(files);
                }
                scope.RecordInformation("ADDED to " + target.XhDoc);
            }
        }

        /// <summary>
        /// Saves the document under the use case's file name in the temporary folder (a mail with
        /// the attachments its profile takes) and gives the files to archive.
        /// </summary>
        private static IReadOnlyList<string> SaveForArchiving(OiDocument oiDocument, OiProfileArchiveMail mailProfile)
        {
            var documentAdapter = oiDocument.DocumentAdapter;
            var temporaryPath = Files.GetOiTemporaryPath();
            var target = Path.Combine(temporaryPath, DocumentService.GetFileNameForDocument(oiDocument));
            // The original full name is kept before SaveAs, which changes the adapter's
            // FullFileName to the temporary target.
            oiDocument.UseCaseData.OriginalDocumentFullName = documentAdapter.FullFileName;
            oiDocument.UseCaseData.SaveAsFullName = target;
            // The macro flag is passed so the saved copy keeps the document's macro state.
            documentAdapter.SaveAs(target, documentAdapter.HasMacros);
            if (oiDocument.ApplicationAdapter.Application == OiApplication.Outlook && mailProfile != null)
            {
                var attachments = DmsServiceProvider.GetService<IOiAttachmentsProvider>();
                attachments.SelectAttachments(oiDocument, mailProfile);
                attachments.SaveAttachments(temporaryPath, oiDocument);
            }
            return DocumentService.GetAllFileNamesToArchive(oiDocument);
        }

        private static void ReplacePhysicalDocument(IDmsDocument dmsDocument, int leafPosition, string fullFileName)
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business.ReplacePhysicalDocument, fullFileName))
            {
                // The DMS document's native document is cast to IDocument to get page operations.
                var native = (IDocument)dmsDocument.AsDmsDocumentInternal().NativeDocument;
                // Leaf positions count from 1, pages here from 0: position 2 gives index 1. That
                // page is deleted and the new file is inserted at the same index, so the
                // replacement keeps the order of the other files.
                native.DeletePages(leafPosition - 1, leafPosition - 1);
                native.InsertFile(fullFileName, leafPosition - 1);
            }
        }

        #endregion

        #region links and checkout

        private static void InsertDocumentLink(IOfficeDocumentAdapter documentAdapter)
        {
            var application = documentAdapter.ApplicationAdapter;
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business2.InsertLinkExecuteUseCase, documentAdapter.Name))
            {
                var profile = SelectProfile<OiProfileInsert>(application);
                if (profile == null)
                    return;
                // The document is only linked to, so it is read with isReadonly true.
                var target = SelectDmsDocument(profile, true);
                if (target == null)
                    return;
                // The target is not stored as this OiDocument's DmsDocument; the link service gets
                // it as a separate argument.
                var oiDocument = new OiDocument(OiUseCase.InsertLink, documentAdapter) { ApplicationAdapter = application, Profile = profile };
                var linkService = DmsServiceProvider.GetService<IOiDocumentLinkService>();
                // A mail cannot take a hyperlink, so it gets an attachment with the name and file
                // the link service gives. The other applications get a link with display name,
                // address and tooltip.
                if (application.Application == OiApplication.Outlook)
                {
                    var info = linkService.GetOutlookDocumentLinkInfo(oiDocument, target);
                    DmsServiceProvider.GetService<IOiAttachmentsProvider>().AddNewAttachment(documentAdapter, info.FullFileName, info.DisplayName);
                    scope.RecordInformation("attached " + info);
                }
                else
                {
                    var info = linkService.GetDocumentLinkInfo(target);
                    documentAdapter.CreateDocumentLink(info.DisplayName, info.Address, info.ToolTipText);
                    scope.RecordInformation("link INSERTED " + info);
                }
            }
        }

        /// <summary>The file (in the checkout folder) of the DMS document the user selected; null when none was.</summary>
        private static string CheckOut(IOfficeApplicationAdapter application, string documentTypeFilter)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business2.QueryExecuteUseCase, documentTypeFilter))
            {
                // Checkout finds the DMS document with the query profile's mask.
                var profile = SelectProfile<OiProfileQuery>(application);
                if (profile == null)
                    return null;
                // isReadonly is false here, since the chosen file is locked and exported below.
                var dmsDocument = SelectDmsDocument(profile, false);
                if (dmsDocument == null)
                    return null;
                // A file counts when the application can open it and, with a filter set, when its
                // extension without the dot equals the filter, ignoring case. Filter "docx"
                // accepts "Brief.DOCX"; an empty filter accepts any supported file.
                var candidates = Composer.GetSubDocuments(dmsDocument)
                    .Select((sub, index) => new { sub, position = index + 1 })
                    .Where(c => application.IsFileSupported(c.sub.FileFullName)
                                && (string.IsNullOrEmpty(documentTypeFilter) || string.Equals(Path.GetExtension(c.sub.FileFullName).TrimStart('.'), documentTypeFilter, StringComparison.OrdinalIgnoreCase)))
                    .ToList();
                // A DMS document without such a file is reported to the user as a business message
                // through OiUseCaseException, which Run shows as it is.
                if (candidates.Count == 0)
                    throw new OiUseCaseException(Messages.MakeMessageNumber(Messages.FileTypeNotSupported) + "\n\nDas DMS-Dokument '" + dmsDocument.Subject +
                                                 "' enthält keine Datei, die '" + application.ApplicationName + "' öffnen kann.");
                // A single candidate is taken without asking.
                var chosen = candidates[0].sub;
                if (candidates.Count > 1)
                {
                    // With two or more candidates the user picks in the dialog, and the first
                    // selected entry wins. A cancelled or empty selection ends the checkout with
                    // null before anything is locked.
                    chosen = DmsServiceProvider.GetService<IOiSubDocumentSelectionDialog>().SelectSubDocuments(dmsDocument, false)?.FirstOrDefault()?.SelectedSubDocument;
                    if (chosen == null)
                        return null;
                }

                using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business2.CheckoutDmsDocument, dmsDocument.XhDoc))
                {
                    // A non-empty holder means someone else holds the lock, and the checkout stops
                    // with a business message before any file is exported.
                    var holder = DocumentHandler.LockDocument(dmsDocument);
                    if (!string.IsNullOrEmpty(holder))
                        throw new OiUseCaseException(Messages.MakeMessageNumber(Messages.DocumentAlreadyLockedByUser) + "\n\nDas DMS-Dokument '" + dmsDocument.Subject +
                                                     "' ist durch den Benutzer '" + holder + "' gesperrt.");
                    var folder = CheckoutFolder(dmsDocument.XhDoc);
                    // The exported file keeps the DMS file's name inside <temporary
                    // folder>/Checkout/<XHDOC>, the shape XhDocOfCheckoutFolder later reads the
                    // XHDOC from.
                    var file = Path.Combine(folder, Path.GetFileName(chosen.FileFullName));
                    DocumentHandler.ExportSubDocument(chosen, file);
                    // The returned path is traced; QueryDocument opens it after the guard is
                    // released.
                    scope.SetScopeReturnValue(file);
                    return file;
                }
            }
        }

        #endregion

        #region open and close

        private void OpenDmsDocument(IOfficeDocumentAdapter documentAdapter)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, DocumentModule.OpenExecuteUseCase, documentAdapter.FullFileName))
            {
                // Only documents lying directly in a checkout folder are DMS documents; any other
                // opened file is left alone.
                var xhDoc = XhDocOfCheckoutFolder(documentAdapter.FullFileName);
                if (xhDoc == null)
                {
                    scope.RecordInformation("NO DMS document");
                    return;
                }
                // The checkout folder keeps only the XHDOC, so the archive table is looked up from
                // it to build the DMS document's context.
                var table = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>().GetArchiveTableName(xhDoc);
                var dmsDocument = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { ContextInfo.DocumentContextKey, table } });
                dmsDocument.XhDoc = xhDoc;
                DocumentHandler.GetDmsDocumentInformation(dmsDocument, false);
                var oiDocument = new OiDocument(OiUseCase.OpenDocument, documentAdapter) { ApplicationAdapter = documentAdapter.ApplicationAdapter, DmsDocument = dmsDocument };
                // The open file is matched by name against the DMS document's files, so a later
                // check-in replaces the right one.
                oiDocument.UseCaseData.LeafPosition = LeafPosition(dmsDocument, documentAdapter.FullFileName);
                TakeIn(oiDocument);
                scope.RecordInformation("DMS document " + xhDoc + " TAKEN IN");
            }
        }

        /// <summary>True when the document must stay open.</summary>
        private bool CloseDmsDocument(IOfficeDocumentAdapter documentAdapter, bool withUiFeedback)
        {
            // A document that is not registered, or has no DMS document, closes with nothing to do
            // and is not cancelled.
            var managed = Managed(documentAdapter);
            if (managed?.DmsDocument == null)
                return false;
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, DocumentModule.BeforeCloseExecuteUseCase, documentAdapter.FullFileName))
            {
                // The question is asked only for a modified document and only with UI feedback;
                // otherwise the document is released without a check-in.
                if (documentAdapter.Modified && withUiFeedback)
                {
                    var answer = DmsServiceProvider.GetService<IOiUiMessageService>().ShowYesNoCancelQuestionMessage(
                        Messages.MakeMessageNumber(Messages.SaveChangesConfirmation) + "\n\nSollen die Änderungen am Dokument '" + documentAdapter.Name + "' in PELDEREL abgelegt werden?");
                    // Cancel keeps the document open and managed, and nothing is released.
                    if (answer == OiMessageResult.Cancel)
                        return true;
                    // Yes checks the changes in first; No skips the check-in. Both answers release
                    // the DMS document below.
                    if (answer == OiMessageResult.Yes)
                        CheckIn(documentAdapter, managed);
                }
                // Release is keyed by the current full file name, the same key under which TakeIn
                // registered the document.
                Release(documentAdapter.FullFileName, managed);
                scope.RecordInformation("DMS document RELEASED");
                return false;
            }
        }

        #endregion

        #region helpers

        private static TProfile SelectProfile<TProfile>(IOfficeApplicationAdapter application) where TProfile : OiProfileBase
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Base.QueryOiProfileForUseCase, typeof(TProfile).Name))
                return DmsServiceProvider.GetService<IOiProfileSelection>().SelectProfile<TProfile>(application.Application);
        }

        /// <summary>The DMS document the user selects with the profile's query mask; null when none.</summary>
        private static IDmsDocument SelectDmsDocument(OiProfileBase profile, bool isReadonly)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Business2.SelectDmsDocument, profile.Ddc + " | " + profile.Mask))
            {
                // SelectDoc gives the XHDOC of the document chosen with the profile's DDC and
                // mask; null or empty means the user chose none.
                var xhDoc = DmsServiceProvider.GetService<ISaperionApplication>().SelectDoc(profile.Ddc, profile.Mask);
                // The trace shows "<null>" instead of a missing value.
                scope.SetScopeReturnValue(xhDoc ?? "<null>");
                if (string.IsNullOrEmpty(xhDoc))
                    return null;
                // The DMS document is built in the profile's DDC as its context, and its
                // information is then loaded by XHDOC.
                var dmsDocument = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { ContextInfo.DocumentContextKey, profile.Ddc } });
                dmsDocument.XhDoc = xhDoc;
                DocumentHandler.GetDmsDocumentInformation(dmsDocument, isReadonly);
                return dmsDocument;
            }
        }

        /// <summary>The checkout folder of a DMS document, made when missing.</summary>
        private static string CheckoutFolder(string xhDoc)
        {
            // Gives <temporary folder>/Checkout/<XHDOC>. Directory.CreateDirectory does nothing
            // when the folder already exists, so repeated checkouts reuse it.
            var folder = Path.Combine(Files.GetOiTemporaryPath(), CheckoutFolderName, xhDoc);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The XHDOC of the checkout folder the file lies in; null for a file elsewhere.</summary>
        private static string XhDocOfCheckoutFolder(string fullFileName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Base.IsDmsCheckoutDirectory, fullFileName))
            {
                // An empty or relative path can't be placed, so it counts as outside.
                if (string.IsNullOrEmpty(fullFileName) || !Path.IsPathRooted(fullFileName))
                    return null;
                var folder = Path.GetDirectoryName(fullFileName);
                var checkoutRoot = Path.GetFullPath(Path.Combine(Files.GetOiTemporaryPath(), CheckoutFolderName));
                // The file's folder must sit directly under the checkout root, compared ignoring
                // case: <temp>/Checkout/ABC/x.docx gives "ABC". A file directly in Checkout or one
                // level deeper gives null.
                var result = string.Equals(Path.GetDirectoryName(folder), checkoutRoot, StringComparison.OrdinalIgnoreCase) ? Path.GetFileName(folder) : null;
                scope.SetScopeReturnValue(result ?? "<null>");
                return result;
            }
        }

        /// <summary>The position (from 1) of the DMS document's file named like the given one; 1 when none is.</summary>
        private static int LeafPosition(IDmsDocument dmsDocument, string fullFileName)
        {
            // Only file names are compared, ignoring case and folder: a match at index 2 gives
            // position 3.
            var index = Composer.GetSubDocuments(dmsDocument).ToList()
                .FindIndex(sub => string.Equals(Path.GetFileName(sub.FileFullName), Path.GetFileName(fullFileName), StringComparison.OrdinalIgnoreCase));
            return index < 0 ? 1 : index + 1;
        }

        private static OiDocument Managed(IOfficeDocumentAdapter documentAdapter)
        {
            // An unsaved document without a full file name has no key, so it is never treated as
            // managed.
            return string.IsNullOrEmpty(documentAdapter.FullFileName) ? null : Documents.GetOiDocument(documentAdapter.FullFileName);
        }

        /// <summary>Keeps the document as DMS document and shows the DMS index values in its caption and properties.</summary>
        private void TakeIn(OiDocument oiDocument)
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Base.UpdateCaptionsAndFields, oiDocument.DocumentAdapter.FullFileName))
            {
                // Captions and properties are updated before the document is registered.
                PropertiesProvider.UpdateCaptions(oiDocument, oiDocument.DmsDocument, true);
                Documents.AddOrUpdateOiDocument(oiDocument);
                // The key is the document's full file name at this moment; when the document is
                // later saved under another name, Managed will not find it by the new name.
                managedKeys.Add(oiDocument.DocumentAdapter.FullFileName);
            }
        }

        private void Release(string key, OiDocument managed)
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Base.CloseDmsDocument, key))
            {
                // The DMS document is unlocked, then closed, and only then dropped from the
                // documents manager and from managedKeys.
                DocumentHandler.UnlockDocument(managed.DmsDocument);
                DocumentHandler.CloseDocument(managed.DmsDocument);
                Documents.RemoveOiDocument(managed, key, false);
                managedKeys.Remove(key);
            }
        }

        private void ReleaseDocuments()
        {
            // The keys are copied first, because Release removes from managedKeys while the loop
            // runs, and changing a HashSet during its enumeration throws. A key whose document is
            // gone or has no DMS document is only dropped.
            foreach (var key in managedKeys.ToList())
            {
                var managed = Documents.GetOiDocument(key);
                if (managed?.DmsDocument != null)
                    Release(key, managed);
                else
                    managedKeys.Remove(key);
            }
        }

        #endregion
    }
}
