/*
 * Stand-in for Word: the fields of a document or range (none are kept).
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class FieldsClass : ItemList<Field>, Fields
    {
    }
}
