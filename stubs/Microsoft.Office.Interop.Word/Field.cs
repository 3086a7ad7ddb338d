/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Field): one field: its type, its
 * code, its result and updating it.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Field
    {
        WdFieldType Type { get; }

        Range Code { get; }

        Range Result { get; }

        bool Update();
    }
}
