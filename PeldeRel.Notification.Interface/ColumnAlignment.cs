/*
 * The alignment of a column's data; Default leaves the grid's own.
 */
namespace PeldeRel.Notification.Interface
{
    public enum ColumnAlignment
    {
        Default,
        Left,
        Center,
        Right
    }
}
