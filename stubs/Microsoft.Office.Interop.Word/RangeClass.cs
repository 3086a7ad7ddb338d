/*
 * Stand-in for a range of a Word document: a story of it, or a point in its main story; its text
 * is the story's text from that point. Its fields and shapes are none.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class RangeClass : Range
    {
        private readonly DocumentClass document;
        private readonly int start;

        internal RangeClass(DocumentClass document, WdStoryType storyType, int start = 0)
        {
            this.document = document;
            StoryType = storyType;
            this.start = start;
        }

        public string Text
        {
            get => document.Text.ToString(start, document.Text.Length - start);
            set
            {
                document.Text.Length = start;
                document.Text.Append(value);
                document.Change();
            }
        }

        public WdStoryType StoryType { get; }

        public Fields Fields => new FieldsClass();

        public ShapeRange ShapeRange => new ShapeRangeClass();
    }
}
