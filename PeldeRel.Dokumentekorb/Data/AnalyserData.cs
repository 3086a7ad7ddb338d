/*
 * What the tray's document analyser found in a document (XML): per index field its alternatives.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class AnalyserData
    {
        [XmlElement("Item")]
        public List<AnalyserDataItem> Item { get; set; }
    }
}
