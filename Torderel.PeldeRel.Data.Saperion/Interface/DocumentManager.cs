/*
 * The document manager (see IDocumentManager): each document is loaded from the archive and its
 * index is edited in the archive client's index form of the mask (IDocument.EditIndex).
 */
using System.Collections.Generic;
using System.IO;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Interface
{
    [Service(typeof(IDocumentManager))]
    public class DocumentManager : IDocumentManager
    {
        public bool ShowIndex(IList<string> uniqueDocumentIds, string table, string indexMaskName)
        {
            var application = DmsServiceProvider.GetService<ISaperionApplication>();
            bool edited = uniqueDocumentIds.Count > 0;
            foreach (string id in uniqueDocumentIds)
            {
                using (ICursor cursor = application.SelectQuery(table, "UNIQUE_DOK_ID = '" + (id ?? string.Empty).Replace("'", "''") + "'"))
                {
                    if (!cursor.First())
                        throw new FileNotFoundException("Kein Dokument " + id + " in " + table + ".");
                    using (IDocument document = cursor.Document)
                        edited &= document.EditIndex(indexMaskName);
                }
            }
            return edited;
        }
    }
}
