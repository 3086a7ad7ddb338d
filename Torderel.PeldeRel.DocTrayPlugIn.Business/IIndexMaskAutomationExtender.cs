/*
 * An extender of an index mask that is told before and after the mask changes to another tray
 * document (the document's id, Guid.Empty without one), that may fill the mask from the tray
 * document and the analyser's data once a company or a filing location is chosen (true when it
 * changed the index data), marks the places of its values in the viewer, adds archive fields and
 * is told when a document was filed.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskAutomationExtender : IExtender
    {
        void OnBeforeNewDocumentSelected(Guid documentId, ITrayDocument document);

        void OnAfterNewDocumentSelected(Guid documentId, ITrayDocument document);

        bool DoAutomationAfterCompanySelected(ITrayDocument document, string company);

        bool DoAutomationAfterFilingLocationSelected(ITrayDocument document, string company);

        void RestoreAnalyzerData(Dictionary<string, string> indexData, string serializedAnalyzerData);

        IEnumerable<string> GetHighligtingGeometriesByKey(string serializedAnalyzerData, IDictionary<string, string> indexData, string key);

        IDictionary<string, string> GetArchiveData(ITrayDocument document, Dictionary<string, string> archiveData);

        void OnDocumentArchived(Guid documentGuid, ITrayDocument document, Dictionary<string, string> archiveData);
    }
}
