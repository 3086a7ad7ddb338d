/*
 * A document type of the outgoing mail (N_PA_DOKUART).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class PaDokuArt : IPaDokuArt
    {
        public int? PaDokuartNr { get; set; }

        public string PaDokuartBez { get; set; }

        public string PaDokuartGuid { get; set; }
    }
}
