/*
 * Marks a property that holds a related data transfer object: the columns of the class's table
 * that copy the related record's values, and the foreign-key columns that must hold values for the
 * related record to exist. Which property of the related object each column copies is kept in the
 * data layer's mapping metadata.
 */
using System;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DmsDataModelMappingsAttribute : Attribute
    {
        public DmsDataModelMappingsAttribute(string[] columnNames, string[] foreignKeys)
        {
            ColumnNames = columnNames;
            ForeignKeys = foreignKeys;
        }

        public string[] ColumnNames { get; }

        public string[] ForeignKeys { get; }
    }
}
