/*
 * A DTO property that holds a related DTO, the columns of the DTO's own table that copy the related
 * record's values, and the foreign-key columns that must hold values for the related DTO to exist.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public sealed class DataMappingInfoForRelations
    {
        public PropertyInfo Property { get; set; }

        public IEnumerable<string> ColumnNames { get; set; }

        public IEnumerable<string> ForeignKeys { get; set; }
    }
}
