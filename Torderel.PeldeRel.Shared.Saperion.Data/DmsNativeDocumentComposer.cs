/*
 * Composes the archive documents of DMS documents through the archive client: a new, empty
 * archive document in the document's table with one property per field of the table, a file
 * inserted into it, and its sub-documents (one per file) as DMS documents.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsNativeDocumentComposer))]
    public sealed class DmsNativeDocumentComposer : IDmsNativeDocumentComposer
    {
        public void CreateNewNativeDocument(IDmsDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            var native = ArchiveDocuments.Application.CreateDoc();
            native.Dbname = ArchiveDocuments.Table(document);
            document.AsDmsDocumentInternal().NativeDocument = native;
            ArchiveDocuments.ReadProperties(document, native);
        }

        public void InsertPhysicalFile(IDmsDocument document, string physicalFileName)
        {
            var native = ArchiveDocuments.Native(document) ?? throw new ArgumentException("The document has no archive document.", nameof(document));
            native.InsertFile(physicalFileName);
            if (string.IsNullOrEmpty(document.FileFullName))
                document.FileFullName = physicalFileName;
        }

        public IEnumerable<IDmsDocument> GetSubDocuments(IDmsDocument document)
        {
            var native = ArchiveDocuments.Native(document) ?? throw new ArgumentException("The document has no archive document.", nameof(document));
            var result = new List<IDmsDocument>();
            for (var element = 0; element < native.NumElems; element++)
                result.Add(ArchiveDocuments.Wrap(native.SubDocument(element), document.ReadOnly));
            return result;
        }
    }
}
