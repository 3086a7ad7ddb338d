/*
 * The index data that the index mask keeps for a tray document, serialized as XML.
 */
using System;
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class SerializedIndexData
    {
        public List<IndexDataItem> IndexDataItems { get; set; } = new List<IndexDataItem>();
    }
}
