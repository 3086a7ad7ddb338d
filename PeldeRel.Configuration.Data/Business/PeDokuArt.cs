/*
 * A document type of the incoming mail (N_PE_DOKUART).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class PeDokuArt : IPeDokuArt
    {
        public int? PeDokuartNr { get; set; }

        public string PeDokuartBez { get; set; }

        public string PeDokuartGuid { get; set; }
    }
}
