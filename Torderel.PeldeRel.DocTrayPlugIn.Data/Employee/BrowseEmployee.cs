/*
 * An employee of the office as the employee data access reads it (see IBrowseEmployee).
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public class BrowseEmployee : IBrowseEmployee
    {
        public Guid Id { get; set; }

        public uint? Number { get; set; }

        public string Name { get; set; }
    }
}
