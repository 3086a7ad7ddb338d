/*
 * Stand-in for the options of a company master-data transfer (DMSStammdatenUMarkt.Interface
 * .DataTransferOptions): the company (number and GUID) and the one business partner (GUID, year)
 * to take over.
 */
using System;

namespace DMSStammdatenUMarkt.Interface
{
    public class DataTransferOptions
    {
        public bool GeschaeftspartnerEnabled { get; set; }

        public short? GeschaeftspartnerJahr { get; set; }

        public string GeschaeftspartnerGuid { get; set; }

        public int MandantNr { get; set; }

        public Guid MandantGuid { get; set; }
    }
}
