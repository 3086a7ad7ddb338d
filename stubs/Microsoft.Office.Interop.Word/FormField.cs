/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.FormField): one form field: its
 * name and its result.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface FormField
    {
        string Name { get; }

        string Result { get; set; }
    }
}
