/*
 * A value the analyser proposes for an index field, and whether the mask takes it over at once
 * (preassign), also because of the document's type, and where on the document it stands.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class AnalyserDataAlternative
    {
        [XmlAttribute]
        public string value { get; set; }

        [XmlAttribute]
        public bool preassign { get; set; }

        [XmlAttribute]
        public bool preassignBecauseOfDocumentType { get; set; }

        [XmlElement("Geometry")]
        public List<AnalyserDataGeometry> Geometry { get; set; }
    }
}
