/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.ShapeRange): the shapes anchored
 * in a range.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
    }
}
