/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.TextFrame): the text frame of a
 * shape: whether it holds text and its text.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface TextFrame
    {
        int HasText { get; }

        Range TextRange { get; }
    }
}
