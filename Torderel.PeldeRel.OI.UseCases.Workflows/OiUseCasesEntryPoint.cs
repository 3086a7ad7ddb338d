/*
 * The entry point of the office integration's use cases, which the application adapters start:
 * each use case runs under the use-case guard (one use case at a time for all Office
 * applications of the session), traces its steps, and ends a failure with a message to the user
 * (the business messages of OiUseCaseException as they are, others with the exception's report).
 * The ribbon's startup values come from the DMS client's settings (dms.ini, section
 * PELDEREL-OfficeIntegration). The documents the use cases take into Office or archive from it
 * stay known to the documents manager under their file name until Office closes them; the
 * workflows themselves lie in the partial files beside this one.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Module = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseWorkflowsModule;

namespace Torderel.PeldeRel.OI.UseCases.Workflows
{
    [DmsService(typeof(IOiUseCasesEntryPoint))]
    public sealed partial class OiUseCasesEntryPoint : IOiUseCasesEntryPoint
    {
        public const string StartupSection = "PELDEREL-OfficeIntegration";

        private static readonly IReadOnlyDictionary<string, string> StartupDefaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [OiStartupValues.Language] = "Deutsch",
            [OiStartupValues.ShowArchiveButton] = "TRUE",
            [OiStartupValues.ShowArchiveAddButton] = "TRUE",
            [OiStartupValues.ShowArchiveNewButton] = "TRUE",
            [OiStartupValues.ShowQueryButton] = "TRUE",
            [OiStartupValues.ShowInsertButton] = "TRUE",
            [OiStartupValues.SendMode] = nameof(OutlookSendMode.SendOnly)
        };

        public string GetInitialStartupString(string name, IOfficeApplicationAdapter applicationAdapter)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Configuration, Module.GetInitialStartupString, name, null, this))
            {
                StartupDefaults.TryGetValue(name ?? string.Empty, out var defaultValue);
                var result = DmsServiceProvider.GetService<IDmsConfigurationHandler>()
                    .GetConfigurationValue(StartupSection, name, defaultValue ?? string.Empty);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// The document is checked out under the guard and opened in Office after it, so that the
        /// application's open event takes it in as a DMS document.
        /// </summary>
        public void QueryDocument(IOfficeApplicationAdapter applicationAdapter, string documentTypeFilter)
        {
            string checkedOutFile = null;
            Run(Module.QueryDocument, applicationAdapter, OiUseCase.OpenDocument, true, () => checkedOutFile = CheckOut(applicationAdapter, documentTypeFilter));
            if (checkedOutFile != null)
                applicationAdapter.OpenDocument(checkedOutFile);
        }

        public void ArchiveActiveDocument(IOfficeDocumentAdapter documentAdapter, IReadOnlyDictionary<string, string> useCaseInfos)
        {
            Run(Module.ArchiveActiveDocument, documentAdapter.ApplicationAdapter, OiUseCase.Archive, true, () =>
            {
                var managed = Managed(documentAdapter);
                if (managed?.DmsDocument != null)
                    CheckIn(documentAdapter, managed);
                else
                    ArchiveAsNewDocument(documentAdapter, OiUseCase.CheckIn);
            });
        }

        public void ArchiveNewDocument(IOfficeDocumentAdapter documentAdapter)
        {
            Run(Module.ArchiveNewDocument, documentAdapter.ApplicationAdapter, OiUseCase.ArchiveNew, true,
                () => ArchiveAsNewDocument(documentAdapter, documentAdapter.ApplicationAdapter.Application == OiApplication.Outlook ? OiUseCase.ArchiveMails : OiUseCase.CheckIn));
        }

        public void AddToDocument(IOfficeDocumentAdapter documentAdapter)
        {
            Run(Module.AddToDocument, documentAdapter.ApplicationAdapter, OiUseCase.Add, true, () => AddToDmsDocument(documentAdapter));
        }

        public void InsertLink(IOfficeDocumentAdapter documentAdapter)
        {
            Run(Module.InsertLink, documentAdapter.ApplicationAdapter, OiUseCase.InsertLink, true, () => InsertDocumentLink(documentAdapter));
        }

        public void ArchiveSelectedDocuments(IOfficeApplicationAdapter applicationAdapter, IReadOnlyList<IOfficeDocumentAdapter> documentAdapters, IReadOnlyDictionary<string, string> useCaseInfos)
        {
            Run(Module.ArchiveSelectedDocuments, applicationAdapter, OiUseCase.ArchiveMails, true, () =>
            {
                foreach (var documentAdapter in documentAdapters)
                    ArchiveAsNewDocument(documentAdapter, OiUseCase.ArchiveMails);
            });
        }

        public void DocumentOpen(IOfficeDocumentAdapter documentAdapter)
        {
            Run(Module.DocumentOpen, documentAdapter.ApplicationAdapter, OiUseCase.OpenDocument, false, () => OpenDmsDocument(documentAdapter));
        }

        public bool DocumentBeforeClose(IOfficeDocumentAdapter documentAdapter, bool withUiFeedback)
        {
            var cancel = false;
            Run(Module.DocumentBeforeClose, documentAdapter.ApplicationAdapter, OiUseCase.Close, false, () => cancel = CloseDmsDocument(documentAdapter, withUiFeedback));
            return cancel;
        }

        public void DocumentBeforeSave(IOfficeDocumentAdapter documentAdapter, bool isInNativeSaveAs, bool saveAsUi, ref bool cancel)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, Module.DocumentBeforeSave, documentAdapter.FullFileName, null, this))
            {
                // A DMS document saved under another name by the user (not by a use case) is no DMS document afterwards.
                if (saveAsUi && !isInNativeSaveAs && Managed(documentAdapter)?.DmsDocument != null)
                {
                    DmsServiceProvider.GetService<IOiOnOffMessageService>()?.ShowWarningMessage(OiUiGlobals.OnOffMessages.SaveAsWarning, OiUiGlobals.Messages.SaveAsWarningOfDmsDocument);
                    scope.RecordInformation("save-as warning SHOWN");
                }
            }
        }

        public void Disconnect()
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Module.Disconnect, null, null, this))
            {
                ReleaseDocuments();
            }
        }

        public void Dispose()
        {
            using (DmsRecorder.RecordScope(Reasons.OfficeIntegration, Module.Dispose, null, null, this))
            {
                ReleaseDocuments();
            }
        }

        /// <summary>
        /// Runs a use case of an application under the use-case guard; a use case the guard refuses
        /// (another one runs) does not run. Failures are recorded and shown to the user.
        /// </summary>
        private void Run(Torderel.Framework.Diagnostics.RealTimeTracing.OPCode opCode, IOfficeApplicationAdapter applicationAdapter, OiUseCase useCase, bool withUiFeedback, Action useCaseAction)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.OfficeIntegration, opCode, useCase.ToString(), null, this))
            {
                var application = applicationAdapter?.Application ?? OiApplication.Undefined;
                var guard = Guardian.GuardOiUseCase(application, useCase, withUiFeedback);
                try
                {
                    if (!guard.UseCaseAllowedToRun)
                    {
                        scope.RecordInformation($"NOT allowed: {guard.CurrentRunningApplication} runs {guard.CurrentRunningUseCase}");
                        return;
                    }
                    useCaseAction();
                    scope.RecordInformation("use case DONE");
                }
                catch (Exception exception) when (!exception.IsSystemException())
                {
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, opCode, null, exception);
                    if (withUiFeedback)
                        ShowFailure(exception);
                    else
                        throw;
                }
                finally
                {
                    Guardian.UnguardOiUseCase(guard);
                }
            }
        }

        private static void ShowFailure(Exception exception)
        {
            if (exception is OiUseCaseException)
                DmsServiceProvider.GetService<IOiUiMessageService>()?.ShowErrorMessage(exception.Message);
            else
                DmsServiceProvider.GetService<IOiExceptionService>()?.ShowSimpleExceptionDialog(exception);
        }
    }
}
