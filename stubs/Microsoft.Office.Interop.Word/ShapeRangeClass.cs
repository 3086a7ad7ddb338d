/*
 * Stand-in for Word: the shapes of a range (none are kept).
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class ShapeRangeClass : ItemList<Shape>, ShapeRange
    {
    }
}
