/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Fields): the fields of a document
 * or range.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Fields : IEnumerable
    {
        int Count { get; }
    }
}
