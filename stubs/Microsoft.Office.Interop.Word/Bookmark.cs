/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Bookmark): one bookmark: its name
 * and the range it marks.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Bookmark
    {
        string Name { get; }

        Range Range { get; }
    }
}
