/*
 * Contract for file names, change state, the native-saved flag and archive table lookup of an
 * OiDocument. GetArchiveTableName treats an omitted xhDoc as null.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentService {
        string GetFileNameForDocument(OiDocument oiDocument);
        bool HasDocumentChanged(OiDocument oiDocument);
        void SetDocumentNativeSaved(OiDocument oiDocument, bool nativeSaved);
        string GetArchiveTableName(OiDocument oiDocument, string xhDoc = null);
        IReadOnlyList<string> GetAllFileNamesToArchive(OiDocument oiDocument);
    }
}
