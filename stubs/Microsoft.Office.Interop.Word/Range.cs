/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Range): a part of a document: its
 * text, its story type, its fields and shapes.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Range
    {
        string Text { get; set; }

        WdStoryType StoryType { get; }

        Fields Fields { get; }

        ShapeRange ShapeRange { get; }
    }
}
