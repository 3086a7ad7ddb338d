/*
 * A document status of the business-office installation (N_BO_DOKU_STATUS).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class BoDokumentstatus : IBoDokumentstatus
    {
        public int DokuStatusId { get; set; }

        public string DokuStatusBez { get; set; }
    }
}
