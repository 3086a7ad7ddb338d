/*
 * Serializable register entry with id and name, both as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
 
    [Serializable]
    public class ArpRegister
    {
        public ArpRegister() { }
        public string RegisterId { get; set; }
        public string RegisterName { get; set; }
    }
    
}
