/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Variables): the document
 * variables: their number, one by name, adding one.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Variables : IEnumerable
    {
        int Count { get; }

        Variable this[object Index] { get; }

        Variable Add(string Name, object Value = null);
    }
}
