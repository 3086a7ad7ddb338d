/*
 * A subject rule of the subject rules ("Verschlagwortungs-Knigge", a row of N_BETREFF_EXT): the
 * description and the filing place, document types, sender/recipient and states it sets; Fehler
 * is what the consistency check found.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class Betreff : IBetreffCheck
    {
        public string BetreffExt { get; set; }

        public string ArpBereichBez { get; set; }

        public int? ArpBereichId { get; set; }

        public string ArpOrdnerBez { get; set; }

        public int? ArpOrdnerId { get; set; }

        public string ArpRegisterBez { get; set; }

        public int? ArpRegisterId { get; set; }

        public int? PeDokuartNr { get; set; }

        public string PeDokuartBez { get; set; }

        public string PeAbsenderBez { get; set; }

        public int? PaDokuartNr { get; set; }

        public string PaDokuartBez { get; set; }

        public string PaEmpfaengerBez { get; set; }

        public bool? PaStatus { get; set; }

        public bool? PeStatus { get; set; }

        public int Sysindexstate { get; set; }

        public string WiBez { get; set; }

        public string Formatregel { get; set; }

        public bool? HandakteCheck { get; set; }

        public string Sysrowid { get; set; }

        public string Sysmodifyuser { get; set; }

        public DateTime Systimestamp { get; set; }

        public bool IsNew { get; set; }

        public string Fehler { get; set; }
    }
}
