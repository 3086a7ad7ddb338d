/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdFieldType): the kinds of
 * fields.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType
    {
        wdFieldMergeField = 59,
        wdFieldDocVariable = 64,
        wdFieldDocProperty = 85
    }
}
