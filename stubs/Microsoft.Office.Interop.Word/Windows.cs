/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Windows): the windows of a
 * document.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Windows : IEnumerable
    {
        int Count { get; }
    }
}
