/*
 * Serializable case file entry with number and name as strings.
 */
using System;

namespace PeldeRel.MobileClient.Business.BusinesObjects
{
    [Serializable]
    public class Akte
    {
        public Akte() { }
        public string AkteNr { get; set; }
        public string AkteName { get; set; }
    }
}
