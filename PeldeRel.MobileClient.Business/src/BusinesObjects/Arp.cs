/*
 * Serializable archive choice grouping an area, a folder and a register, each a nested
 * serializable object.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    [Serializable]
    public class Arp
    {
        public Arp() { }
        public ArpBereich ArpBereich { get; set; }
        public ArpOrdner ArpOrdner { get; set; }
        public ArpRegister ArpRegister { get; set; }
    }
}
