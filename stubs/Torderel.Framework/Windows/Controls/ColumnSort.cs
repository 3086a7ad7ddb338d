/*
 * Stand-in for a sort order of the host grid (Torderel.Framework.Windows.Controls.ColumnSort): the
 * column's key, the direction and whether the column is shown.
 */
namespace Torderel.Framework.Windows.Controls
{
    public class ColumnSort
    {
        public ColumnSort(string key, bool descending)
        {
            Key = key;
            Descending = descending;
        }

        public string Key { get; }

        public bool Descending { get; }

        public bool ShowColumn { get; set; }
    }
}
