/*
 * Marks a property of a data transfer object class as stored in the named column of the class's
 * table.
 */
using System;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DmsDataModelMappingAttribute : Attribute
    {
        public DmsDataModelMappingAttribute(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; }
    }
}
