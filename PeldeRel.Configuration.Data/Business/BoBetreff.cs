/*
 * A subject rule in the shape of the business-office installation: description, filing place,
 * document status, who is notified (Erledigung, Kenntnis), priority and client.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    /// <summary>
    /// Keeps Betreff's filing place (area, folder and register, each a name plus a nullable id) but
    /// has no document types, senders, recipients or states; status, notification, priority and
    /// client are given by name.
    /// </summary>
    public class BoBetreff : IBoBetreff
    {
        public string BetreffExt { get; set; }

        public string ArpBereichBez { get; set; }

        public int? ArpBereichId { get; set; }

        public string ArpOrdnerBez { get; set; }

        public int? ArpOrdnerId { get; set; }

        public string ArpRegisterBez { get; set; }

        public int? ArpRegisterId { get; set; }

        public int Sysindexstate { get; set; }

        public string Formatregel { get; set; }

        public string Sysrowid { get; set; }

        public string Sysmodifyuser { get; set; }

        public DateTime Systimestamp { get; set; }

        public bool IsNew { get; set; }

        public string Fehler { get; set; }

        /// <summary>
        /// These fields hold names (Bez), not ids; BoDokumentstatus, BoPrioritaet and BoMandant
        /// pair such names with their ids.
        /// </summary>
        public string DokuStatusBez { get; set; }

        public string ErledigungBez { get; set; }

        public string KenntnisBez { get; set; }

        public string PrioBez { get; set; }

        public string MandantBez { get; set; }

        public string WiBez { get; set; }
    }
}
