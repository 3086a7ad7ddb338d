/*
 * A container of the document tray: documents that are filed together as one document; the index
 * data of the mask is kept on the container for all of them.
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayContainer
    {
        string Id { get; }

        string Name { get; }

        string IndexData { get; set; }

        string AnalyzerData { get; }

        ITrayDocumentCollection Documents { get; }
    }
}
