/*
 * An employee of the office as the index mask lists it.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public interface IBrowseEmployee
    {
        Guid Id { get; }

        uint? Number { get; }

        string Name { get; }
    }
}
