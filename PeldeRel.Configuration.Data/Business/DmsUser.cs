/*
 * A user of the DMS (a row of XSUSR_Schema).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class DmsUser : IDmsUser
    {
        public int Id { get; set; }

        public string Langname { get; set; }

        public string Anmeldename { get; set; }

        public string Vollname { get; set; }

        public string Sysrowid { get; set; }

        public string UserStatus { get; set; }

        public int Sysindexstate { get; set; }

        public string Pnr { get; set; }

        /// <summary>
        /// Lists and other displays that call ToString show the user by Langname, not by
        /// Anmeldename or Vollname; when Langname is null, ToString returns null.
        /// </summary>
        public override string ToString()
        {
            return Langname;
        }
    }
}
