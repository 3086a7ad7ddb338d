/*
 * Converts the document ids that the archive client's user interface hands over (frontend uids, as
 * in the selection of a result list) through the archive client: to the hexadecimal uid of the
 * archive document (XHDOC), and to the document's UNIQUE_DOK_ID in the archive named (its hex uid
 * where the archive has no document there or the document has no UNIQUE_DOK_ID).
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsDocumentHelper))]
    public sealed class DmsDocumentHelper : IDmsDocumentHelper
    {
        public string ConvertFrontendUidToHexUid(string frontendUid)
        {
            if (string.IsNullOrEmpty(frontendUid))
                throw new ArgumentNullException(nameof(frontendUid));
            using (var native = ArchiveDocuments.Application.CreateDoc())
            {
                native.Uid = frontendUid;
                return native.HexUid;
            }
        }

        public string ConvertFrontendUidToGuid(string frontendUid, string archiveName)
        {
            var hexUid = ConvertFrontendUidToHexUid(frontendUid);
            using (var cursor = ArchiveDocuments.Application.SelectQuery(archiveName, "XHDOC = '" + hexUid.Replace("'", "''") + "'"))
            {
                if (cursor.Count == 0 || !cursor.First())
                    return hexUid;
                using (var native = cursor.Document)
                {
                    var uniqueDocId = native.GetProperty("UNIQUE_DOK_ID");
                    return string.IsNullOrEmpty(uniqueDocId) ? hexUid : uniqueDocId;
                }
            }
        }
    }
}
