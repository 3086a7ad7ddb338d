/*
 * A DTO property and the database column it is stored in.
 */
using System.Reflection;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public sealed class DataMappingInfo
    {
        public PropertyInfo Property { get; set; }

        public string ColumnName { get; set; }
    }
}
