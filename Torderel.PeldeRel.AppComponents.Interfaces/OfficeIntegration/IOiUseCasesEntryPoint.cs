/*
 * The use cases of the office integration as the application adapters start them: the startup
 * values of the ribbon, opening a DMS document, archiving the active document (into its DMS
 * document or as a new one), adding it to a DMS document, inserting a link to a DMS document,
 * archiving Outlook's selected items, and the events of opening, closing and saving a document.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOiUseCasesEntryPoint : IDisposable
    {
        string GetInitialStartupString(string name, IOfficeApplicationAdapter applicationAdapter);

        void QueryDocument(IOfficeApplicationAdapter applicationAdapter, string documentTypeFilter);

        void ArchiveActiveDocument(IOfficeDocumentAdapter documentAdapter, IReadOnlyDictionary<string, string> useCaseInfos);

        void ArchiveNewDocument(IOfficeDocumentAdapter documentAdapter);

        void AddToDocument(IOfficeDocumentAdapter documentAdapter);

        void InsertLink(IOfficeDocumentAdapter documentAdapter);

        void ArchiveSelectedDocuments(IOfficeApplicationAdapter applicationAdapter, IReadOnlyList<IOfficeDocumentAdapter> documentAdapters, IReadOnlyDictionary<string, string> useCaseInfos);

        void DocumentOpen(IOfficeDocumentAdapter documentAdapter);

        /// <summary>True when the closing must be cancelled.</summary>
        bool DocumentBeforeClose(IOfficeDocumentAdapter documentAdapter, bool withUiFeedback);

        void DocumentBeforeSave(IOfficeDocumentAdapter documentAdapter, bool isInNativeSaveAs, bool saveAsUi, ref bool cancel);

        void Disconnect();
    }
}
