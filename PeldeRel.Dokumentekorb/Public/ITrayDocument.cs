/*
 * A document of the document tray as the tray hands it to its plug-ins: its ids and name, its
 * file (cached on this machine), the index data the index mask keeps for it, the analyser's data,
 * the result of the e-invoice recognition and the container (a set of documents filed as one) it
 * belongs to.
 */
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayDocument
    {
        string Id { get; }

        Guid? Guid { get; set; }

        string Name { get; }

        /// <summary>The file's type as its extension (".pdf").</summary>
        string Application { get; }

        int PageCount { get; }

        ITrayContainer Container { get; }

        /// <summary>The index data of the mask (serialized), when the document is in no container.</summary>
        string IndexData { get; set; }

        /// <summary>The analyser's data (serialized), or "waitforanalysis" / "analysiserroroccurred".</summary>
        string AnalyzerData { get; }

        /// <summary>Whether this document has analyser data that the given (previously shown) document did not bring.</summary>
        bool HasNewAnalyserData(ITrayDocument document);

        /// <summary>Whether the viewer changed the file since it was saved.</summary>
        bool IsContentDirty { get; }

        ZugferdStatus ZugferdStatus { get; }

        /// <summary>The e-invoice recognition's result (XML), when its status is RequestFinished.</summary>
        string ZugferdResult { get; }

        /// <summary>The document's file as a file of this machine.</summary>
        CachedFile GetCachedFile();

        /// <summary>Whether the document is this one or lies in the same container.</summary>
        bool IsSameDocumentOrContainer(ITrayDocument document);
    }
}
