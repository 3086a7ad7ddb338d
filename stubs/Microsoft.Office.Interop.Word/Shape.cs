/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Shape): one shape: its name and
 * its text frame.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Shape
    {
        string Name { get; }

        TextFrame TextFrame { get; }
    }
}
