/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Selection): the selection or
 * insertion point of the active document.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Selection
    {
        Range Range { get; }

        Characters Characters { get; }

        void Collapse(object Direction = null);

        void InsertAfter(string Text);

        void InsertParagraphAfter();

        int Delete(object Unit = null, object Count = null);
    }
}
