/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Characters): the characters of a
 * selection.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Characters : IEnumerable
    {
        int Count { get; }

        Range Last { get; }
    }
}
