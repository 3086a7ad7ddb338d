/*
 * Stand-in for Word: the bookmarks of a document (none are kept).
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class BookmarksClass : ItemList<Bookmark>, Bookmarks
    {

        public bool Exists(string Name)
        {
            return false;
        }

        public Bookmark this[object Index] => throw new System.Runtime.InteropServices.COMException("No bookmark " + Index + ".");
    }
}
