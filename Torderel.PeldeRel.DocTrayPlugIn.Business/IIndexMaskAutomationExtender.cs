/*
 * An extender of an index mask that is told before and after the mask changes to another tray
 * document (the document's id, Guid.Empty without one).
 */
using System;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskAutomationExtender : IExtender
    {
        void OnBeforeNewDocumentSelected(Guid documentId, ITrayDocument document);

        void OnAfterNewDocumentSelected(Guid documentId, ITrayDocument document);
    }
}
