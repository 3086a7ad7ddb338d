/*
 * A further grid column of a plug-in's documents: its caption and database column, the archive
 * type it belongs to (all types when none is given), its data type (text unless given) and
 * whether it is shown.
 */
using System;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolCustomField
    {
        public string Caption { get; private set; }

        public string ColumnName { get; private set; }

        public DQToolArchiveType? ArchiveType { get; private set; }

        public Type DataType { get; private set; } = typeof(string);

        public bool IsVisible { get; private set; } = true;

        public static DQToolCustomField CreateNewDQToolCustomField(string caption, string columnName, bool isVisible = true)
        {
            return new DQToolCustomField { Caption = caption, ColumnName = columnName, IsVisible = isVisible };
        }

        public static DQToolCustomField CreateNewDQToolCustomField(string caption, string columnName, Type dataType)
        {
            return new DQToolCustomField { Caption = caption, ColumnName = columnName, DataType = dataType };
        }

        public static DQToolCustomField CreateNewDQToolCustomField(string caption, string columnName, DQToolArchiveType archiveType, Type dataType = null)
        {
            return new DQToolCustomField { Caption = caption, ColumnName = columnName, ArchiveType = archiveType, DataType = dataType ?? typeof(string) };
        }
    }
}
