/*
 * Serializable client entry holding number and name, both as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    [Serializable]
    public class Mandant
    {
        public Mandant() { }
        public string MandantNr { get; set; }
        public string MandantName { get; set; }
    }
}
