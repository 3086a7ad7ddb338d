/*
 * An index mask that files the selected documents one at a time: Archive gives back the documents
 * it filed, which the tray then removes.
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ISingleSelectIndexMaskProvider : IIndexMaskProvider
    {
        IList<ITrayDocument> Archive(IList<ITrayDocument> selectedDocuments);
    }
}
