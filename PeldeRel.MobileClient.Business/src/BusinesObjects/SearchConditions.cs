/*
 * Serializable search set whose Name is written as an XML attribute; the client, order, case file
 * and archive choices are nested objects, while subject, document date and full text are plain
 * strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    [Serializable]
    public class SearchConditions
    {
        public SearchConditions() { }
        [System.Xml.Serialization.XmlAttribute] public string Name { get; set; }
        public Mandant Mandant { get; set; }
        public Auftrag Auftrag { get; set; }
        public Akte Akte { get; set; }
        public string Betreff { get; set; }
        public string DokumentDatum { get; set; }
        public string Volltext { get; set; }
        public Arp Arp { get; set; }
    }
}
