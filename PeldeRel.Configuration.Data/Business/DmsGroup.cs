/*
 * A group of the DMS users (a group of the archive).
 */
using System;
using System.Collections.Generic;
using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Data.Business
{
    public class DmsGroup : IDmsGroup
    {
        public string DisplayName { get; set; }

        public string Fullname { get; set; }

        public string Description { get; set; }

        public int Id { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
