/*
 * A saved search (filter) of a user that names a status.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class Filter : IFilter
    {
        public string Ersteller { get; set; }

        public string Filtername { get; set; }
    }
}
