/*
 * A sender or recipient of the mail (N_ABS_EMPF).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class AbsenderEmpfaenger : IAbsenderEmpfaenger
    {
        public string AbsEmpfNr { get; set; }

        public string AbsEmpfBez { get; set; }
    }
}
