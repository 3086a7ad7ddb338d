/*
 * A priority of the business-office installation.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class BoPrioritaet : IBoPrioritaet
    {
        public DateTime Systimestamp { get; set; }

        public string Sysrowid { get; set; }

        public string PrioBez { get; set; }

        /// <summary>
        /// PrioId is the key, but BoBetreff names a priority only through PrioBez, so that name is
        /// what links a subject rule to its priority.
        /// </summary>
        public int PrioId { get; set; }

        public string Sysmodifyuser { get; set; }

        public int Sysindexstate { get; set; }
    }
}
