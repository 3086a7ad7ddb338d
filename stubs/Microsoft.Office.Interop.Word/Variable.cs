/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Variable): one document variable:
 * its name and value.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Variable
    {
        string Name { get; }

        string Value { get; set; }
    }
}
