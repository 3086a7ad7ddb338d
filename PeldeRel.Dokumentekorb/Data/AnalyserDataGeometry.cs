/*
 * Where on the document the analyser found a value: the page (counted from 0) and the area on it
 * (left, top, width, height).
 */
using System;
using System.Xml.Serialization;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class AnalyserDataGeometry
    {
        [XmlAttribute]
        public int page { get; set; }

        [XmlAttribute]
        public int left { get; set; }

        [XmlAttribute]
        public int top { get; set; }

        [XmlAttribute]
        public int width { get; set; }

        [XmlAttribute]
        public int height { get; set; }
    }
}
