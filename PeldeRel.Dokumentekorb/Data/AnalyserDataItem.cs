/*
 * An index field the analyser found values for (key: the mask's index data key), best first, with
 * the further results it gives with the field (custom parameters).
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class AnalyserDataItem
    {
        [XmlAttribute]
        public string key { get; set; }

        [XmlElement("Alternative")]
        public List<AnalyserDataAlternative> Alternative { get; set; }

        [XmlElement("Parameter")]
        public List<AnalyserDataParameter> Parameter { get; set; }
    }
}
