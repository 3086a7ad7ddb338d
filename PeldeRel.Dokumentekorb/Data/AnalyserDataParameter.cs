/*
 * A further result the analyser gives with an index field (e.g. the DMS id its recognised
 * document type is linked to), by name.
 */
using System;
using System.Xml.Serialization;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class AnalyserDataParameter
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string value { get; set; }
    }
}
