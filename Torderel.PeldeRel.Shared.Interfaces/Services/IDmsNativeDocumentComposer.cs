/*
 * Composes the archive's native document of a document: creates it, inserts a file into it and
 * lists its sub-documents. The archive connection implements it.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsNativeDocumentComposer
    {
        void CreateNewNativeDocument(IDmsDocument document);

        void InsertPhysicalFile(IDmsDocument document, string physicalFileName);

        IEnumerable<IDmsDocument> GetSubDocuments(IDmsDocument document);
    }
}
