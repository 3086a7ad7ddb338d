/*
 * The document manager of the DMS: it opens the index dialog of archived documents.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Interface
{
    public interface IDocumentManager
    {
        /// <summary>
        /// Opens the index mask for each document (by unique document id) of the table; true when
        /// the index was edited and saved.
        /// </summary>
        bool ShowIndex(IList<string> uniqueDocumentIds, string table, string indexMaskName);
    }
}
