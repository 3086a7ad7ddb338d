/*
 * A client (N_MANDANT) as the business-office subject rules name it.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class BoMandant : IBoMandant
    {
        public string MandantId { get; set; }

        public string MandantBez { get; set; }
    }
}
