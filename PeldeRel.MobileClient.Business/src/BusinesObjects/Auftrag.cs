/*
 * Serializable order entry holding number and name, both as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    [Serializable]
    public class Auftrag
    {
        public Auftrag() { }
        public string AuftragsNr { get; set; }
        public string AuftragsName { get; set; }
    }
}
