/*
 * The documents of a tray container, in their order.
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface ITrayDocumentCollection : IList<ITrayDocument>
    {
    }
}
