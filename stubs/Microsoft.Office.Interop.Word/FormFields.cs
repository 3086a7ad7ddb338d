/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.FormFields): the form fields of a
 * document, found by name.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface FormFields : IEnumerable
    {
        int Count { get; }

        FormField this[object Index] { get; }
    }
}
