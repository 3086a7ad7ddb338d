/*
 * Serializable archive folder entry with id and name, both as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    
    [Serializable]
    public class ArpOrdner
    {
        public ArpOrdner() { }
        public string OrdnerId { get; set; }
        public string OrdnerName { get; set; }
    }
    
}
