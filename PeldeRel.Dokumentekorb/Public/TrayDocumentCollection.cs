/*
 * The documents of a tray container (see ITrayDocumentCollection).
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public class TrayDocumentCollection : List<ITrayDocument>, ITrayDocumentCollection
    {
    }
}
