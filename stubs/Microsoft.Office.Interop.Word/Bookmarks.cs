/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Bookmarks): the bookmarks of a
 * document, found by name.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Bookmarks : IEnumerable
    {
        int Count { get; }

        bool Exists(string Name);

        Bookmark this[object Index] { get; }
    }
}
