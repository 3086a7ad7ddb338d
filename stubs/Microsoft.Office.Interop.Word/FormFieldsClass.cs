/*
 * Stand-in for Word: the form fields of a document (none are kept).
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class FormFieldsClass : ItemList<FormField>, FormFields
    {

        public FormField this[object Index] => throw new System.Runtime.InteropServices.COMException("No form field " + Index + ".");
    }
}
