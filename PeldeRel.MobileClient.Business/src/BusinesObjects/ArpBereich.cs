/*
 * Serializable archive area entry with id and name, both as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    
    [Serializable]
    public class ArpBereich
    {
        public ArpBereich() { }
        public string BereichId { get; set; }
        public string BereichName { get; set; }
    }
    
}
