/*
 * Stand-in for the selection of a Word document: the insertion point at the end of the main
 * story. Text inserted after it or a new paragraph goes at the end of the story; collapsing and
 * deleting leave the (empty) selection as it is.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class SelectionClass : Selection
    {
        private readonly DocumentClass document;

        internal SelectionClass(DocumentClass document)
        {
            this.document = document;
        }

        public Range Range => new RangeClass(document, WdStoryType.wdMainTextStory, document.Text.Length);

        public Characters Characters => new CharactersClass(new RangeClass(document, WdStoryType.wdMainTextStory, document.Text.Length));

        public void Collapse(object Direction = null)
        {
        }

        public void InsertAfter(string Text)
        {
            document.Text.Append(Text);
            document.Change();
        }

        public void InsertParagraphAfter()
        {
            InsertAfter("\r");
        }

        public int Delete(object Unit = null, object Count = null)
        {
            return 0;
        }
    }
}
